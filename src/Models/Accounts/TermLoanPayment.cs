/*
 * Holds a term loan payment: loan, installment, principal and interest, bank and mode of pay,
 * instrument details, totals, status and approval fields. Almost every amount and date is a
 * string, so any arithmetic or comparison needs parsing wherever the values are used. Many values
 * appear under two or more property names, such as LoanNos and LoanNo or Bank and BankName. Each
 * is a separate property, and nothing here copies one into another. PaymentModes1 and Termloannos
 * give id and value pairs for the lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using AutoMapper;

namespace LanroMex.Models.Accounts
{
    public class TermLoanPayment
    {
        [Display(Name = "Payment Type")]
        public string PaymentType { get; set; }
        [Display(Name = "Loan No")]
        public string LoanNos { get; set; }
        public List<PaymentModes1> paymenttypes { get; set; }
        public List<Termloannos> TermLoanlist { get; set; }
        public string Termloancodeandname { get; set; }
        /// <summary>
        /// Pricipleamt and Principleamt both show "Principle Amount", so two fields can look alike
        /// on screen while binding to different names.
        /// </summary>
        [Display(Name = "Principle Amount")]
        public string Pricipleamt { get; set; }
        public string Instalno { get; set; }
        [Display(Name = "Agency Code and Name")]
        public string Agencycodeandname { get; set; }
        [Display(Name = "Principle")]
        public string principle { get; set; }
        /// <summary>
        /// interst and IntrestAmt are separate interest fields, both strings.
        /// </summary>
        [Display(Name = "Interest")]
        public string interst { get; set; }
        /// <summary>
        /// The installment number exists as installmentno and Instalno (strings) and as instno (an
        /// int defaulting to 0).
        /// </summary>
        [Display(Name = "Installment No")]
        public string installmentno { get; set; }
        [Display(Name = "Remarks")]
        public string TLRemarks { get; set; }
        [Display(Name = "Bank Name")]
        public string Bank { get; set; }
        public List<BankDetails> TranBankFromList { get; set; }
        [Display(Name = "Mode of Pay")]
        public string Mode_of_Pay { get; set; }
        public List<TranPay_Mode> TranPayModeList { get; set; }
        [Display(Name = "No")]
        public string No { get; set; }
        /// <summary>
        /// Chequeid is a string here, while RetentionPayment uses an int chequeid.
        /// </summary>
        public string Chequeid { get; set; }
        public List<BankchequeNos> WdChequesList { get; set; }
        [Display(Name = "Date")]
        public string Date { get; set; }
        [Display(Name = "Remarks")]
        public string Remarks { get; set; }
        /// <summary>
        /// Amount, BalAmount and TotalAmount are strings, and none is computed from the others in
        /// this class.
        /// </summary>
        [Display(Name = "Amount")]
        public string Amount { get; set; }
        public string LoanNo { get; set; }
        public string BalAmount { get; set; }
        [Display(Name = "Principle Amount")]
        public string Principleamt { get; set; }
        [Display(Name = "Interest Amount")]
        public string IntrestAmt { get; set; }
        [Display(Name = "Installment No")]
        public int instno { get; set; }
        [Display(Name = "Loan Remarks")]
        public string TLPRemarks { get; set; }
        [Display(Name = "Bank Name")]
        public string BankName { get; set; }
        /// <summary>
        /// Bankdate is a DateTime that is DateTime.MinValue when unset, while BDate and
        /// paymentBankdate hold dates as strings.
        /// </summary>
        [Display(Name = "Bank Date")]
        public DateTime Bankdate { get; set; }
        [Display(Name = "Mode of Pay")]
        public string Modeofpay { get; set; }
        [Display(Name = "Instrument No")]
        public string Instrumentno { get; set; }
        public string Cheque { get; set; }
        [Display(Name = "Total Amount")]
        public string TotalAmount { get; set; }
        public int RoleId { get; set; }
        public string Createdby { get; set; }
        [Display(Name = "Bank Remarks")]
        public string BankRemarks { get; set; }
        public string PaymentTransactionNo { get; set; }
        public string paymentBankdate { get; set; }
        public string paymentstatus { get; set; }
        [Display(Name = "Bank Date")]
        public string BDate { get; set; }
        [Display(Name = "Agency Code and Name")]
        public string Acodeandname { get; set; }

        /// <summary>
        /// MOID is a string here, unlike the int MOID of the other account models.
        /// </summary>
        public string MOID { get; set; }
        public string TNO { get; set; }
        public string Apprstatus { get; set; }
        public string ApprovalRemarks { get; set; }
        /// <summary>
        /// Balance and sum of principle amounts are kept as strings; no total is derived here.
        /// </summary>
        public string BalPricipleamt { get; set; }
        public string sumPricipleamt { get; set; }
    }

    /// <summary>
    /// A payment type id and name, both strings.
    /// </summary>
    public class PaymentModes1
    {
        public string paymenttypeid { get; set; }
        public string paymenttypeName { get; set; }
    }

    /// <summary>
    /// A loan id and value, both strings.
    /// </summary>
    public class Termloannos
    {
        public string Loanid { get; set; }
        public string Loanvalue { get; set; }
    }
}
