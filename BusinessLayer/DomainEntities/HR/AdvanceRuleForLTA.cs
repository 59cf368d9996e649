/*
 * Holds a rule status for a CC code, with the LTA DCA and SubDCA codes and their display names,
 * all strings.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class AdvanceRuleForLTA
    {
        public string RuleStatus { get; set; }
        public string CCCode { get; set; }
        public string LTADCA { get; set; }
        public string LTASubDCA { get; set; }
        public string LTADCAName { get; set; }
        public string LTASubDCAName { get; set; }
        public string CCName { get; set; }
    }
}
