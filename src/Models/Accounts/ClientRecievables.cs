/*
 * Carries one client receivable entry: the invoice it relates to, its amounts and deductions, the
 * bank transaction details and approval fields. Like the other account models, it has properties
 * only. The invoice dates here are strings while TransactionDate is a DateTime, so the two kinds
 * bind and validate differently. The lists carry related records beside the single values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using AutoMapper;

namespace LanroMex.Models.Accounts
{
    public class ClientRecievables
    {
        /// <summary>
        /// Labels are crossed: InvoiceCategory shows "Payment Type" and PaymentType shows "Invoice
        /// Type", so code must go by the property names.
        /// </summary>
        [Display(Name = "Payment Type")]
        public string InvoiceCategory { get; set; }

        [Display(Name = "Invoice Type")]
        public string PaymentType { get; set; }

        [Display(Name = "Cost Center Code")]
        public string CCCode { get; set; }

        [Display(Name = "Client Name")]
        public string Client { get; set; }
        [Display(Name = "Sub Client Name")]
        public string SubClient { get; set; }
        [Display(Name = "Purchase Order No")]
        public string PONo { get; set; }

        [Display(Name = "Invoice No")]
        public string InvoiceNo { get; set; }
        [Display(Name = "Running Account No")]
        public string RANo { get; set; }
        [Display(Name = "Invoice Date")]
        public string InvoiceDate { get; set; }

        [Display(Name = "Invoice Making Date")]
        public string InvoiceMakingDate { get; set; }

        /// <summary>
        /// Amount properties are decimals that default to 0; nothing here checks that Sub_Total or
        /// Invoice_Value agree with Basic_Value and the deductions.
        /// </summary>
        [Display(Name = "Basic Value")]
        public decimal Basic_Value { get; set; }

        [Display(Name = "Sub Total")]
        public decimal Sub_Total { get; set; }

        [Display(Name = "Invoice Value")]
        public decimal Invoice_Value { get; set; }

        [Display(Name = "Description")]
        public string Remarks { get; set; }

        [Display(Name = "Advance")]
        public decimal Advance { get; set; }

        /// <summary>
        /// Both the property and its label use the spelling "Rentention", and references must match
        /// it.
        /// </summary>
        [Display(Name = "Rentention")]
        public decimal Rentention { get; set; }

        [Display(Name = "Hold")]
        public decimal Hold { get; set; }

        /// <summary>
        /// The bank name text and the int BankId are kept separately; nothing in this class ties
        /// one to the other.
        /// </summary>
        [Display(Name = "Bank Name")]
        public string  Bank { get; set; }

        [Display(Name = "Transaction Date")]
        public DateTime TransactionDate { get; set; }

        [Display(Name = "Number")]
        public string Number { get; set; }

        [Display(Name = "Amount")]
        public decimal Amount { get; set; }

        public string Createdby { get; set; }
        public int BankId { get; set; }
        public int PaytypeId { get; set; }
        /// <summary>
        /// Deduction data comes as four parallel strings (DedCcs, DedDcas, DedSubdcas, DedAmounts),
        /// and OldDeductionids is one more string; keeping them aligned is up to the code that
        /// fills them.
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
        public string OldDeductionids { get; set; }
        /// <summary>
        /// Lists stay null until assigned. InvoiceCategoryList and InvoiceTypesList share the
        /// CCInvoiceType element type.
        /// </summary>
        public List<PaymentTypes> PaymentTypesList { get; set; }
        public List<CCTypes> SubTypesList { get; set; }
        public List<BankDetails> BankNamesList { get; set; }
        public List<CCInvoiceType> InvoiceCategoryList { get; set; }
        public List<ClientTaxes> InvoiceClienttaxeslist { get; set; }
        public List<ClientDeductions> InvoiceClientDeductionlist { get; set; }
        public List<CCInvoiceType> InvoiceTypesList { get; set; }
        public int MOID { get; set; }
        public string CCName { get; set; }
        public string ReturnPayDate { get; set; }
    }

    /// <summary>
    /// Has the same two properties as InvoiceCategory but is a distinct type, so values do not
    /// convert between the two without copying.
    /// </summary>
    public class ClientRec_InvoiceCategory
    {
        public string InsCategory { get; set; }
        public string InsCategoryName { get; set; }
    }

}
