/*
 * Models a cash transfer from one cost center to another. CCCashTransfer holds the form fields,
 * the session cost center's balance and the two cost center lists a form binds to.
 * CCCashTransferDetails holds one voucher's saved details with its approval fields for listing.
 * Neither class computes or checks anything.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Accounts
{
    /// <summary>
    /// SessionCCBalance is a decimal while CCBalance, CCAmount and CCTransferAmount are strings, so
    /// comparing an entered amount with the balance needs parsing outside this class.
    /// </summary>
    public class CCCashTransfer
    {
        public decimal SessionCCBalance { get; set; }

        [Display(Name = "Other Cost Center")]
        public String CashTransferCCCode { get; set; }

        [Display(Name = "Self Cost Center")]
        public String OtherCash_CCCode { get; set; }

        [Display(Name = "Balance")]
        public String CCBalance { get; set; }

        /// <summary>
        /// CCTransferDate is a non-nullable DateTime, so an unbound value reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [Display(Name = "Date")]
        public DateTime CCTransferDate { get; set; }

        [Display(Name = "Remarks")]
        public String CCTransferRemarks { get; set; }

        [Display(Name = "Amount")]
        public String CCTransferAmount { get; set; }

        /// <summary>
        /// Both cost center lists are null until assigned.
        /// </summary>
        public List<CashtransferCostCenter> CashtransferCostCenter { get; set; }
        public List<AccountantCostCenter> AccountantCostCenter { get; set; }

        public String GPSessionCCCode { get; set; }

        public String ApprovalStatus { get; set; }

        public Int32 Id { get; set; }

        public String CCAmount { get; set; }

        public Int32 RoleID { get; set; }

        public string Createdby { get; set; }

        public string Voucherno { get; set; }

        public String PaidAgainstCCCode { get; set; }

        public String CCCodename { get; set; }

        public Int32 UID { get; set; }

        [Display(Name = "Self Cost Center")]
        public String SelfCCCodename { get; set; }

        [Display(Name = "Other Cost Center")]
        public String OtherCCCodename { get; set; }

    }

    public class CCCashTransferDetails
    {
        public String Voucherno { get; set; }

        public String SelfCCCode { get; set; }

        public String PaidAgainstCCCode { get; set; }

        /// <summary>
        /// InvoiceDate and PaymentDate are text here, unlike CCTransferDate above.
        /// </summary>
        public String InvoiceDate { get; set; }

        public String PaymentDate { get; set; }

        public String Remarks { get; set; }

        public String Amount { get; set; }

        public String Approvalstatus { get; set; }

        public String ApprovalRemarks { get; set; }

        public Int32 RoleID { get; set; }

        public String Createdby { get; set; }

        public String ApprovalStatus { get; set; }

        public Int32 MOID { get; set; }
        public String CCCodename { get; set; }

        public String SelfCCCodename { get; set; }

        public String OtherCCCodename { get; set; }
        public Int32 UID { get; set; }
    }
}
