/*
 * Models an unsecured loan: its type, number, date, name, interest rate and amount, the bank and
 * payment details for moving the money, a deduction account head, subaccount head and amount, and
 * approval, role and bank transaction fields. Lists hold loan types, pay modes, account heads and
 * banks. LoanDetails is a small row holding an additional loan's date, name, rate and amount.
 */
using System;

using System.Collections.Generic;


using System.Web;

using System.ComponentModel.DataAnnotations;



namespace LanroMex.Models.Accounts

{
    public class UnSecuredLoan

    {

        public int UnsecuredLoadId { get; set; }

        [Display(Name = "Unsecured Loan Type")]

        public string LoanType { get; set; }

        [Display(Name = "Unsecured Loan No")]

        public string LoanNo { get; set; }

        [Display(Name = "Loan Date")]

        public DateTime LoanDate { get; set; }

        [Display(Name = "Name")]

        public string Name { get; set; }

        /// <summary>
        /// No range is set on the rate, so both 12.5 and 0.125 are accepted; how the value is read
        /// depends on the code that uses it.
        /// </summary>
        [Display(Name = "Rate Of Intrest")]

        public decimal RateOfIntrest { get; set; }

        [Display(Name = "Amount")]

        public decimal LoanAmount { get; set; }

        /// <summary>
        /// The "Bank Name" label sits on an int BankID, and the string Bank further down is a
        /// separate field.
        /// </summary>
        [Display(Name = "Bank Name")]

        public int BankID { get; set; }

        [Display(Name = "Mode of Pay")]

        public string ModeofPay { get; set; }

        /// <summary>
        /// PaymentDate and LoanDate are DateTime values, while ReturnPayDate and ReturnLoanDate at
        /// the end hold dates as text.
        /// </summary>
        [Display(Name = "Transaction Date")]

        public DateTime PaymentDate { get; set; }

        [Display(Name = "Number")]

        public string UnsLoanPaymentNo { get; set; }

        [Display(Name = "Remarks")]

        public string Remarks { get; set; }

        /// <summary>
        /// LoanfinalAmount is text, while LoanAmount, DeductionAmount and paymentAmount are
        /// decimals.
        /// </summary>
        [Display(Name = "Amount")]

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



    public class UnsecuredLoanTypes

    {

        public string Type { get; set; }

        public string TypeDesc { get; set; }

    }

    public class LoanDetails

    {

        public string Additional_Loan_Date { get; set; }

        public string Loan_Name { get; set; }

        public decimal Loan_RateOfIntrest { get; set; }

        public decimal Loan_Amount { get; set; }

    }

}
