/*
 * Holds one central day book entry, a transfer with its type, date, amount, bank, cost centre and
 * approval data. It also carries the balances shown beside it and the lists used to choose bank,
 * cost centre and transaction mode.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CentralDayBook
    {
        public string TransferType { get; set; }
        /// <summary>
        /// TransferDate defaults to DateTime.MinValue when unset.
        /// </summary>
        public DateTime TransferDate { get; set; }
        public string Remarks { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// The balance members are strings, while Amount is a decimal, so comparing them needs
        /// parsing.
        /// </summary>
        public string Unassignedbalance { get; set; }
        public string TotalCostCenterBalance { get; set; }
        public string PendingCostCenterBalance { get; set; }
        public string CostCenter { get; set; }
        public string Bankname { get; set; }
        /// <summary>
        /// Each list property is null until assigned.
        /// </summary>
        public List<BankDetails> BanksList { get; set; }
        public List<CostCenter> CcCodesList { get; set; }
        public List<TransactionMode> TransactionMode { get; set; }
        /// <summary>
        /// RoleID is a string here, while MOID is an int.
        /// </summary>
        public string RoleID { get; set; }
        public int MOID { get; set; }
        public string Createdby { get; set; }
        public string Category { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public string Rowid { get; set; }
        public string VoucherDate { get; set; }
        public string Appstatus { get; set; }
        public string AppRemarks { get; set; }
        public string Allccbalance { get; set; }
        public string Pendingbalance { get; set; }
    }
}
