/*
 * Links an income/expenditure id and name to a numeric nature group id.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class IncomeExpAccountHead
    {
        public int IncomeExpenditureId { get; set; }
        public string IncomeExpenditure { get; set; }
        public int NatureGroupId { get; set; }
    }
}
