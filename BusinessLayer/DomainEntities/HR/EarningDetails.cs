/*
 * A named decimal Amount with a decimal TotalEarn beside it.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EarningDetails
    {
        public string Name { get; set; }
        public decimal Amount { get; set; }
        public decimal TotalEarn { get; set; }
    }
}
