/*
 * Holds a retention payment: client, sub-client, cost center and PO, bank and mode-of-pay details,
 * the amount and approval fields. Invoice-level data appears both as single strings such as
 * InvoiceNos and PaidRetAmounts and as RetInvDetailsList rows of RetInvoiceDetails. The remaining
 * lists carry related records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models.Accounts
{
    public class RetentionPayment
    {
        [Display(Name = "Client Code")]
        public string ClientCode { get; set; }
        [Display(Name = "SubClient Code")]
        public string SubClientCode { get; set; }
        [Display(Name = "Cost Center Code")]
        public string CCCode { get; set; }
        [Display(Name = "PO Number")]
        public string PO { get; set; }
        [Display(Name = "Bank Name")]
        public string BankName { get; set; }
        public int PaymenttypeId { get; set; }

        /// <summary>
        /// Named PaymentDate but shown as "Transaction Date"; a DateTime that is DateTime.MinValue
        /// when unset.
        /// </summary>
        [Display(Name = "Transaction Date")]
        public DateTime PaymentDate { get; set; }
        [Display(Name = "Payment Amount")]
        public decimal PaymentAmount { get; set; }
        [Display(Name = "Remarks")]
        public string Remarks { get; set; }
        public string Createdby { get; set; }
        /// <summary>
        /// The plural invoice fields are single strings; current values and the Old... ones are
        /// held separately, and nothing here keeps them aligned.
        /// </summary>
        public string InvoiceNos { get; set; }

        [Display(Name = "Mode of Pay")]
        public string ModeOfPay { get; set; }
        /// <summary>
        /// Bank details appear as BankName, Bank and the int BankID; BankTransactionId and chequeid
        /// are ints that default to 0.
        /// </summary>
        public int BankID { get; set; }
        [Display(Name = "Number")]
        public string No { get; set; }
        public string InvoiceDates { get; set; }
        public string Bank { get; set; }
        public int BankTransactionId { get; set; }
        public string BankTransactionRefNo { get; set; }
        public string Action { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public int Roleid { get; set; }
        public string PaidRetAmounts { get; set; }
        public string OldInvoicenos { get; set; }
        public string OldRetamounts { get; set; }
        public List<Client> RetClientList { get; set; }
        public List<SubClient> RetsubClientList { get; set; }
        public List<CostCenter> RetCCList { get; set; }
        public List<ClientPO> RetPOList { get; set; }
        public List<BankDetails> BankNamesList { get; set; }
        public List<PayMode> PayModeList { get; set; }
        public List<BankchequeNos> ChequeList { get; set; }
        public List<RetInvoiceDetails> RetInvDetailsList { get; set; }
        public int MOID { get; set; }
        public int chequeid { get; set; }
        public string ReturnPayDate { get; set; }
    }
    /// <summary>
    /// One invoice row: number, PO and date as strings, with RetBalance as a decimal.
    /// </summary>
    public class RetInvoiceDetails
    {
       public string ClientInvoiceNo { get; set; }
        public string PONumber { get; set; }
        public string InvoiceDate { get; set; }
        public decimal RetBalance { get; set; }
    }
}
