/*
 * Models a refund: payment category, refund type and an FDR number, one cost center, account head,
 * subaccount head and amount, a second such set under the RefInt names, then payee, bank, pay
 * mode, number, payment date, remarks and a final amount. Lists of small id-name or
 * mode-description types supply the choices for category, type, pay mode, banks and codes.
 * RefundDetails flattens a saved refund with approval, role and status fields. The Val and ValINT
 * strings under the HiddenFields comment sit beside the two code sets.
 */
using System;

using System.Collections.Generic;


using System.Web;

using System.ComponentModel.DataAnnotations;



namespace LanroMex.Models.Accounts

{
    public class Refund

    {

        [Display(Name = "Date")]

        public string Date { get; set; }

        [Display(Name = "Category Of Payment")]

        public string paymentcategory { get; set; }

        [Display(Name = "Refund Type")]

        public string RefundType { get; set; }

        [Display(Name = "FDR No")]

        public string Fdrno { get; set; }



        [Display(Name = "CC Code")]

        public string Refund_CC_Code { get; set; }

        [Display(Name = "DCA Code")]

        public string Refund_DCA_Code { get; set; }

        [Display(Name = "SDCA Code")]

        public string Refund_Sub_DCA_Code { get; set; }

        /// <summary>
        /// Amount and Refund_final_Amount are both decimals labelled Amount, while CCAmount further
        /// down holds an amount as text.
        /// </summary>
        [Display(Name = "Amount")]

        public decimal Amount { get; set; }



        [Display(Name = "Name")]

        public string Refund_Name { get; set; }

        [Display(Name = "Bank")]

        public string Bank { get; set; }

        [Display(Name = "Mode of Pay")]

        public string Mode_of_Pay { get; set; }

        [Display(Name = "No")]

        public string Refund_No { get; set; }

        /// <summary>
        /// Refpayment_Date is a DateTime, so when it is unset it holds DateTime.MinValue rather
        /// than null; Date above is text.
        /// </summary>
        [Display(Name = "Date")]

        public DateTime Refpayment_Date { get; set; }

        [Display(Name = "Remarks")]

        public string Remarks { get; set; }

        [Display(Name = "Amount")]

        public decimal Refund_final_Amount { get; set; }



        /// <summary>
        /// RefundPaymentCategory and RefundTransactionType hold Refund_PaymentCategory and
        /// RefundpaymentType items, which declare the same two properties but are distinct types,
        /// so a list of one cannot be assigned to the other.
        /// </summary>
        public List<Refund_PaymentCategory> RefundPaymentCategory { get; set; }

        public List<Refund_Type> RefundTypes { get; set; }



        public List<CashpaymentCostCenter> RefundCcCodesList { get; set; }

        public List<DCA> RefundDcaCodesList { get; set; }

        public List<SubDCA> RefundSdcaCodesList { get; set; }

        public List<Refund_PayMode> RefundPayModeList { get; set; }

        public List<BankDetails> RefundBanksList { get; set; }



        /// <summary>
        /// The RefInt fields carry a second cost center, account head, subaccount head and amount
        /// with no Display labels; RefundDetails has fields with the same names.
        /// </summary>
        public string RefIntCC { get; set; }

        public string RefIntDCA { get; set; }

        public string RefIntSDCA { get; set; }

        public decimal RefIntAmount { get; set; }



        /// <summary>
        /// RefCreatedby and Createdby are separate strings, and nothing here copies one into the
        /// other.
        /// </summary>
        public string RefCreatedby { get; set; }



        public string ApprovalStatus { get; set; }

        public int Id { get; set; }

        public string CCAmount { get; set; }

        public int RoleID { get; set; }

        public string Createdby { get; set; }

        public string Refno { get; set; }



        public string PaidAgainstCCCode { get; set; }





        public string Status { get; set; }

        //HiddenFields

        public string Refund_CC_CodeVal { get; set; }

        public string Refund_DCA_CodeVal { get; set; }

        public string Refund_Sub_DCA_CodeVal { get; set; }

        /// <summary>
        /// The INT-suffixed Val strings sit beside the RefInt code set, as the plain Val strings
        /// sit beside the Refund_ codes.
        /// </summary>
        public string Refund_CC_CodeValINT { get; set; }

        public string Refund_DCA_CodeValINT { get; set; }

        public string Refund_Sub_DCA_CodeValINT { get; set; }

        public int BankID { get; set; }



        public List<RefundpaymentType> RefundTransactionType { get; set; }



    }



    public class Refund_Type

    {

        public string Type_Id { get; set; }

        public string Type_Name { get; set; }

    }

    public class Refund_PaymentCategory

    {

        public string PaymentCatId { get; set; }

        public string PaymentCatName { get; set; }

    }

    public class Refund_PayMode

    {

        public string Mode { get; set; }

        public string Mode_Desc { get; set; }

    }

    /// <summary>
    /// Keeps amounts as decimals but dates as strings, unlike Refund, where Refpayment_Date is a
    /// DateTime; MOID and ApprovalRemarks have no counterpart in Refund.
    /// </summary>
    public class RefundDetails

    {

        public string Refno { get; set; }

        public string Date { get; set; }

        public string paymentcategory { get; set; }

        public string RefundType { get; set; }

        public string Refund_CC_Code { get; set; }

        public string Refund_DCA_Code { get; set; }

        public string Refund_Sub_DCA_Code { get; set; }

        public decimal RefAmount { get; set; }



        public string RefIntCC { get; set; }

        public string RefIntDCA { get; set; }

        public string RefIntSDCA { get; set; }

        public decimal RefIntAmount { get; set; }



        public string Name { get; set; }

        public string Bank { get; set; }

        public string ModeofPay { get; set; }

        public string No { get; set; }

        public string PaymentDate { get; set; }

        public string Remarks { get; set; }

        public decimal Amount { get; set; }



        public string Approvalstatus { get; set; }

        public string ApprovalRemarks { get; set; }

        public int RoleID { get; set; }



        public string Createdby { get; set; }

        public string Status { get; set; }

        public int MOID { get; set; }

    }

    public class RefundpaymentType
    {

        public string PaymentCatId { get; set; }

        public string PaymentCatName { get; set; }

    }

}
