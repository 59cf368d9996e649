/*
 * Aggregates one instance of each rule entity: categories, salary heads, PF, ESI and holidays,
 * plus leave, gratuity, advance, notice-period and professional-tax rules. It also holds
 * experience, CC and category lists and a creator. Each nested object is null until assigned, so
 * readers must check before use.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class HRRules
    {
        public EmpCategorys EmpCategorysData { get; set; }
        public SalaryHeads SalaryHeadsData { get; set; }
        public PFRules PFRulesData { get; set; }
        public ESIRules ESIRulesData { get; set; }
        public Holidays HolidaysData { get; set; }
        public ELorPaidLeaveRule ELorPaidLeaveRuleData { get; set; }
        public GratuityEligibility GratuityEligibilityData { get; set; }
        public AdvanceRules AdvanceRuleData { get; set; }
        public EmployeeNoticePeriodRules EmployeeNoticePeriodRulesData { get; set; }
        public List<EmpExperience> EmpExperiencelist { get; set; }
        public List<CostCenter> CCCodesList { get; set; }
        public List<EmpCategorys> EmpCategorysList { get; set; }
        public string CreatedBy { get; set; }
        public ProfessionalTaxRules ProfessionalTaxData { get; set; }
    }
}
