/*
 * One gratuity rule for a category, with eligibility in whole years and in days, an effective date
 * and a creator. It also holds DCA and SubDCA codes with names, the matching DCA and SubDCA lists,
 * and a rule ID. Unset ints read as zero.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class GratuityEligibility
    {
        public string GratuityCategory { get; set; }
        public string EffectiveDate { get; set; }
        public int ElgibilityInYear { get; set; }
        public int InDays { get; set; }
        public int CategoryId { get; set; }
        public string CreatedBy { get; set; }
        public string DCA { get; set; }
        public string SubDCA { get; set; }
        public string DCAName { get; set; }
        public string SubDCAName { get; set; }
        public List<DCA> DCACodes { get; set; }
        public List<SubDCA> SubDCACodes { get; set; }
        public int GratutityRuleId { get; set; }
    }
}
