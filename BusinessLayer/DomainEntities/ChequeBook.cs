/*
 * Holds one cheque-book record as settable properties: the bank, the opening date, the first and
 * last cheque numbers, approval fields and a list of banks. Nothing here is validated or computed.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ChequeBook
    {
        public string BankName { get; set; }
        /// <summary>
        /// ChequeOpeningDate is a non-nullable DateTime that reads as DateTime.MinValue when unset,
        /// while ChqOpeningDate keeps a date as text.
        /// </summary>
        public DateTime ChequeOpeningDate { get; set; }
        public string FirstChequeno { get; set; }
        public string LastChequeno { get; set; }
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
        public string ChqOpeningDate { get; set; }
        public int MOID { get; set; }
    }
}
