/*
 * Describes a general payable entry: an invoice number, one cost center, account head, subaccount
 * head and amount, then the payee, bank, pay mode, payment date, number, remarks and a final
 * amount. Three lists hold value-description pairs for invoice numbers, banks and pay modes.
 * GP_LoanNo has the same pair shape, and InvDetails is a separate row type that repeats the cost
 * center, heads, amount, remarks and name under Inv_ names.
 */
using System;

using System.Collections.Generic;


using System.Web;

using System.ComponentModel.DataAnnotations;



namespace LanroMex.Models.Accounts

{
    public class GeneralPayable

    {        

        [Display(Name = "Invoice No")]

        public string GP_Invoice_No { get; set; }


        [Display(Name = "Cost Center")]

        public string GP_CC_Code { get; set; }

        [Display(Name = "Account Head")]

        public string GP_DCA_Code { get; set; }

        [Display(Name = "SubAccount Head")]

        public string GP_SDCA_Code { get; set; }

        /// <summary>
        /// GP_Amount is a decimal while GP_final_Amount is a string, so the final amount is not
        /// held as a number and any sum with GP_Amount needs a parse.
        /// </summary>
        [Display(Name = "Cost Center Amount")]

        public decimal GP_Amount { get; set; }



        [Display(Name = "Name")]

        public string GP_Name { get; set; }

        [Display(Name = "Bank Name")]

        public string GP_Bank { get; set; }

        /// <summary>
        /// GP_Date and GP_Payment_Date share the label "Date", so a generated label alone does not
        /// tell them apart.
        /// </summary>
        [Display(Name = "Date")]

        public DateTime GP_Date { get; set; }

        [Display(Name = "Mode of Pay")]

        public string GP_Mode_of_Pay { get; set; }

        [Display(Name = "Date")]

        public DateTime GP_Payment_Date { get; set; }

        [Display(Name = "No")]

        public string GP_Payment_No { get; set; }

        [Display(Name = "Remarks")]

        public string GP_Remarks { get; set; }

        [Display(Name = "Amount")]

        public string GP_final_Amount { get; set; }



        public List<GP_InvNos> GPInvNumberList { get; set; }

        public List<GP_Banks> GPBanksList { get; set; }      

        public List<GP_PayMode> GPPayModeList { get; set; }      

    }



    public class GP_InvNos

    {

        public string No { get; set; }

        public string No_Desc { get; set; }

    }



    public class GP_Banks

    {

        public string Bank { get; set; }

        public string Bank_Desc { get; set; }

    }



    public class GP_PayMode
    {

        public string Mode { get; set; }

        public string Mode_Desc { get; set; }

    }

    public class GP_LoanNo
    {

        public string LoanNo { get; set; }
        public string LoanNo_Desc { get; set; }

    }



    public class InvDetails

    {

        public string Inv_CC_Code { get; set; }


        public string Inv_DCA_Code { get; set; }

        public string Inv_SDCA_Code { get; set; }

        public decimal Inv_Amount { get; set; }

        public string Inv_Remarks { get; set; }

        public string Inv_Name { get; set; }

    }

}
