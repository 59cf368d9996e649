/*
 * Plain data holders for HR master rules covering employee category, TDS, LTA eligibility, salary
 * advance and minimum wages, with no behaviour of their own. Each labelled property's
 * DataAnnotations Display name supplies its label text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
namespace LanroMex.Models.HR
{
    public class EmpCategory
    {
        public string ECategory { set; get; }
    }
    public class TDSRules
    {
        [Display(Name = "TDS Applicable To Whome(>/=)")]
        public string TDSApplicaleToWhome { get; set; }
        /// <summary>
        /// Decimal with no Range attribute, so nothing here limits it to 0–100.
        /// </summary>
        [Display(Name = "TDS Percentage(Based On Gross Salary)")]
        public decimal PercentageInSalary { get; set; }
        /// <summary>
        /// Held as text rather than DateTime, so its format is neither parsed nor checked here.
        /// </summary>
        [Display(Name = "With Effect Date")]
        public string EffectiveDate { get; set; }
    }
    public class LTAEligibilityRules
    {
        [Display(Name = "Emloyee service sholud be more than(in Year)")]
        public int LTAEligibleExperienceFrom { get; set; }
        /// <summary>
        /// Stored as a string although its label describes a cap built from salary, bonus and paid
        /// leaves.
        /// </summary>
        [Display(Name = "Not Exceed(Month Salary+Bonus+Paid Leaves)")]
        public string NotExceddMonthSal { get; set; }
        [Display(Name = "Not Applicable For Employee in notice period")]
        public string NoticePeriodEmp { get; set; }
    }
    public class SalaryAdvanceRules
    {

        [Display(Name = "Not Exceed(Month Salary+Bonus+Paid Leaves)")]
        public string NotExceddMonthSal { get; set; }
        [Display(Name = "Not Applicable For Employee in notice period")]
        public string NoticePeriodEmp { get; set; }
    }
    public class MinimumWagesRules
    {
        [Display(Name = "Effective Date")]
        public string EffectiveDate { get; set; }
        [Display(Name = "State")]
        public string State { get; set; }
        /// <summary>
        /// Defaults to 0 when never set.
        /// </summary>
        [Display(Name = "Amount")]
        public decimal Amount { get; set; }
        [Display(Name = "Skill Type")]
        public string SkillType { get; set; }
        
    }
}
