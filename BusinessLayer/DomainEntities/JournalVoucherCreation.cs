/*
 * Carries one journal voucher: creation date and remarks, a ledger list, and decimal credit and
 * debit sums. Ledgers, transaction types, amounts and ledger ids are each held as one string,
 * alongside role, status, approval and action fields.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class JournalVoucherCreation
    {
        public DateTime JVCreationDate { get; set; }
        public string JVRemarks { get; set; }
        public List<Ledgers> LedgerList { get; set; }
        /// <summary>
        /// SumCreditamount and SumDebitamount are stored values, not computed ones, and nothing
        /// here checks that they match.
        /// </summary>
        public decimal SumCreditamount { get; set; }
        public decimal SumDebitamount { get; set; }
        public string Ledgers { get; set; }
        public string Trantypes { get; set; }
        public string Ledgeramounts { get; set; }
        public string CreatedBy { get; set; }
        public string Amount { get; set; }
        public int Roleid { get; set; }
        public string TranNo { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public string Date { get; set; }
        public int MOID { get; set; }
        public string Action { get; set; }
        public string Ledgerids { get; set; }
    }
}
