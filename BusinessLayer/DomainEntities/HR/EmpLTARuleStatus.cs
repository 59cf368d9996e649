/*
 * Four string status fields: RuleExist plus the experience, amount-limit and notice-period rule
 * results.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmpLTARuleStatus
    {
        public string RuleExist { get; set; }
        public string ExperienceRule { get; set; }
        public string AmountLimitRule { get; set; }
        public string NoticePeriodRule { get; set; }
    }
}
