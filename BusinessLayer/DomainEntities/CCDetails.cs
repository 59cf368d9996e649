/*
 * Holds one cost centre's budget row, with ids, codes, type, year and status.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CCDetails
    {
        public int CC_Id { get; set; }
        public string CC_Code { get; set; }
        public string CC_Name { get; set; }
        public string CC_Type { get; set; }
        /// <summary>
        /// BudgetValue and BalanceBudget are strings, not decimals.
        /// </summary>
        public string BudgetValue { get; set; }
        public string BalanceBudget { get; set; }
        public string FYyear { get; set; }
        public string CreatedDate { get; set; }
        public int CCBudgetId { get; set; }
        public string Status { get; set; }
        public string CC_SubType { get; set; }
    }
}
