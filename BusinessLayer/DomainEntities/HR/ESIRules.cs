/*
 * Holds a decimal salary limit, an integer percentage and a string effective date.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class ESIRules
    {
        public decimal ESISalaryLimit { get; set; }
        public int ESIPercentage { get; set; }
        public string WithEffectDate { get; set; }
    }
}
