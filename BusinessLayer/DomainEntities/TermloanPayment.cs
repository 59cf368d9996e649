/*
 * Holds one term loan payment entry with the lists for payment type, loan, bank, pay mode and
 * cheque choices. Nearly every amount, number and date is a string; only instno and RoleId are
 * ints and Bankdate is a DateTime, so any arithmetic on amounts needs parsing first. Several
 * properties differ only slightly in spelling and are still distinct, so each one must be set on
 * its own.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class TermloanPayment
    {
        public string PaymentType { get; set; }
        public string LoanNos { get; set; }
        public List<PaymentModes1> paymenttypes { get; set; }
        public List<Termloannos> TermLoanlist { get; set; }
        public string Termloancodeandname { get; set; }
        /// <summary>
        /// Pricipleamt, principle and Principleamt are three distinct properties, and setting one
        /// leaves the others unchanged.
        /// </summary>
        public string Pricipleamt { get; set; }
        public string Instalno { get; set; }
        public string Agencycodeandname { get; set; }
        public string principle { get; set; }
        public string interst { get; set; }
        public string installmentno { get; set; }
        /// <summary>
        /// TLRemarks, Remarks, TLPRemarks and BankRemarks are four separate remark strings.
        /// </summary>
        public string TLRemarks { get; set; }
        public string Bank { get; set; }
        public List<BankDetails> TranBankFromList { get; set; }
        public string Mode_of_Pay { get; set; }
        public List<TranPay_Mode> TranPayModeList { get; set; }
        public string No { get; set; }
        public string Chequeid { get; set; }
        public List<BankchequeNos> WdChequesList { get; set; }
        public string Date { get; set; }
        public string Remarks { get; set; }
        public string Amount { get; set; }
        public string LoanNo { get; set; }
        public string BalAmount { get; set; }
        public string Principleamt { get; set; }
        public string IntrestAmt { get; set; }
        /// <summary>
        /// This is an int, while Instalno and installmentno above are strings, and each of them is
        /// set independently.
        /// </summary>
        public int instno { get; set; }
        public string TLPRemarks { get; set; }
        public string BankName { get; set; }
        public DateTime Bankdate { get; set; }
        public string Modeofpay { get; set; }
        public string Instrumentno { get; set; }
        public string Cheque { get; set; }
        public string TotalAmount { get; set; }
        public int RoleId { get; set; }
        public string Createdby { get; set; }
        public string BankRemarks { get; set; }
        public string PaymentTransactionNo { get; set; }
        public string paymentBankdate { get; set; }
        public string paymentstatus { get; set; }
        public string BDate { get; set; }
        public string Acodeandname { get; set; }
        /// <summary>
        /// MOID is a string here, unlike the int MOID on Termloancreation and UnSecuredLoan.
        /// </summary>
        public string MOID { get; set; }
        public string TNO { get; set; }
        public string Apprstatus { get; set; }
        public string ApprovalRemarks { get; set; }
        public string BalPricipleamt { get; set; }
        public string sumPricipleamt { get; set; }
    }
}
