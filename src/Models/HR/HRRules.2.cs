/*
 * Plain data models for HR rule setup and payroll: holiday, leave, gratuity, notice period,
 * advance, minimum wage and professional tax rules, leave and advance requests, and payroll
 * generation results. None of the classes holds logic; they only carry values between the code
 * that fills and reads them. Each Display attribute gives the label text that ASP.NET MVC helpers
 * such as LabelFor show in place of the property name. Dates are kept as strings throughout, so
 * parsing and checking them falls to the calling code. Several classes nest others, and
 * ELorPaidLeaveRule and ExistingElPaidLeave refer to each other through their OtherLeavesData
 * lists.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.HR
{
    /// <summary>
    /// Form model for one holiday rule. Type, date, name, cost centers, state and category are all
    /// text, and only the category id, pastDate and the lists have other types.
    /// </summary>
    public class Holidays
    {
        [Display(Name = "Holiday Type")]
        public string HolidayType { get; set; }
        [Display(Name = "Holiday Date")]
        public string HolidayDate { get; set; }
        [Display(Name = "Holiday Name")]
        public string HolidayName { get; set; }
        [Display(Name = "Applicable Cost Centers")]
        public string CostCenter { get; set; }
        /// <summary>
        /// Integer ids of the chosen states. SelectedstateDetails holds full State records, and
        /// nothing in this class keeps the two lists the same length or order.
        /// </summary>
        public List<int> SelectedState { get; set; }
        public List<State> SelectedstateDetails { get; set; }
        public string Action { get; set; }
        [Display(Name = "State")]
        public string HolidayState { get; set; }
        [Display(Name = "Category")]
        public string HolidayCategory { get; set; }
        public int HolidayCategoryId { get; set; }
        /// <summary>
        /// HolidayTypes entries hold only a name string, so holiday types here are matched by text
        /// and have no id.
        /// </summary>
        public List<HolidayTypes> HolidayTypeslist { get; set; }
        public int pastDate { get; set; }
        /// <summary>
        /// Public field rather than a property, set to an empty list so reading it never gives
        /// null. The list properties above stay null until something assigns them.
        /// </summary>
        public List<State> hoilidayStatesList = new List<State>();
    }

    /// <summary>
    /// Leave rule for one leave type, state and employee category: a leave count, a carry-forward
    /// setting, an effective date and how leaves are credited, plus the rule already in force.
    /// </summary>
    public class ELorPaidLeaveRule
    {
        [Display(Name = "Leave Type")]
        public string LeaveType { get; set; }
        /// <summary>
        /// Carry-forward is held as text, not a bool, so the accepted values are whatever the
        /// writing code stores.
        /// </summary>
        public string CarryforwardToNextYear { get; set; }
        /// <summary>
        /// Integer count that defaults to 0, so an unset count cannot be told apart from a rule
        /// granting zero leaves.
        /// </summary>
        [Display(Name = "No of Leaves")]
        public int NoofLeaves { get; set; }
        [Display(Name = "State")]
        public string ELPaidState { get; set; }
        [Display(Name = "Employee Category")]
        public string ELPaidCategory { get; set; }
        public string ElPaidLeaveAction { get; set; }
        public List<LeaveTypes> LeaveTypeslist { get; set; }
        /// <summary>
        /// Labelled effective date. EffectiveDate below is a second, unlabelled date string, and
        /// nothing here ties the two together.
        /// </summary>
        [Display(Name = "Effective Date")]
        public string ElPaidLeaveEffectiveDate { get; set; }
        /// <summary>
        /// LeaveTypeId and CurrentLeaveTypeId are separate ints that both default to 0. Any rule
        /// that they must match is kept outside this class.
        /// </summary>
        public int LeaveTypeId { get; set; }
        public string EffectiveDate { get; set; }
        public int ELPaidCategoryId { get; set; }
        public int ELPaidId { get; set; }
        /// <summary>
        /// Self-referencing list: each entry is another ELorPaidLeaveRule that may carry its own
        /// OtherLeavesData, so a serializer follows the nesting as deep as the data goes.
        /// </summary>
        public List<ELorPaidLeaveRule> OtherLeavesData { get; set; }
        public List<int> SelectedState { get; set; }
        public List<State> SelectedstateDetails { get; set; }
        /// <summary>
        /// Rule already in force, as ExistingElPaidLeave, whose OtherLeavesData list points back to
        /// this class.
        /// </summary>
        public ExistingElPaidLeave CurrentActiveRuleData { get; set; }
        public string Action { get; set; }
        public int CurrentLeaveTypeId { get; set; }
        public string Creditedby { get; set; }
        /// <summary>
        /// Count tied to the Creditedby text above. LeavesCreditedPortionslst below lists the Type
        /// strings that can be picked.
        /// </summary>
        public int NofleavesForCredited { get; set; }
        public List<LeavesCreditedPortions> LeavesCreditedPortionslst { get; set; }
        public int StateId { get; set; }
        /// <summary>
        /// ELPaidLeaveId sits beside ELPaidId; both are ints defaulting to 0 with no link between
        /// them in this class.
        /// </summary>
        public int ELPaidLeaveId { get; set; }
        public List<State> elofpaidleaveStatesList = new List<State>();
        /// <summary>
        /// Empty lists created up front, like the field in Holidays, so callers can add states and
        /// categories without a null check.
        /// </summary>
        public List<EmpCategorys> elofpaidleaveCategorysList = new List<EmpCategorys>();
    }

    /// <summary>
    /// Gratuity rule per employee category: years of tenure needed, days of basic paid, an
    /// effective date, and the account head and sub account head, each stored both as a code and as
    /// a name.
    /// </summary>
    public class GratuityEligibility
    {
        [Display(Name = "Employee Category")]
        public string GratuityCategory { get; set; }
        [Display(Name = "Effective Date")]
        public string EffectiveDate { get; set; }
        [Display(Name = "No of years of Tenure")]
        public int ElgibilityInYear { get; set; }
        [Display(Name = "No of Days Of Basic")]
        public int InDays { get; set; }
        public int CategoryId { get; set; }
        public string CreatedBy { get; set; }
        [Display(Name = "Account Head")]
        public string DCA { get; set; }
        [Display(Name = "Sub Account Head")]
        public string SubDCA { get; set; }
        public string DCAName { get; set; }
        public string SubDCAName { get; set; }
        /// <summary>
        /// Lists of account head and sub account head records offered with the chosen codes. They
        /// are null until assigned.
        /// </summary>
        public List<DCA> DCACodes { get; set; }
        public List<SubDCA> SubDCACodes { get; set; }
        public int GratutityRuleId { get; set; }
        public List<EmpCategorys> GratuityEmpCategorysList = new List<EmpCategorys>();
    }

    /// <summary>
    /// Notice period rule per employee category, with separate periods for staff in probation and
    /// after probation, a probation length and an effective date.
    /// </summary>
    public class EmployeeNoticePeriodRules
    {
        public int NoticePeriodId { get; set; }
        [Display(Name = "Employee Category")]
        public string NoticePeriodCategory { get; set; }
        /// <summary>
        /// This property and AfterProbServingNoticePeriod carry the same Display label, so only the
        /// property name tells the in-probation and after-probation periods apart.
        /// </summary>
        [Display(Name = "Serving Notice Period(In Days)")]
        public int InProbServingNoticePeriod { get; set; }
        [Display(Name = "Serving Notice Period(In Days)")]
        public int AfterProbServingNoticePeriod { get; set; }
        [Display(Name = "Effective Date")]
        public string NPEffectiveDate { get; set; }
        public int NoticePeriodCategoryId { get; set; }
        /// <summary>
        /// Labelled "Probation Age" and held as a plain int. Its unit is set by the code that fills
        /// it.
        /// </summary>
        [Display(Name = "Probation Age")]
        public int ProbationAge { get; set; }
        /// <summary>
        /// Categories to choose from, set to an empty list so reading it is never null.
        /// </summary>
        public List<EmpCategorys> NPCategorysList = new List<EmpCategorys>();
    }

    /// <summary>
    /// One whole-number count of years.
    /// </summary>
    public class EmpExperience
    {
        public int NoOfYears { get; set; }
    }

    /// <summary>
    /// Leave type as an integer id and a name, used for LeaveTypeslist in ELorPaidLeaveRule.
    /// </summary>
    public class LeaveTypes
    {
        public int LeaveTypeid { get; set; }
        public string LeaveTypeName { get; set; }
    }

    /// <summary>
    /// Name only, with no id, so head types are matched by text.
    /// </summary>
    public class HeadTypes
    {
        public string HeadTypeName { get; set; }
    }

    /// <summary>
    /// Skill category as a name only, listed in SalaryMinWages.SkillCategorylist.
    /// </summary>
    public class SkillCategory
    {
        public string SkillName { get; set; }
    }

    /// <summary>
    /// Holiday type name, listed in Holidays.HolidayTypeslist.
    /// </summary>
    public class HolidayTypes
    {
        public string HolidayTypeName { get; set; }
    }

    /// <summary>
    /// Short record of the leave rule in force. Its leavetypeid and CarryFWd names differ in casing
    /// and spelling from the matching-looking members of ELorPaidLeaveRule, so any copying must
    /// name each pair.
    /// </summary>
    public class ExistingElPaidLeave
    {
        public int leavetypeid { get; set; }
        public string EffectiveDate { get; set; }
        public string CarryFWd { get; set; }
        public int ELPaidCategoryId { get; set; }
        public int ELPaidId { get; set; }
        public List<ELorPaidLeaveRule> OtherLeavesData { get; set; }
    }

    /// <summary>
    /// Advance rules per employee category, built as two parallel sets: LTA-prefixed and
    /// SA-prefixed members each hold an amount limit flag, a notice period flag, an account head
    /// and a sub account head as code and name. Service years and effective date are shared.
    /// </summary>
    public class AdvanceRules
    {
        public int AdvanceId { get; set; }
        public int CategoryId { get; set; }
        [Display(Name = "Employee service sholud be more than(in Year)")]
        public int EmpServiceYears { get; set; }
        /// <summary>
        /// Held as text. The label refers to a month's salary plus bonus plus paid leaves, but this
        /// class holds only the flag, not the sum.
        /// </summary>
        [Display(Name = "Not Exceed(Month Salary+Bonus+Paid Leaves)")]
        public string LTAAmountLimitExceed { get; set; }
        /// <summary>
        /// Text flag whose label marks the advance as not applicable during the notice period.
        /// SAApplicableForNP below has the same label for the other set.
        /// </summary>
        [Display(Name = "Not Applicable For Employee in notice period")]
        public string LTAApplicableForNP { get; set; }
        [Display(Name = "Not Exceed(Month Salary+Bonus+Paid Leaves)")]
        public string SAAmountLimitExceed { get; set; }
        [Display(Name = "Not Applicable For Employee in notice period")]
        public string SAApplicableForNP { get; set; }
        [Display(Name = "Effective Date")]
        public string EffectiveDate { get; set; }
        public string Createdby { get; set; }
        [Display(Name = "Employee Category")]
        public string CategoryName { get; set; }
        [Display(Name = "Account Head")]
        public string LTADCA { get; set; }
        [Display(Name = "SubAccount Head")]
        public string LTASubDCA { get; set; }
        public string LTADCAName { get; set; }
        public string LTASubDCAName { get; set; }
        [Display(Name = "Account Head")]
        public string SADCA { get; set; }
        [Display(Name = "SubAccount Head")]
        public string SASubDCA { get; set; }
        public string SADCAName { get; set; }
        public string SASubDCAName { get; set; }
        /// <summary>
        /// One DCACodes list serves both LTADCA and SADCA, while each set has its own sub account
        /// head list.
        /// </summary>
        public List<DCA> DCACodes { get; set; }
        public List<SubDCA> LTASubDCACodes { get; set; }
        public List<SubDCA> SASubDCACodes { get; set; }
        public List<EmpCategorys> AdvanceRuleCategorysList = new List<EmpCategorys>();
    }

    /// <summary>
    /// Minimum wage setup per category, state and skill type, with amount, basic and DA as
    /// decimals. It also carries staff salary heads and the account head codes.
    /// </summary>
    public class SalaryMinWages
    {
        public int CategoryId { get; set; }
        [Display(Name = "Employee Category")]
        public string CategoryName { get; set; }
        [Display(Name = "State")]
        public string State { get; set; }
        [Display(Name = "Effective Date")]
        public string EffectiveDate { get; set; }
        [Display(Name = "Amount")]
        public decimal Amount { get; set; }
        [Display(Name = "Skill Type")]
        public string SkillType { get; set; }
        /// <summary>
        /// SalaryBasic and Amount are both decimals and both default to 0. The class does not
        /// relate them.
        /// </summary>
        public decimal SalaryBasic { get; set; }
        /// <summary>
        /// SW-prefixed selection pair: ids in SWSelectedState and full records in
        /// SWSelectedstateDetails. The unprefixed SelectedState pair further down is separate and
        /// not kept in step with it.
        /// </summary>
        public List<int> SWSelectedState { get; set; }
        public List<State> SWSelectedstateDetails { get; set; }
        public List<SkillCategory> SkillCategorylist { get; set; }
        public List<SalaryStatfftype> Stafftypelist { get; set; }
        public string StaffType { get; set; }
        /// <summary>
        /// HeadNames, HeadTypes, PercentageorAmounts and PercentageorAmountstypes are single
        /// strings, not lists. StaffSalaryHeadsList holds the heads in structured form, and the
        /// string layout is set by whatever fills them.
        /// </summary>
        public string HeadNames { get; set; }
        public string HeadTypes { get; set; }
        public string PercentageorAmounts { get; set; }
        public string PercentageorAmountstypes { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// Three state lists live here: SWLabourStatesList and SWSelectedstateDetails are null
        /// until set, while the SWStatesList field starts empty.
        /// </summary>
        public List<State> SWLabourStatesList { get; set; }
        public List<StaffSalaryHeads> StaffSalaryHeadsList { get; set; }
        public List<int> SelectedState { get; set; }
        public List<State> SelectedstateDetails { get; set; }
        /// <summary>
        /// Stored minimum wage record for the chosen state and skill, as a MinWageData.
        /// </summary>
        public MinWageData MinimumWageData { get; set; }
        [Display(Name = "Account Head")]
        public string DCA { get; set; }
        [Display(Name = "Sub Account Head")]
        public string SubDCA { get; set; }
        public List<DCA> DCACodes { get; set; }
        public List<SubDCA> SubDCACodes { get; set; }
        public int StateId { get; set; }
        [Display(Name = "DA")]
        public decimal DA { get; set; }
        public List<EmpCategorys> SWCategorysList = new List<EmpCategorys>();
        public List<State> SWStatesList = new List<State>();
    }

    /// <summary>
    /// Professional tax rule per employee category and state: a salary threshold, a percentage, an
    /// effective date and the account head and sub account head.
    /// </summary>
    public class ProfessionalTaxRules
    {
        public int ProfessionalTaxId { get; set; }
        /// <summary>
        /// Threshold held as text. The label shows it applies to salaries greater than or equal to
        /// this value, so comparing it needs a conversion by the caller.
        /// </summary>
        [Display(Name = "Applicable To Whome(Salary >/=)")]
        public string ApplicaleToWhome { get; set; }
        /// <summary>
        /// Decimal percentage. Whether 2.5 means 2.5 percent or something else is set by the code
        /// that applies it.
        /// </summary>
        [Display(Name = "Percentage In Salary")]
        public decimal PercentageInSalary { get; set; }
        [Display(Name = "Effective Date")]
        public string EffectiveDate { get; set; }
        [Display(Name = "Employee Category")]
        public string CategoryName { get; set; }
        public int CategoryId { get; set; }
        public string Createdby { get; set; }
        /// <summary>
        /// Candidate states in PTaxStates, chosen ids in PTSelectedState and their full records in
        /// PTSelectedstateDetails. All three are null until assigned.
        /// </summary>
        public List<State> PTaxStates { get; set; }
        public List<int> PTSelectedState { get; set; }
        public List<State> PTSelectedstateDetails { get; set; }
        [Display(Name = "State")]
        public string State { get; set; }
        [Display(Name = "Account Head")]
        public string DCA { get; set; }
        [Display(Name = "Sub Account Head")]
        public string SubDCA { get; set; }
        public List<DCA> DCACodes { get; set; }
        public List<SubDCA> SubDCACodes { get; set; }
        public string DCAName { get; set; }
        public string SubDCAName { get; set; }
        public int StateId { get; set; }
        public List<EmpCategorys> PTEmpCategorysList = new List<EmpCategorys>();
    }

    public class SalaryStatfftype
    {
        public string StafftypeName { get; set; }
    }

    /// <summary>
    /// One salary head line: Amount is text, while StaffAmount and Basic are decimals. The class
    /// does no conversion between them.
    /// </summary>
    public class StaffSalaryHeads
    {
        public string HeadName { get; set; }
        public string HeadType { get; set; }
        public string Type { get; set; }
        public string Amount { get; set; }
        public decimal StaffAmount { get; set; }
        public decimal Basic { get; set; }
    }

    /// <summary>
    /// Stored minimum wage row with its state given by both id and name, and the account codes as
    /// strings.
    /// </summary>
    public class MinWageData
    {
        public int LabourWageId { get; set; }
        public int Stateid { get; set; }
        public string StateName { get; set; }
        public decimal Amount { get; set; }
        public string SkillType { get; set; }
        public string EffectiveDate { get; set; }
        public string SubDCA { get; set; }
        public string DCA { get; set; }
    }

    /// <summary>
    /// General payroll settings as a Key/value pair plus payroll generation day, payment day and
    /// payment date, each as text with an effective date.
    /// </summary>
    public class OtherConfigurations
    {
        public string Key { get; set; }
        public string value { get; set; }
        public string Year { get; set; }
        /// <summary>
        /// Option lists for the date, year and month settings. Payroll days and payment days both
        /// use the payroleDate type.
        /// </summary>
        public List<payroleDate> payroleDatelst { get; set; }
        public List<Years> yearlst { get; set; }
        public List<payrolemonth> monthlst { get; set; }
        [Display(Name = "PayRoll Generation Day")]
        public string PayroleDate { get; set; }
        public string CreatedBy { get; set; }
        [Display(Name = "PaymentDate For Month")]
        public string PaymentDateForMonth { get; set; }
        [Display(Name = "Payment Day")]
        public string PaymentDay { get; set; }
        [Display(Name = "Effective Date")]
        public string EffectiveDate { get; set; }
        public List<payroleDate> paymentDatelst { get; set; }
    }

    /// <summary>
    /// Single day option held as text in CalculationDate.
    /// </summary>
    public class payroleDate
    {
        public string CalculationDate { get; set; }
    }

    /// <summary>
    /// Month option with only a name.
    /// </summary>
    public class payrolemonth
    {
        public string name { get; set; }
    }

    /// <summary>
    /// Wrapper that carries a list of OtherConfigurations as one object.
    /// </summary>
    public class OtherConfigurationsData
    {
        public List<OtherConfigurations> OtherConfigurationslst { get; set; }
    }

    public class LeavesCreditedPortions
    {
        public string Type { get; set; }
    }

    /// <summary>
    /// Leave request: type, date range, count, remarks and balance, with employee and status
    /// details. Counts and ids are all strings, so arithmetic on them needs parsing.
    /// </summary>
    public class LeaveApplication
    {
        [Display(Name = "Leave Type")]
        public string LeaveType { get; set; }
        [Display(Name = "From Date")]
        public string FromDate { get; set; }
        [Display(Name = "To Date")]
        public string ToDate { get; set; }
        /// <summary>
        /// Noofleaves and NoofDays below are both text counts. Nothing here checks they agree with
        /// the FromDate to ToDate span.
        /// </summary>
        [Display(Name = "No of Leaves")]
        public string Noofleaves { get; set; }
        [Display(Name = "Remarks")]
        public string Remarks { get; set; }
        [Display(Name = "Balance Leaves")]
        public string Balanceleaves { get; set; }
        public string CarryForward { get; set; }
        public string Employeeid { get; set; }
        public string LeaveTypeid { get; set; }
        public string NoofDays { get; set; }
        public string Createdby { get; set; }
        public string EmployeeName { get; set; }
        public string Status { get; set; }
        public string Name { get; set; }
        public string lid { get; set; }
        public string cccode { get; set; }
        /// <summary>
        /// Leave types offered to the employee, set to an empty list so reading it is never null.
        /// </summary>
        public List<EmpLeaveTypes> EmpLeaveTypeList = new List<EmpLeaveTypes>();
    }

    /// <summary>
    /// Leave option with an int LeaveId, while LeaveApplication keeps LeaveTypeid as a string, so
    /// matching them needs a conversion.
    /// </summary>
    public class EmpLeaveTypes
    {
        public int LeaveId { get; set; }
        public string LeaveName { get; set; }
    }

    /// <summary>
    /// Advance request that carries every stage in one object: request, manager remarks and status,
    /// payment request and disbursement, installments, monthly ledger and closing.
    /// </summary>
    public class LongTermAdvance
    {
        public string EmployeeID { get; set; }
        [Display(Name = "Employe Name")]
        public string EmployeName { get; set; }
        [Display(Name = "LTA Value")]
        public decimal LTAAmount { get; set; }
        public decimal LTABalance { get; set; }
        public string RequestedDate { get; set; }
        [Display(Name = "No Of Installments")]
        public int NoOfInstallments { get; set; }
        public int NoOfBalanceInstallments { get; set; }
        [Display(Name = "Purpose")]
        public string EmpRemarks { get; set; }
        [Display(Name = "Remarks")]
        public string ReportingMgrRemarks { get; set; }
        public string TransactionRefNo { get; set; }
        [Display(Name = "Payment Request Date")]
        public string PaymentRequestDate { get; set; }
        [Display(Name = "Disbursement Date")]
        public string DisbursementDate { get; set; }
        public List<InstallMents> NoofInstallMentslst { get; set; }
        public string Createdby { get; set; }
        public int RoleID { get; set; }
        public int MOID { get; set; }
        public string ApprovalNote { get; set; }
        /// <summary>
        /// Nested results: the employees shown for approval, the rule check statuses, the approval
        /// history and the account heads found from the advance rule.
        /// </summary>
        public LTARequestedEmployees ltaempData { get; set; }
        public int LTAId { get; set; }
        [Display(Name = "Status")]
        public string ReportToMgrStatus { get; set; }
        public string RequestStatus { get; set; }
        public string Action { get; set; }
        public EmpLTARuleStatus EmpLTARuleData { get; set; }
        public List<ApprovedFlow> ApprovedFlowData { get; set; }
        public AdvanceRuleForLTA AdvanceRuleForLTAData { get; set; }
        [Display(Name = "Cost Center")]
        public string CCCode { get; set; }
        public string LTADCA { get; set; }
        public string LTASubDCA { get; set; }
        [Display(Name = "Cost Center")]
        public string CCName { get; set; }
        [Display(Name = "LTA Account Head")]
        public string DCAName { get; set; }
        [Display(Name = "LTA SubAccount Head")]
        public string SubDCAName { get; set; }
        /// <summary>
        /// Month-by-month credit and debit rows for this advance.
        /// </summary>
        public List<EmployeeLTAMonthlyData> EmployeeLTAMonthlylst { get; set; }
        public string ReportFinalStatus { get; set; }
        public string LoanStatus { get; set; }
        [Display(Name = "Closing Date")]
        public string ClosingDate { get; set; }
        [Display(Name = "Remarks")]
        public string ClosingRemarks { get; set; }
        public List<CostCenter> CClist { get; set; }
        public string AdvanceType { get; set; }
        public string PaymentType { get; set; }
        /// <summary>
        /// Advance type options as TypeValue and Type pairs, used alongside the chosen AdvanceType
        /// string.
        /// </summary>
        public List<AdvanceLoanType> AdvanceTypelist { get; set; }
    }

    /// <summary>
    /// Installment option given as a number of months.
    /// </summary>
    public class InstallMents
    {
        public int NoofMonths { get; set; }
    }

    /// <summary>
    /// Category of the current approver with the employee list shown to them.
    /// </summary>
    public class LTARequestedEmployees
    {
        public string CurrentReportToCategory { get; set; }
        public List<EmployeeRegistration> Emplst { get; set; }
    }

    /// <summary>
    /// Outcome of each rule check as text: whether a rule exists, and the experience, amount limit
    /// and notice period results.
    /// </summary>
    public class EmpLTARuleStatus
    {
        public string RuleExist { get; set; }
        public string ExperienceRule { get; set; }
        public string AmountLimitRule { get; set; }
        public string NoticePeriodRule { get; set; }
    }

    /// <summary>
    /// Rule lookup result for an advance: a status, the cost center and the account head and sub
    /// account head, as codes and as labelled names.
    /// </summary>
    public class AdvanceRuleForLTA
    {
        public string RuleStatus { get; set; }
        public string CCCode { get; set; }
        public string LTADCA { get; set; }
        public string LTASubDCA { get; set; }
        [Display(Name = "LTA Account Head")]
        public string LTADCAName { get; set; }
        [Display(Name = "LTA SubAccount Head")]
        public string LTASubDCAName { get; set; }
        [Display(Name = "Cost Center")]
        public string CCName { get; set; }
    }

    /// <summary>
    /// One ledger row per salary pay date, with Credit and Dabit decimals for the advance.
    /// </summary>
    public class EmployeeLTAMonthlyData
    {
        public string SalaryPayDate { get; set; }
        public decimal Credit { get; set; }
        public decimal Dabit { get; set; }
    }

    /// <summary>
    /// TypeValue holds the stored value and Type the text shown with it.
    /// </summary>
    public class AdvanceLoanType
    {
        public string TypeValue { get; set; }
        public string Type { get; set; }
    }

    /// <summary>
    /// Payroll generation request and payment details: status checks, generate-by choice, bank,
    /// mode of pay, transaction data and the total net amount.
    /// </summary>
    public class PayRollGeneration
    {
        public string RuleMonthStatus { get; set; }
        public string RuleDateStatus { get; set; }
        [Display(Name = "Generate By")]
        public string GenerateByType { get; set; }
        public List<GenerateType> GenerateTypelst { get; set; }
        /// <summary>
        /// Reference number held as a long here, while MonthlySalary and MonthlySalaryDetails keep
        /// it as a string.
        /// </summary>
        public long TransactionRefno { get; set; }
        public int Roleid { get; set; }
        public string PayRoleDate { get; set; }
        public string CreatedBy { get; set; }
        public string Action { get; set; }
        public string Note { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// Labelled "Bank Name" but holds an int id. BankNamesList gives the names to match it
        /// against.
        /// </summary>
        [Display(Name = "Bank Name")]
        public int BankId { get; set; }
        [Display(Name = "Mode of Pay")]
        public string ModeofPay { get; set; }
        [Display(Name = "Transaction Date")]
        public string TransactionDate { get; set; }
        [Display(Name = "Number")]
        public string Number { get; set; }
        public List<BankDetails> BankNamesList { get; set; }
        public List<PayMode> GenPayModeList { get; set; }
        public int MOID { get; set; }
        [Display(Name = "Name")]
        public string Name { get; set; }
        [Display(Name = "Transaction Amount")]
        public decimal TotalNetAmount { get; set; }
        public string PaymentAccess { get; set; }
        public string PayRoleExistStatus { get; set; }
        /// <summary>
        /// PFStatus and ESIStatus are text statuses, filled and read by the code that uses this
        /// model.
        /// </summary>
        public string PFStatus { get; set; }
        public string ESIStatus { get; set; }
    }

    public class GenerateType
    {
        public string Type { get; set; }
    }

    /// <summary>
    /// Result of payroll generation: the main grid, monthly totals, per-head details, lookup lists
    /// of cost centers, categories and employees, and data for one employee.
    /// </summary>
    public class GenaratedPayRollData
    {
        /// <summary>
        /// Untyped list, so readers must cast each entry to the type that was stored in it.
        /// </summary>
        public List<object> MainGridData { get; set; }
        public List<EmpMonthlyDATA> MonthlySalaryData { get; set; }
        public List<MonthlySalaryDetails> MonthlySalaryDetailsData { get; set; }
        public List<CostCenter> ccdata { get; set; }
        public List<EmpCategorys> cactegorydata { get; set; }
        public List<EmployeeRegistration> empdata { get; set; }
        public string Type { get; set; }
        public List<EmpMonthlyDATA> TypeEmpDeatilsData { get; set; }
        public EmployeePayRollData SingleEmpSalaryData { get; set; }
        public string CurrentTransactionNo { get; set; }
        public string PayRollExistStatus { get; set; }
        public string CurrentDate { get; set; }
        /// <summary>
        /// MOID is a string here but an int in PayRollGeneration and LongTermAdvance, so copying
        /// between them needs a conversion.
        /// </summary>
        public string MOID { get; set; }
        public decimal TotalNetAmount { get; set; }
        public string PaymentAccess { get; set; }
    }

    /// <summary>
    /// One employee's monthly payroll row with totals, day counts, account heads and cost center,
    /// all as strings apart from Rowno.
    /// </summary>
    public class MonthlySalary
    {
        public int Rowno { get; set; }
        public string EmployeeId { get; set; }
        public string EmpRefno { get; set; }
        public string JoiningCostCenter { get; set; }
        public string Category { get; set; }
        public string CategoryId { get; set; }
        public string RuleStatus { get; set; }
        public string Gross { get; set; }
        public string TotalDeduction { get; set; }
        public string NetAmount { get; set; }
        public string AmountStatus { get; set; }
        public string DCA { get; set; }
        public string SubDCA { get; set; }
        public string DCAName { get; set; }
        public string SubDCAName { get; set; }
        /// <summary>
        /// A second set of the three totals, prefixed original, sits beside Gross, TotalDeduction
        /// and NetAmount. This class does not relate the two sets.
        /// </summary>
        public string originalGross { get; set; }
        public string originalTotalDeduction { get; set; }
        public string originalNetAmount { get; set; }
        public string TransactionRefNo { get; set; }
        public string NoofPresentDays { get; set; }
        public string NoofPLDays { get; set; }
        public string TotalSalaryDays { get; set; }
        public string NoofSundays { get; set; }
        public string CCName { get; set; }
        public string PayRollFortheDate { get; set; }
        public string FirstName { get; set; }
        public string EmpName { get; set; }
    }

    /// <summary>
    /// One salary head amount for an employee. EmployeeId and TransactionRefno on each row let it
    /// be matched to a MonthlySalary row with the same values.
    /// </summary>
    public class MonthlySalaryDetails
    {
        public string EmployeeId { get; set; }
        public string SalaryHead { get; set; }
        public string HeadType { get; set; }
        public decimal HeadAmount { get; set; }
        public string TransactionRefno { get; set; }
        /// <summary>
        /// Editability flag kept as text, not a bool.
        /// </summary>
        public string IsEditable { get; set; }
    }

    /// <summary>
    /// Employee category as name and int id.
    /// </summary>
    public class PayRollMainEmpCategory
    {
        public string CategoryName { get; set; }
        public int CategoryId { get; set; }
    }

    /// <summary>
    /// Same members in the same order as MonthlySalary, except that NoofPresentDays and NoofPLDays
    /// are ints here, so copying from MonthlySalary needs those two parsed.
    /// </summary>
    public class EmpMonthlyDATA
    {
        public int Rowno { get; set; }
        public string EmployeeId { get; set; }
        public string EmpRefno { get; set; }
        public string JoiningCostCenter { get; set; }
        public string Category { get; set; }
        public string CategoryId { get; set; }
        public string RuleStatus { get; set; }
        public string Gross { get; set; }
        public string TotalDeduction { get; set; }
        public string NetAmount { get; set; }
        public string AmountStatus { get; set; }
        public string DCA { get; set; }
        public string SubDCA { get; set; }
        public string DCAName { get; set; }
        public string SubDCAName { get; set; }
        public string originalGross { get; set; }
        public string originalTotalDeduction { get; set; }
        public string originalNetAmount { get; set; }
        public string TransactionRefNo { get; set; }
        public int NoofPresentDays { get; set; }
        public int NoofPLDays { get; set; }
        public string TotalSalaryDays { get; set; }
        public string NoofSundays { get; set; }
        public string CCName { get; set; }
        public string PayRollFortheDate { get; set; }
        public string FirstName { get; set; }
        public string EmpName { get; set; }
    }
}
