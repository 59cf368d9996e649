/*
 * Holds one ledger's creation data: group, subgroup and account head references, value type, name,
 * a decimal opening balance with its DateTime as-on date, and status, action and approval fields.
 * It also carries lists of groups, subgroups, account heads, existing ledgers and ledger types.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class LedgerCreation
    {
        public int LedgerId { get; set; }
        public string GroupId { get; set; }
        public string SubGroupId { get; set; }
        public string AccountHead { get; set; }
        public string AccountHeadRef { get; set; }
        public string LedgerValueType { get; set; }
        public string LedgerName { get; set; }
        public decimal OpeningBalance { get; set; }
        public DateTime BalanceAsOnDate { get; set; }
        public string Createdby { get; set; }
        public string Status { get; set; }
        public string Action { get; set; }
        public string ApprovalNote { get; set; }
        public int RoleId { get; set; }
        public List<Group> ledgerGroupList { get; set; }
        public List<SubGroup> ledgerSGroupList { get; set; }
        public List<LedgerAccHead> ledgerAccHeadList { get; set; }
        public List<LedgerDetails> LedgerList { get; set; }
        public string LedgerTypeName { get; set; }
        /// <summary>
        /// LedgerTypeId is an int here but a string in LedgerTypes, so matching a chosen type needs
        /// a conversion.
        /// </summary>
        public int LedgerTypeId { get; set; }
        public List<LedgerTypes> ledgerTypeList { get; set; }
    }
}
