/*
 * Holds one salary head with HeadType and Type strings, a string Amount, and decimal StaffAmount
 * and Basic, so Amount needs parsing before any arithmetic.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class StaffSalaryHeads
    {
        public string HeadName { get; set; }
        public string HeadType { get; set; }
        public string Type { get; set; }
        public string Amount { get; set; }
        public decimal StaffAmount { get; set; }
        public decimal Basic { get; set; }
    }
}
