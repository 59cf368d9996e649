/*
 * Holds a decimal Basic, an integer StateId and a rule status string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class CategorySalaryRuleData
    {
        public decimal Basic { get; set; }
        public int StateId { get; set; }
        public string RuleStatus { get; set; }
    }
}
