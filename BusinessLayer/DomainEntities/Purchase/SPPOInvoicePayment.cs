/*
 * Gathers the data for an SPPO invoice payment: payment type, vendor and PO choices, bank or cash
 * details, transaction fields, old and new advance figures, approval workflow fields and the
 * invoices involved. Lookup lists such as PaymentTypeList, VendorList, POList, BankNamesList, the
 * pay-mode lists, CCList and the agency and loan lists sit beside the chosen values. Invoices
 * appear as SPPOInvoice lists (InvoiceData, lstInvnos) and as PaymentInvoiceData rows in
 * lstPayInvoiceData.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class SPPOInvoicePayment
    {
        public string PaymentType { get; set; }
        public string VendorType { get; set; }
        public string VendorCode { get; set; }
        public string SPPONo { get; set; }
        public List<SPPOPaymentTypes> PaymentTypeList { get; set; }
        public List<Vendor> VendorList { get; set; }
        public List<PONumbers> POList { get; set; }
        public List<BankDetails> BankNamesList { get; set; }
        public List<PayMode> GenPayModeList { get; set; }
        public string Name { get; set; }
        public string BankId { get; set; }
        public string ModeofPay { get; set; }
        public string Number { get; set; }
        public string TransactionDate { get; set; }
        /// <summary>
        /// TransactionAmount, NetAmount and Balance are strings while the advance figures are
        /// decimal, so arithmetic between them needs a parse first.
        /// </summary>
        public string TransactionAmount { get; set; }
        public string Remarks { get; set; }
        public string Createdby { get; set; }
        public List<SPPOInvoice> InvoiceData { get; set; }
        /// <summary>
        /// Old and new advance values are held side by side; nothing here derives NewAdvance or
        /// NewAdvanceBalance from the others.
        /// </summary>
        public decimal OldAdvance { get; set; }
        public decimal NewAdvance { get; set; }
        public decimal OldAdvanceBalance { get; set; }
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
        /// <summary>
        /// VendorName and Vendorname are distinct members differing only in case; setting one
        /// leaves the other unchanged.
        /// </summary>
        public string VendorName { get; set; }
        public List<Remarkslist> RemarksList { get; set; }
        public string ReturnRemarks { get; set; }
        public string CCCode { get; set; }
        public string OtherCCCode { get; set; }
        public List<CostCenter> CCList { get; set; }
        public PaymentAccess payIntialData { get; set; }
        public string InvoiceNo { get; set; }
        public List<SPPOInvoice> lstInvnos { get; set; }
        public string DCACode { get; set; }
        public string SDCACode { get; set; }
        public string NetAmount { get; set; }
        public string Balance { get; set; }
        /// <summary>
        /// PoNo, PONumber and SPPONo are separate properties; nothing here keeps them equal.
        /// </summary>
        public string PoNo { get; set; }
        /// <summary>
        /// This string property shares its name with the CashTransactionMode type used in the list
        /// below, which C# allows; CashTransMode is a separate int.
        /// </summary>
        public string CashTransactionMode { get; set; }
        public List<CashTransactionMode> lstCashTransactionmode { get; set; }
        public List<PaymentInvoiceData> lstPayInvoiceData { get; set; }
        public int CashTransMode { get; set; }
        public string VocherId { get; set; }
        public string Vendorname { get; set; }
        public int SelectedPOCount { get; set; }
        public bool ThirdParyAccess { get; set; }
        public List<TLAgency> TLAgencylist { get; set; }
        public List<TLLoans> TLLoanlist { get; set; }
        public string LoanNo { get; set; }
        public string Agency { get; set; }
    }
}
