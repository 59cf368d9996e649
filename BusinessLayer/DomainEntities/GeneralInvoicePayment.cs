/*
 * Carries a payment on a general invoice: debit type, self and other cost centres, the invoice
 * number, amount and date, and the paid date and amount. It also holds bank transaction details,
 * cash DCA codes, approval fields and option lists for each choice. As a plain property bag, it
 * never compares PaidAmount with InvoiceAmount or checks SelfCCBalance.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class GeneralInvoicePayment
    {
        public string DebitType { get; set; }
        public string SelfCC { get; set; }
        public string OtherCC { get; set; }
        /// <summary>
        /// SelfCCBalance is a string, while InvoiceAmount, PaidAmount and TransactionAmount are
        /// decimals defaulting to zero.
        /// </summary>
        public string SelfCCBalance { get; set; }
        /// <summary>
        /// InvoiceNo is a long here but a string in GeneralInvoiceNos, so matching the two needs a
        /// conversion.
        /// </summary>
        public long InvoiceNo { get; set; }
        public decimal InvoiceAmount { get; set; }
        /// <summary>
        /// InvoiceDate, PaidDate and TransactionDate are strings, not DateTime values.
        /// </summary>
        public string InvoiceDate { get; set; }
        public string Remarks { get; set; }
        public string PaidDate { get; set; }
        public decimal PaidAmount { get; set; }
        public List<CashDebitType> DebitTypeList { get; set; }
        public List<AccountantCostCenter> SelfCCList { get; set; }
        public List<CashpaymentCostCenter> OtherCCList { get; set; }
        public List<GeneralInvoiceNos> InvoiceNoList { get; set; }
        /// <summary>
        /// payAccessData is a single InvPaymentAccess object, and it starts null like every list
        /// here.
        /// </summary>
        public InvPaymentAccess payAccessData { get; set; }
        public List<CostCenter> BankCCCodesList { get; set; }
        public string Name { get; set; }
        public string Bank { get; set; }
        public string Modeofpay { get; set; }
        public string TransactionNo { get; set; }
        public string TransactionDate { get; set; }
        public decimal TransactionAmount { get; set; }
        public List<BankDetails> BankNamesList { get; set; }
        public List<PayMode> ModeOfPayList { get; set; }
        public int BankId { get; set; }
        public string Createdby { get; set; }
        public int RoleId { get; set; }
        public string TransactionMode { get; set; }
        public string CashDCACode { get; set; }
        public string CashSubDca { get; set; }
        public string TransactionRefNo { get; set; }
        public int Id { get; set; }
        public int MOID { get; set; }
        public string ApprovalNote { get; set; }
        public List<ApprovedData> ApprovalDatalst { get; set; }
        public string Action { get; set; }
        public string Status { get; set; }
        public string DCACode { get; set; }
        public string SubDca { get; set; }
        public List<DCA> DCAList { get; set; }
        public List<SubDCA> SUBDCAList { get; set; }
        public string TransactionType { get; set; }
        public string SelfCCName { get; set; }
        public string OtherCCName { get; set; }
        public string DCAName { get; set; }
        public string SDCAName { get; set; }
        public string VoucherId { get; set; }
    }
}
