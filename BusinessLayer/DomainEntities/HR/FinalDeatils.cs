/*
 * Pairs an earning name and decimal amount with a deduction name and decimal amount in one row.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class FinalDeatils
    {
        public string EarningName { get; set; }
        public decimal EarningAmount { get; set; }
        public string DeductionName { get; set; }
        public decimal DeductionAmount { get; set; }
    }
}
