/*
 * One notice-period rule for a category. It holds separate integer periods for in-probation and
 * after-probation service, a probation age and a string effective date.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmployeeNoticePeriodRules
    {
        public int NoticePeriodId { get; set; }
        public string NoticePeriodCategory { get; set; }
        public int InProbServingNoticePeriod { get; set; }
        public int AfterProbServingNoticePeriod { get; set; }
        public string NPEffectiveDate { get; set; }
        public int NoticePeriodCategoryId { get; set; }
        public int ProbationAge { get; set; }
    }
}
