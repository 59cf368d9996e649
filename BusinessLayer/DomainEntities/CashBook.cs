/*
 * Holds one cash book line: voucher, dates, cost centre and account codes, credit, debit, balance
 * and audit fields.
 */
using System;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CashBook
    {
        public Int32 Id { get; set; }
        public String VoucherId { get; set; }
        public DateTime VoucherDate { get; set; }
        public DateTime VoucherPaidDate { get; set; }
        public String Remarks { get; set; }
        public String PaidTo { get; set; }
        public String CCCode { get; set; }
        public String DCACode { get; set; }
        public String SubDca { get; set; }
        public String ITCode { get; set; }
        /// <summary>
        /// Credit, Debit and Balance are stored independently; nothing here recomputes Balance when
        /// the other two change.
        /// </summary>
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }
        public decimal Balance { get; set; }
        public String Paid_Against { get; set; }
        public String VoucherType { get; set; }
        public String Status { get; set; }
        public String CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public String ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
