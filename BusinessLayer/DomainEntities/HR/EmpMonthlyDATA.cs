/*
 * One employee's row of monthly salary data, covering identity, category, rule status, amounts,
 * DCA and SubDCA codes with names, attendance counts and the pay-roll date. Gross, deduction and
 * net amounts each appear twice, as current and original values, and all of them are strings.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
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
        /// <summary>
        /// The original amounts sit beside the current ones so both can be compared. Both sets are
        /// text and must be parsed before any arithmetic.
        /// </summary>
        public string originalGross { get; set; }
        public string originalTotalDeduction { get; set; }
        public string originalNetAmount { get; set; }
        public string TransactionRefNo { get; set; }
        /// <summary>
        /// Present-day and PL-day counts are ints, but TotalSalaryDays and NoofSundays are strings.
        /// </summary>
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
