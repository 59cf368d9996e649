/*
 * Holds PF and ESI contribution rules: employee, employer and admin-charge figures, an ESI salary
 * limit and percentages, effective dates, and DCA and SubDCA codes with their names for the PF, PF
 * employee and ESI postings. The DCACodes list and the SubDCA lists travel with the rule. Numeric
 * figures are decimals, so a value such as 12.5 is kept exactly, unlike the int fields of PFRules.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class PFESIRules
    {
        public decimal EmployeeContribution { get; set; }
        public decimal EmployerContribution { get; set; }
        public decimal PFAdminCharge { get; set; }
        public string PFEffectDate { get; set; }
        public string CreatedBy { get; set; }
        public decimal ESISalaryLimit { get; set; }
        public decimal ESIPercentage { get; set; }
        public string ESIEffectDate { get; set; }
        public string PFDCA { get; set; }
        public string PFSubDCA { get; set; }
        public string ESIDCA { get; set; }
        public string ESISubDCA { get; set; }
        public string PFDCAName { get; set; }
        public string PFSubDCAName { get; set; }
        public string ESIDCAName { get; set; }
        public string ESISubDCAName { get; set; }
        public List<DCA> DCACodes { get; set; }
        public List<SubDCA> PFSubDCACodes { get; set; }
        public List<SubDCA> ESISubDCACodes { get; set; }
        public int RuleId { get; set; }
        public string PFEmployeeDCA { get; set; }
        public string PFEmployeeSubDCA { get; set; }
        public string PFEmployeeSubDCAName { get; set; }
        public string PFEmployeeDCAName { get; set; }
        public List<SubDCA> PFEmployeeSubDCACodes { get; set; }
        public List<SubDCA> ESIEmployeeSubDCACodes { get; set; }
        /// <summary>
        /// ESIEmployerPercentage is a separate value from ESIPercentage, and the class does not
        /// relate the two.
        /// </summary>
        public decimal ESIEmployerPercentage { get; set; }
    }
}
