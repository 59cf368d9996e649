/*
 * Carries the state of a payroll generation step. It holds the rule month and date statuses, the
 * generate-by type with its list, a transaction reference, role and creator, and an action with a
 * note and remarks. It also holds payment details with bank and pay-mode lists. TotalNetAmount is
 * the only decimal; PFStatus, ESIStatus and PayRoleExistStatus are strings.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class PayRollGeneration
    {
        public string RuleMonthStatus { get; set; }
        public string RuleDateStatus { get; set; }
        public string GenerateByType { get; set; }
        public List<GenerateType> GenerateTypelst { get; set; }
        /// <summary>
        /// TransactionRefno is a long here, whereas MonthlySalaryDetails and SingleEmpPayRoll keep
        /// the transaction reference as a string.
        /// </summary>
        public long TransactionRefno { get; set; }
        public int Roleid { get; set; }
        public string PayRoleDate { get; set; }
        public string CreatedBy { get; set; }
        public string Action { get; set; }
        public string Note { get; set; }
        public string Remarks { get; set; }
        public int BankId { get; set; }
        public string ModeofPay { get; set; }
        public string TransactionDate { get; set; }
        public string Number { get; set; }
        public List<BankDetails> BankNamesList { get; set; }
        public List<PayMode> GenPayModeList { get; set; }
        public int MOID { get; set; }
        public string Name { get; set; }
        public decimal TotalNetAmount { get; set; }
        public string PaymentAccess { get; set; }
        public string PayRoleExistStatus { get; set; }
        public string PFStatus { get; set; }
        public string ESIStatus { get; set; }
    }
}
