/*
 * Groups HR rule settings. HRRules bundles one object per rule area with category and cost-center
 * lists and a creator, and the classes below define the category, salary head, PF, ESI and
 * combined PF/ESI rule shapes. PFESIRules adds DCA and SubDCA codes, their names and option lists
 * beside the rates and effective dates. Rates are ints in PFRules and ESIRules but decimals in
 * PFESIRules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.HR
{
    /// <summary>
    /// Each rule area is a separate reference that stays null until set, so a caller that fills
    /// only one area leaves the others null.
    /// </summary>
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

    /// <summary>
    /// A category refers to the one it reports to both by ReportTo text and by ReportToId.
    /// EmpReportToCategorysList is a list of this same type.
    /// </summary>
    public class EmpCategorys
    {
        public int CategoryId { get; set; }

        public string Action { get; set; }

        [Display(Name = "Category Name")]
        public string CategoryName { get; set; }

        [Display(Name = "Report To")]
        public string ReportTo { get; set; }

        public int ReportToId { get; set; }

        public List<EmpCategorys> EmpReportToCategorysList { get; set; }

        [Display(Name = "Category Code")]
        public string CategoryCode { get; set; }

        public int RoleId { get; set; }
    }

    public class SalaryHeads
    {
        [Display(Name = "Head Type")]
        public string HeadType { get; set; }

        [Display(Name = "Head Name")]
        public string HeadName { get; set; }
    }

    public class PFRules
    {
        /// <summary>
        /// These are ints, so a decimal rate from PFESIRules such as 12.5 becomes 12 when cast into
        /// them.
        /// </summary>
        public int EmployeeContribution { get; set; }

        public int EmployerContribution { get; set; }

        public int PFAdminCharge { get; set; }

        public string WithEffectDate { get; set; }

        public string CreatedBy { get; set; }
    }

    public class ESIRules
    {
        /// <summary>
        /// The salary limit is a decimal, but ESIPercentage is an int and holds only whole numbers.
        /// </summary>
        public decimal ESISalaryLimit { get; set; }

        public int ESIPercentage { get; set; }

        public string WithEffectDate { get; set; }
    }

    public class PFESIRules
    {
        [Display(Name = "Employee Contribution(%)")]
        public decimal EmployeeContribution { get; set; }

        [Display(Name = "Employer Contribution(%)")]
        public decimal EmployerContribution { get; set; }

        [Display(Name = "PF Admin Charge(%)")]
        public decimal PFAdminCharge { get; set; }

        [Display(Name = "With Effect Date")]
        public string PFEffectDate { get; set; }

        public string CreatedBy { get; set; }


        /// <summary>
        /// The label marks the limit as inclusive, covering salaries greater than or equal to it.
        /// The comparison itself is done wherever the rule is applied.
        /// </summary>
        [Display(Name = "Applicable To Salary(Salary >/=)")]
        public decimal ESISalaryLimit { get; set; }

        /// <summary>
        /// This shares its label with EmployeeContribution above, so only the property name tells
        /// the ESI employee rate apart from the PF one.
        /// </summary>
        [Display(Name = "Employee Contribution(%)")]
        public decimal ESIPercentage { get; set; }

        [Display(Name = "With Effect Date")]
        public string ESIEffectDate { get; set; }

        /// <summary>
        /// Each DCA and SubDCA code has a matching Name string. Codes and names are set separately
        /// and nothing here keeps them in step.
        /// </summary>
        [Display(Name = "Employer Contribution DCA")]
        public string PFDCA { get; set; }

        [Display(Name = "Employer Contribution SubDCA")]
        public string PFSubDCA { get; set; }

        [Display(Name = "DCA")]
        public string ESIDCA { get; set; }

        [Display(Name = "SubDCA")]
        public string ESISubDCA { get; set; }

        public string PFDCAName { get; set; }

        public string PFSubDCAName { get; set; }

        public string ESIDCAName { get; set; }

        public string ESISubDCAName { get; set; }

        /// <summary>
        /// One DCACodes list serves every DCA choice, while SubDCA options are kept in a separate
        /// list for each choice.
        /// </summary>
        public List<DCA> DCACodes { get; set; }

        public List<SubDCA> PFSubDCACodes { get; set; }

        public List<SubDCA> ESISubDCACodes { get; set; }

        /// <summary>
        /// RuleId defaults to 0 when unset.
        /// </summary>
        public int RuleId { get; set; }

        [Display(Name = "Employee Contribution DCA")]
        public string PFEmployeeDCA { get; set; }

        [Display(Name = "Employee Contribution SubDCA")]
        public string PFEmployeeSubDCA { get; set; }

        public string PFEmployeeSubDCAName { get; set; }

        public string PFEmployeeDCAName { get; set; }

        public List<SubDCA> PFEmployeeSubDCACodes { get; set; }

        public List<SubDCA> ESIEmployeeSubDCACodes { get; set; }

        /// <summary>
        /// The employer-side ESI rate, paired with ESIPercentage on the employee side.
        /// </summary>
        [Display(Name = "Employer Contribution(%)")]
        public decimal ESIEmployerPercentage { get; set; }
    }
}
