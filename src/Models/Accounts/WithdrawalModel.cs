/*
 * Models a withdrawal from a bank: payee name, source, pay mode, date, number, remarks and amount,
 * with bank, pay mode and cheque lists and approval, role and creator fields. Pay_Mode is the
 * mode-description pair the miscellaneous model also lists. BankWithDrawnDetails is a flat row for
 * a saved withdrawal, with id, approval and role fields.
 */
using System;

using System.Collections.Generic;


using System.Web;

using System.ComponentModel.DataAnnotations;



namespace LanroMex.Models.Accounts

{
    public class Withdrawal

    {

        [Display(Name = "Name")]

        public string Name { get; set; }        

        [Display(Name = "Withdrawal From")]

        public string From { get; set; }       

        [Display(Name = "Mode of Pay")]

        public string Mode_of_Pay { get; set; }

        [Display(Name = "Date")]

        public DateTime Date { get; set; }

        [Display(Name = "No")]

        public string No { get; set; }

        [Display(Name = "Remarks")]

        public string Remarks { get; set; }

        /// <summary>
        /// Amount is a string here but a decimal in BankWithDrawnDetails, so moving a value between
        /// them needs a parse.
        /// </summary>
        [Display(Name = "Amount")]

        public string Amount { get; set; }        



        public List<BankDetails> WdBanksList { get; set; }

        public List<Pay_Mode> WdPayModeList { get; set; }

        public List<BankchequeNos> WdChequesList { get; set; }



        public string ApprovalStatus { get; set; }

        public int Id { get; set; }

        public string CCAmount { get; set; }

        public int RoleID { get; set; }

        public string Createdby { get; set; }
        public string BankName { get; set; }
        /// <summary>
        /// Chequeid is a string here, while ChequeBook.chequeid is an int.
        /// </summary>
        public string Chequeid { get; set; }


    }




    public class Pay_Mode

    {

        public string Mode { get; set; }

        public string Mode_Desc { get; set; }

    }



    public class BankWithDrawnDetails

    {

        public int Id { get; set; }        

        public string Name { get; set; }        

        public string BankName { get; set; }        

        public string Modeofpay { get; set; }        

        public string No { get; set; }       

        public string Date { get; set; }        

        public string Remarks { get; set; }        

        public decimal Amount { get; set; }        

        public string Approvalstatus { get; set; }        

        public string ApprovalRemarks { get; set; }

        /// <summary>
        /// Carries both a Role string and a RoleId int; nothing in the class keeps them consistent.
        /// </summary>
        public string Role { get; set; }
        public int RoleId { get; set; }



        public string Createdby { get; set; }
        public int MOID { get; set; }



    }

}
