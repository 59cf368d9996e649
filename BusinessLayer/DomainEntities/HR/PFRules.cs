/*
 * Holds PF contribution and admin-charge rules as ints, so a value such as 12.5 cannot be stored.
 * Dates are strings.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class PFRules
    {
        public int EmployeeContribution { get; set; }
        public int EmployerContribution { get; set; }
        public int PFAdminCharge { get; set; }
        public string WithEffectDate { get; set; }
        public string CreatedBy { get; set; }
    }
}
