/*
 * Form model for paying supplier PO invoices, plus the option lists that fill its pickers: payment
 * types, vendors, POs, banks, pay modes, cost centers, cash transaction modes, agencies and loans.
 * It also carries the invoices being paid, the advance amounts before and after, approval state,
 * and the chosen bank or cash details. Helper classes hold option pairs, advance transactions,
 * invoice account rows and access flags. invoicesavedata wraps one SPPOInvoicePayment as a single
 * payload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Purchase
{
    /// <summary>
    /// Transaction, net and balance amounts are strings here, while the advance fields are
    /// decimals. Callers must parse the strings before mixing them with the decimals.
    /// </summary>
    public class SPPOInvoicePayment
    {
        [Display(Name = "Payment Type")]
        public string PaymentType { get; set; }
        [Display(Name = "Vendor Type")]
        public string VendorType { get; set; }
        [Display(Name = "Vendor")]
        public string VendorCode { get; set; }
        [Display(Name = "PO Number")]
        public string SPPONo { get; set; }
        public List<SPPOPaymentTypes> PaymentTypeList { get; set; }
        public List<Vendor> VendorList { get; set; }

        public List<PONumbers> POList { get; set; }
        public List<BankDetails> BankNamesList { get; set; }
        public List<PayMode> GenPayModeList { get; set; }
        public string Name { get; set; }
        [Display(Name = "Bank")]
        public string BankId { get; set; }
        [Display(Name = "Mode of Pay")]
        public string ModeofPay { get; set; }
        [Display(Name = "Transaction No")]
        public string Number { get; set; }
        [Display(Name = "Transaction Date")]
        public string TransactionDate { get; set; }
        [Display(Name = "Transaction Amount")]
        public string TransactionAmount { get; set; }
        [Display(Name = "Remarks")]
        public string Remarks { get; set; }
        public string Createdby { get; set; }
        public List<SPPOInvoice> InvoiceData { get; set; }
        /// <summary>
        /// Old and new advance values with their balances. The class does not derive any of these
        /// from the others, so callers must keep them consistent.
        /// </summary>
        public decimal OldAdvance { get; set; }
        public decimal NewAdvance { get; set; }
        public decimal OldAdvanceBalance { get; set; }
        [Display(Name = "Advance Balance")]
        public decimal NewAdvanceBalance { get; set; }
        public List<AdvanceTransaction> AdvPaymentlist { get; set; }
        public string MaxInvoiceDate { get; set; }
        public int Roleid { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public int MOID { get; set; }
        public string InvoiceNos { get; set; }
        public string PONumber { get; set; }
        public string BankName { get; set; }
        public string Paytype { get; set; }
        public string Action { get; set; }
        public List<VendorType> vendortypelist { get; set; }
        public List<PayMode> CashPayModeList { get; set; }
        public string BankorCash { get; set; }
        public string TransactionRefNo { get; set; }
        public string PaymentTypeName { get; set; }
        public string TransactionType { get; set; }
        [Display(Name = "Vendor Name")]
        public string VendorName { get; set; }
        public List<Remarkslist> RemarksList { get; set; }
        [Display(Name = "Remarks")]
        public string ReturnRemarks { get; set; }
        [Display(Name = "SelfCost Center")]
        public string CCCode { get; set; }
        [Display(Name = "Other Cost Center")]
        public string OtherCCCode { get; set; }
        public List<CostCenter> CCList { get; set; }
        /// <summary>
        /// Bank and cash access flags, plus the user's cost centers, bundled in one PaymentAccess.
        /// </summary>
        public PaymentAccess payIntialData { get; set; }
        [Display(Name = "Invoice No")]
        public string InvoiceNo { get; set; }
        /// <summary>
        /// Invoice number picker; each row reuses SPPOInvoice.
        /// </summary>
        public List<SPPOInvoice> lstInvnos { get; set; }
        [Display(Name = "DCA Code")]
        public string DCACode { get; set; }
        [Display(Name = "SubDCA Code")]
        public string SDCACode { get; set; }
        [Display(Name = "Net Amount")]
        public string NetAmount { get; set; }
        [Display(Name = "Balance Amount")]
        public string Balance { get; set; }
        [Display(Name = "Po No")]
        public string PoNo { get; set; }
        /// <summary>
        /// This string property has the same name as the CashTransactionMode class. In type
        /// positions, such as the list below, the name still resolves to the class.
        /// </summary>
        [Display(Name = "Mode Of Transaction")]
        public string CashTransactionMode { get; set; }
        public List<CashTransactionMode> lstCashTransactionmode { get; set; }
        public List<PaymentInvoiceData> lstPayInvoiceData { get; set; }
        /// <summary>
        /// CashTransMode is an int, while the CashTransactionMode property and the
        /// CashTransactionMode row ids are strings, so moving between them needs a conversion.
        /// </summary>
        public int CashTransMode { get; set; }
        public string VocherId { get; set; }
        public string Vendorname { get; set; }
        /// <summary>
        /// The count stays 0 unless a caller sets it. ThirdParyAccess below defaults to false.
        /// </summary>
        public int SelectedPOCount { get; set; }
        public bool ThirdParyAccess { get; set; }
        public List<TLAgency> TLAgencylist { get; set; }
        public List<TLLoans> TLLoanlist { get; set; }
        /// <summary>
        /// LoanNo and Agency each hold one chosen value as a string. TLLoanlist and TLAgencylist
        /// above hold code/description pairs.
        /// </summary>
        [Display(Name = "Loan No")]
        public string LoanNo { get; set; }
        [Display(Name = "Agency")]
        public string Agency { get; set; }
    }
    /// <summary>
    /// Type code with display text; PaymentTypeList is made of these.
    /// </summary>
    public class SPPOPaymentTypes
    {
        public string Type { get; set; }
        public string TypeDesc { get; set; }
    }
    /// <summary>
    /// Tax and deduction rows with two totals. The totals are stored values and are not computed
    /// from TaxDedList.
    /// </summary>
    public class TaxDeductionData
    {
        public List<InvoiceTaxDeductionDetails> TaxDedList { get; set; }
        public decimal BalanceTotal { get; set; }
        public decimal FinalTotal { get; set; }
    }
    /// <summary>
    /// One advance payment: the date is a string and the amount a decimal. AdvPaymentlist holds
    /// these.
    /// </summary>
    public class AdvanceTransaction
    {
        public string TransactionDate { get; set; }
        public decimal Amount { get; set; }
    }
    public class Remarkslist
    {
        public string Remarks { get; set; }
    }
    /// <summary>
    /// Bank and cash flags, both false unless set, plus the user's cost centers. SPPOInvoicePayment
    /// holds this in payIntialData.
    /// </summary>
    public class PaymentAccess
    {
        public bool BankAccess { get; set; }
        public bool CashAccess { get; set; }
        public List<CostCenter> UserCClist { get; set; }
    }
    /// <summary>
    /// Account row for one invoice in a payment. Amount is a string, unlike the decimal amounts in
    /// the invoice models.
    /// </summary>
    public class PaymentInvoiceData
    {
        public string InvoiceNo { get; set; }
        public string CCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDcaCode { get; set; }
        public string ITCode { get; set; }
        public string Amount { get; set; }
        public string Type { get; set; }
    }
    /// <summary>
    /// Cash transaction mode id and name, both strings.
    /// </summary>
    public class CashTransactionMode
    {
        public string GICashPaymentModeid { get; set; }
        public string GICashPaymentModeName { get; set; }
    }
    /// <summary>
    /// Wraps one payment model in a single paydata property, so a payload nested under paydata
    /// binds to it.
    /// </summary>
    public class invoicesavedata
    {
        public SPPOInvoicePayment paydata { get; set; }
       
    }
}
