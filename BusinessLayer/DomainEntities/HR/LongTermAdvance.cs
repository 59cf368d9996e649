/*
 * Gathers everything about one long-term advance: the employee, amount and balance, installment
 * counts, remarks, status strings and dates, plus nested rule, approval-flow, monthly-data and
 * installment collections. Amounts are decimals while every date is kept as a string, so parsing
 * and formatting happen wherever the object is filled or read. The class holds no logic, and its
 * list properties are null until assigned.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class LongTermAdvance
    {
        public string EmployeeID { get; set; }
        public string EmployeName { get; set; }
        /// <summary>
        /// LTAAmount and LTABalance are stored separately; nothing here recomputes the balance.
        /// </summary>
        public decimal LTAAmount { get; set; }
        public decimal LTABalance { get; set; }
        public string RequestedDate { get; set; }
        public int NoOfInstallments { get; set; }
        /// <summary>
        /// NoOfBalanceInstallments is independent of NoOfInstallments, with no check that it stays
        /// at or below the total.
        /// </summary>
        public int NoOfBalanceInstallments { get; set; }
        public string EmpRemarks { get; set; }
        public string ReportingMgrRemarks { get; set; }
        public string TransactionRefNo { get; set; }
        public string PaymentRequestDate { get; set; }
        public string DisbursementDate { get; set; }
        public List<InstallMents> NoofInstallMentslst { get; set; }
        public string Createdby { get; set; }
        public int RoleID { get; set; }
        public int MOID { get; set; }
        public string ApprovalNote { get; set; }
        public LTARequestedEmployees ltaempData { get; set; }
        public int LTAId { get; set; }
        public string ReportToMgrStatus { get; set; }
        public string RequestStatus { get; set; }
        public string Action { get; set; }
        public EmpLTARuleStatus EmpLTARuleData { get; set; }
        public List<ApprovedFlow> ApprovedFlowData { get; set; }
        public AdvanceRuleForLTA AdvanceRuleForLTAData { get; set; }
        public string CCCode { get; set; }
        public string LTADCA { get; set; }
        public string LTASubDCA { get; set; }
        public string CCName { get; set; }
        public string DCAName { get; set; }
        public string SubDCAName { get; set; }
        public List<EmployeeLTAMonthlyData> EmployeeLTAMonthlylst { get; set; }
        public string ReportFinalStatus { get; set; }
        public string LoanStatus { get; set; }
        public string ClosingDate { get; set; }
        public string ClosingRemarks { get; set; }
        /// <summary>
        /// CClist and AdvanceTypelist are collections carried alongside the chosen CCCode and
        /// AdvanceType strings.
        /// </summary>
        public List<CostCenter> CClist { get; set; }
        public string AdvanceType { get; set; }
        public string PaymentType { get; set; }
        public List<AdvanceLoanType> AdvanceTypelist { get; set; }
    }
}
