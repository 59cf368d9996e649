/*
 * Holds one technical skill with decimal years of experience, so 2.5 years fits, and an Action
 * string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class TechnicalQualification
    {
        public string TechnicalSkill { get; set; }
        public decimal ExperienceYears { get; set; }
        public string Action { get; set; }
    }
}
