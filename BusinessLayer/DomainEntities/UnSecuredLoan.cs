/*
 * Holds one UnSecuredLoan entry: loan terms, payment details, a deduction, approval fields, and
 * lists of loan types, pay modes, DCA codes and banks. RateOfIntrest, LoanAmount, DeductionAmount
 * and paymentAmount are decimals that default to 0, while LoanfinalAmount is a string. LoanDate
 * and PaymentDate are DateTime values, and the strings ReturnLoanDate and ReturnPayDate sit beside
 * them.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class UnSecuredLoan
    {
        /// <summary>
        /// UnsecuredLoanNumbers uses the same property name, UnsecuredLoadId, so the two types
        /// share it.
        /// </summary>
        public int UnsecuredLoadId { get; set; }
        public string LoanType { get; set; }
        public string LoanNo { get; set; }
        public DateTime LoanDate { get; set; }
        public string Name { get; set; }
        public decimal RateOfIntrest { get; set; }
        public decimal LoanAmount { get; set; }
        /// <summary>
        /// BankID here and Bank below are separate properties, an int and a string, and each is set
        /// on its own.
        /// </summary>
        public int BankID { get; set; }
        public string ModeofPay { get; set; }
        public DateTime PaymentDate { get; set; }
        public string UnsLoanPaymentNo { get; set; }
        public string Remarks { get; set; }
        public string LoanfinalAmount { get; set; }
        public string DeductionDCA { get; set; }
        public string DeductionSDCA { get; set; }
        public decimal DeductionAmount { get; set; }
        public string Createdby { get; set; }
        public int BankTransactionId { get; set; }
        public string BankTransactionRefNo { get; set; }
        public string Action { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public int Roleid { get; set; }
        public string Bank { get; set; }
        public string Type { get; set; }
        public decimal paymentAmount { get; set; }
        public List<UnsecuredLoanTypes> UnsLoanTypeList { get; set; }
        public List<PayMode> UnsLoanPayModesList { get; set; }
        public List<DCA> UnsLoanDcaCodesList { get; set; }
        public List<BankDetails> BankNamesList { get; set; }
        public int MOID { get; set; }
        public int chequeid { get; set; }
        public string ReturnPayDate { get; set; }
        public string ReturnLoanDate { get; set; }
    }
}
