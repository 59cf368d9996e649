/*
 * Models a transfer of money between two banks. BankTransfer carries the entered fields, the
 * selected bank ids and the lists that fill the from-bank, to-bank, pay-mode and cheque pickers.
 * BankTransferDetails carries one saved transfer with its approval fields for listing.
 * FromBankDetails, ToBankDetails and TranPay_Mode are small two-field pairs, and none of the
 * classes compute anything.
 */
using LanroMex.Models.Accounts;
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Accounts
{
    /// <summary>
    /// Amount and Date are strings, so nothing here parses or range-checks them. From and To hold
    /// text, while FromId and ToId hold integer keys that read 0 when unset.
    /// </summary>
    public class BankTransfer
    {
        [Display(Name = "Name")]
        public String Name { get; set; }

        [Display(Name = "From Bank")]
        public String From { get; set; }

        [Display(Name = "To Bank")]
        public String To { get; set; }

        [Display(Name = "Mode of Pay")]
        public String Mode_of_Pay { get; set; }

        [Display(Name = "Date")]
        public String Date { get; set; }

        [Display(Name = "No")]
        public String No { get; set; }

        [Display(Name = "Remarks")]
        public String Remarks { get; set; }

        [Display(Name = "Amount")]
        public String Amount { get; set; }

        public String Chequeid { get; set; }

        /// <summary>
        /// These picker lists stay null until assigned.
        /// </summary>
        public List<BankDetails> TranBankFromList { get; set; }

        public List<BankDetails> TranBankToList { get; set; }

        public List<TranPay_Mode> TranPayModeList { get; set; }

        public List<BankchequeNos> WdChequesList { get; set; }

        public string ApprovalStatus { get; set; }

        public int FromId { get; set; }

        public int ToId { get; set; }

        public String Refno { get; set; }

        public int RoleID { get; set; }

        public string Createdby { get; set; }
    }
     
    public class FromBankDetails
    {
        public string Bank_Id { get; set; }

        public string Bank_Name { get; set; }
    }
    public class ToBankDetails
    {
        public string Bank_Id { get; set; }

        public string Bank_Name { get; set; }
    }
    public class TranPay_Mode
    {
        public string Mode { get; set; }

        public string Mode_Desc { get; set; }
    }
    /// <summary>
    /// Unlike BankTransfer, this type carries ApprovalRemarks and MOID, and it keeps every amount
    /// and date as text.
    /// </summary>
    public class BankTransferDetails
    {
        public String Refno { get; set; }
        public String Name { get; set; }
        public String FromBank { get; set; }
        public String ModeofPay { get; set; }
        public String No { get; set; }
        public String ToBank { get; set; }
        public String Date { get; set; }
        public String Remarks { get; set; }
        public String Amount { get; set; }
        public String Approvalstatus { get; set; }
        public String ApprovalRemarks { get; set; }
        public Int32 RoleID { get; set; }
        public String Createdby { get; set; }
        public Int32 MOID { get; set; }
    }
}
