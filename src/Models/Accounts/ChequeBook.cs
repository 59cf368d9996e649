/*
 * Holds one cheque book record: the bank, an opening date, the first and last cheque numbers and
 * remarks, along with creator, approval, role and bank-list fields. Only properties and their
 * Display labels are declared, so nothing here checks that the last cheque number comes after the
 * first.
 */
using System;

using System.Collections.Generic;


using System.Web;

using System.ComponentModel.DataAnnotations;



namespace LanroMex.Models.Accounts

{
    public class ChequeBook

    {

        [Display(Name = "Bank Name")]

        public string BankName { get; set; }

        [Display(Name = "Date")]

        public DateTime ChequeOpeningDate { get; set; }

        /// <summary>
        /// Cheque numbers are strings, so leading zeros are kept, but comparing two of them as
        /// strings puts "100" before "99".
        /// </summary>
        [Display(Name = "First Cheque No")]

        public string FirstChequeno { get; set; }

        [Display(Name = "Last Cheque No")]

        public string LastChequeno { get; set; }

        [Display(Name = "Remarks")]

        public string Remarks { get; set; }



        public List<BankDetails> RefundBanksList { get; set; }



        public string CreatedBy { get; set; }

        public int chequeid { get; set; }

        public string Approvalstatus { get; set; }

        public string Date { get; set; }

        public string CreationDate { get; set; }

        public string BankId { get; set; }

        public string Apprstatus { get; set; }

        public string ApprovalRemarks { get; set; }

        public int RoleID { get; set; }
        /// <summary>
        /// A text form of the opening date that sits beside the DateTime ChequeOpeningDate; nothing
        /// in the class keeps the two in step.
        /// </summary>
        public string ChqOpeningDate { get; set; }

        public int MOID { get; set; }

    }

}
