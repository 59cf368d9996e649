/*
 * Carries one FD transaction and its payment: the transaction type, FDRNo, period and closing
 * dates, rate, amount, balance, credit/debit, bank, mode and payment details. It also holds
 * IntDate and IntAmount, deduction lines, the ParInt* and Principle* codes, bank transaction
 * references, approval fields, and option lists. Amounts and balances are stored, not computed.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class FDPayments
    {
        public string TransactionType { get; set; }
        public string FDRNo { get; set; }
        /// <summary>
        /// Every date here is a string: FDRClosingDate, FDRFromDate, FDRToDate, PaymentDate,
        /// FDRPaymentDate, IntDate and the Return* fields. No parsing or ordering check happens in
        /// this type.
        /// </summary>
        public string FDRClosingDate { get; set; }
        public string FDRFromDate { get; set; }
        public string FDRToDate { get; set; }
        /// <summary>
        /// FDRROI, FDRAmount, FDRBalanceAmount and OldFDRAmount are decimals defaulting to zero,
        /// while Amount, PaymentAmount and IntAmount are strings.
        /// </summary>
        public decimal FDRROI { get; set; }
        public decimal FDRAmount { get; set; }
        public decimal FDRBalanceAmount { get; set; }
        public string FDRCreditDebit { get; set; }
        public string BankName { get; set; }
        public string ModeofPay { get; set; }
        public string PaymentDate { get; set; }
        public string No { get; set; }
        public string Remarks { get; set; }
        public string Amount { get; set; }
        public string PaymentBankName { get; set; }
        public string PaymentModeofPay { get; set; }
        public string FDRPaymentDate { get; set; }
        public string PaymentNo { get; set; }
        public string PaymentRemarks { get; set; }
        public string PaymentAmount { get; set; }
        public string IntDate { get; set; }
        public string IntAmount { get; set; }
        public string Chequeid { get; set; }
        public string Bankid { get; set; }
        public string Createdby { get; set; }
        /// <summary>
        /// DedDcas, DedSDcas and DedAmounts are single strings, while FDDeductionList holds
        /// FDDeductionDetails rows, and nothing here keeps the strings and the list in step.
        /// </summary>
        public string DedDcas { get; set; }
        public string DedSDcas { get; set; }
        public string DedAmounts { get; set; }
        public string Capitalcc { get; set; }
        public string Status { get; set; }
        public string PaymenttypeName { get; set; }
        public string Fdtype { get; set; }
        public string ParIntcc { get; set; }
        public string ParIntdca { get; set; }
        public string ParIntsdca { get; set; }
        public string ParIntitcode { get; set; }
        public string Principledca { get; set; }
        public string Principlesdca { get; set; }
        public string Principleitcode { get; set; }
        public decimal OldFDRAmount { get; set; }
        /// <summary>
        /// TranRefno is a long, BankTransactionId an int and BankTransactionRefNo a string, each
        /// set independently.
        /// </summary>
        public long TranRefno { get; set; }
        public int BankTransactionId { get; set; }
        public string BankTransactionRefNo { get; set; }
        public string Action { get; set; }
        public string ApprovalNote { get; set; }
        public int Roleid { get; set; }
        public string Bank { get; set; }
        public List<BankchequeNos> FDChequesList { get; set; }
        public List<FdpaymentType> FDTransactionType { get; set; }
        public List<FDNumber> FDRNosList { get; set; }
        public List<BankDetails> FDbanklist { get; set; }
        public List<BankDetails> PaymentBankList { get; set; }
        public List<Pay_Mode> FDPaymentmodeList { get; set; }
        /// <summary>
        /// NewFDDetailsList and NewFDDetails hold NewFDDetials data as a list and as one object
        /// side by side, both null until assigned.
        /// </summary>
        public List<NewFDDetials> NewFDDetailsList { get; set; }
        public List<FDDeductionDetails> FDDeductionList { get; set; }
        public int MOID { get; set; }
        public string ReturnFromDate { get; set; }
        public string ReturnToDate { get; set; }
        public string ReturnPayDate { get; set; }
        public NewFDDetials NewFDDetails { get; set; }
    }
}
