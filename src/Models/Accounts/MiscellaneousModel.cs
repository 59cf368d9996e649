/*
 * Models a miscellaneous entry with an interest type, client and sub-client, and two parallel sets
 * of cost center, account head, subaccount head and amount: the Misc_ set and the MiscDed_ set.
 * Payment fields follow (name, bank, mode, number, date, remarks, final amount), with lists
 * supplying the choices for each. The strings under the HiddenFields comment hold a second copy of
 * codes, with names ending in Val or VAL. MiscDetails flattens one saved entry and adds approval,
 * role and status fields, and Misc_IntrestTypes is a type-description pair.
 */
using System;

using System.Collections.Generic;


using System.Web;

using System.ComponentModel.DataAnnotations;



namespace LanroMex.Models.Accounts

{
    public class Miscellaneous

    {

        public string CreatedBy { get; set; }

        /// <summary>
        /// Date is text, while Misc_Date further down is a DateTime with the same "Date" label.
        /// </summary>
        [Display(Name = "Date")]

        public string Date { get; set; }

        [Display(Name = "Intrest Type")]

        public string Intrest_type { get; set; }

        [Display(Name = "Client")]

        public string clientid { get; set; }

        [Display(Name = "Sub-client")]

        public string Subclient { get; set; }



        /// <summary>
        /// Both the Misc_ group and the MiscDed_ group below use the labels Cost Center, Account
        /// Head, SubAccount Head and Amount, so the labels alone do not tell the two groups apart.
        /// </summary>
        [Display(Name = "Cost Center")]

        public string Misc_CC_Code { get; set; }

        [Display(Name = "Account Head")]

        public string Misc_DCA_Code { get; set; }

        [Display(Name = "SubAccount Head")]

        public string Misc_Sub_DCA_Code { get; set; }

        [Display(Name = "Amount")]

        public decimal MiscAmount { get; set; }



        /// <summary>
        /// Mirrors the Misc_ group field for field; MiscDetails has matching MiscDed* fields and
        /// uses MiscInt* fields in place of the Misc_ group.
        /// </summary>
        [Display(Name = "Cost Center")]

        public string MiscDed_CC_Code { get; set; }

        [Display(Name = "Account Head")]

        public string MiscDed_DCA_Code { get; set; }

        [Display(Name = "SubAccount Head")]

        public string MiscDed_Sub_DCA_Code { get; set; }

        [Display(Name = "Amount")]

        public decimal MiscDedAmount { get; set; }



        [Display(Name = "Name")]

        public string Misc_Name { get; set; }

        [Display(Name = "Bank Name")]

        public string MiscBank { get; set; }

        [Display(Name = "Mode of Pay")]

        public string Mode_of_Pay { get; set; }

        [Display(Name = "No")]

        public string Misc_No { get; set; }
        [Display(Name = "Date")]

        public DateTime Misc_Date { get; set; }
        [Display(Name = "Remarks")]

        public string Remarks { get; set; }
        /// <summary>
        /// Misc_final_Amount is a decimal here, but the matching Amount in MiscDetails is a string.
        /// </summary>
        [Display(Name = "Misc Amount")]

        public decimal Misc_final_Amount { get; set; }



        public List<Misc_IntrestTypes> MiscIntrestTypesList { get; set; }



        public List<MiscDedCC> MiscDedCcCodesList { get; set; }

        public List<CashpaymentCostCenter> MiscCcCodesList { get; set; }

        public List<DCA> MiscDcaCodesList { get; set; }



        public List<MiscClient> Clientlist { get; set; }

        public List<MiscSubClient> Subclientlist { get; set; }



        public List<SubDCA> MiscSdcaCodesList { get; set; }

        public List<Pay_Mode> MiscPayModeList { get; set; }

        public List<BankDetails> MiscBanksList { get; set; }

        public List<BankchequeNos> MiscChequesList { get; set; }



        public string ApprovalStatus { get; set; }

        public int RoleID { get; set; }



        public string Refno { get; set; }

        public string Status { get; set; }

        //HiddenFields

        public string MiscDedCCCode { get; set; }

        public string MiscDedDCACode { get; set; }

        public string MiscDedSubDCACode { get; set; }

        /// <summary>
        /// Each Val property holds a second string beside its displayed code field; nothing in this
        /// class ties a Val value to its partner, so setting one leaves the other unchanged.
        /// </summary>
        public string Misc_CC_CodeVal { get; set; }

        public string Misc_DCA_CodeVal { get; set; }

        public string Misc_Sub_DCA_CodeVal { get; set; }

        public string MiscDed_CC_CodeVal { get; set; }

        public string MiscDed_DCA_CodeVal { get; set; }

        public string MiscDed_Sub_DCA_CodeVal { get; set; }

        public string ClientIdVAL { get; set; }

        public string SubClientIdVAL { get; set; }

        /// <summary>
        /// BankID is an int, while MiscBank holds the bank as a string; the class does not derive
        /// one from the other.
        /// </summary>
        public int BankID { get; set; }



        /// <summary>
        /// PaymentDate is text, while Misc_Date, labelled Date among the payment fields, is a
        /// DateTime; nothing here keeps them in step.
        /// </summary>
        public string PaymentDate { get; set; }







    }



    public class Misc_IntrestTypes

    {

        public string Type { get; set; }

        public string Type_Desc { get; set; }

    }



    /// <summary>
    /// All dates here are strings, including InvoiceDate and PaymentDate, and the class sets no
    /// format for them; the two amount groups stay decimal while Amount is text.
    /// </summary>
    public class MiscDetails

    {

        public string Refno { get; set; }

        public string InvoiceDate { get; set; }

        public string clientid { get; set; }

        public string Subclient { get; set; }



        public string MiscIntCCCode { get; set; }

        public string MiscIntDCACode { get; set; }

        public string MiscIntSubDCACode { get; set; }

        public decimal MiscIntAmount { get; set; }



        public string MiscDedCCCode { get; set; }

        public string MiscDedDCACode { get; set; }

        public string MiscDedSubDCACode { get; set; }

        public decimal MiscDedAmount { get; set; }



        public string Name { get; set; }

        public string Bank { get; set; }

        public string ModeofPay { get; set; }

        public string No { get; set; }

        public string PaymentDate { get; set; }

        public string Remarks { get; set; }

        public string Amount { get; set; }



        public string Approvalstatus { get; set; }

        public string ApprovalRemarks { get; set; }

        public int RoleID { get; set; }



        public string Createdby { get; set; }

        public string Status { get; set; }

        public int MOID { get; set; }

    }

}
