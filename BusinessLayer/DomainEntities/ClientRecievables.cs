/*
 * Carries one client receivable: invoice identity and amounts, advance, retention and hold, bank
 * transaction fields, deduction lines and approval fields. It also holds option lists for payment
 * types, sub-types, banks and invoice categories. As a plain property bag, it does not derive
 * Invoice_Value from Basic_Value or Sub_Total.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ClientRecievables
    {
        public string InvoiceCategory { get; set; }
        public string PaymentType { get; set; }
        public string CCCode { get; set; }
        public string Client { get; set; }
        public string SubClient { get; set; }
        public string PONo { get; set; }
        public string InvoiceNo { get; set; }
        public string RANo { get; set; }
        /// <summary>
        /// InvoiceDate and InvoiceMakingDate are strings here, unlike TransactionDate, a
        /// non-nullable DateTime that reads as DateTime.MinValue when unset.
        /// </summary>
        public string InvoiceDate { get; set; }
        public string InvoiceMakingDate { get; set; }
        public decimal Basic_Value { get; set; }
        public decimal Sub_Total { get; set; }
        public decimal Invoice_Value { get; set; }
        public string Remarks { get; set; }
        public decimal Advance { get; set; }
        public decimal Rentention { get; set; }
        public decimal Hold { get; set; }
        public string Bank { get; set; }
        public DateTime TransactionDate { get; set; }
        public string Number { get; set; }
        public decimal Amount { get; set; }
        public string Createdby { get; set; }
        public int BankId { get; set; }
        public int PaytypeId { get; set; }
        /// <summary>
        /// DedCcs, DedDcas, DedSubdcas and DedAmounts are single strings, and this type neither
        /// splits them nor checks that their parts line up.
        /// </summary>
        public string DedCcs { get; set; }
        public string DedDcas { get; set; }
        public string DedSubdcas { get; set; }
        public string DedAmounts { get; set; }
        public int BankTransactionId { get; set; }
        public string BankTransactionRefNo { get; set; }
        public string Action { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public int Roleid { get; set; }
        /// <summary>
        /// OldDeductionids is likewise one unsplit string.
        /// </summary>
        public string OldDeductionids { get; set; }
        public List<PaymentTypes> PaymentTypesList { get; set; }
        public List<CCTypes> SubTypesList { get; set; }
        public List<BankDetails> BankNamesList { get; set; }
        /// <summary>
        /// InvoiceCategoryList and InvoiceTypesList share the element type CCInvoiceType.
        /// </summary>
        public List<CCInvoiceType> InvoiceCategoryList { get; set; }
        public List<ClientTaxes> InvoiceClienttaxeslist { get; set; }
        public List<ClientDeductions> InvoiceClientDeductionlist { get; set; }
        public List<CCInvoiceType> InvoiceTypesList { get; set; }
        public int MOID { get; set; }
        public string CCName { get; set; }
        public string ReturnPayDate { get; set; }
    }
}
