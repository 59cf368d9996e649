/*
 * Holds one RetentionPayment entry plus the option lists used to choose its client, sub-client,
 * CC, PO, bank, pay mode, cheque and invoice rows, as settable properties with no logic.
 * InvoiceNos, InvoiceDates and PaidRetAmounts sit beside OldInvoicenos and OldRetamounts, and each
 * of them is a single string. Every List property starts null until assigned.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class RetentionPayment
    {
        public string ClientCode { get; set; }
        public string SubClientCode { get; set; }
        public string CCCode { get; set; }
        public string PO { get; set; }
        public string BankName { get; set; }
        public int PaymenttypeId { get; set; }
        /// <summary>
        /// This is a DateTime, so an unset value is DateTime.MinValue, whereas ReturnPayDate below
        /// is a string.
        /// </summary>
        public DateTime PaymentDate { get; set; }
        public decimal PaymentAmount { get; set; }
        public string Remarks { get; set; }
        public string Createdby { get; set; }
        public string InvoiceNos { get; set; }
        public string ModeOfPay { get; set; }
        /// <summary>
        /// BankID, Bank and BankName are three separate properties, and only BankID is numeric.
        /// </summary>
        public int BankID { get; set; }
        public string No { get; set; }
        public string InvoiceDates { get; set; }
        public string Bank { get; set; }
        /// <summary>
        /// The transaction is identified twice, by the int BankTransactionId and by the
        /// BankTransactionRefNo string, and each is set on its own.
        /// </summary>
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
}
