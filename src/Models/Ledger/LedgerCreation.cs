/*
 * Holds the fields of one ledger together with lists of groups, sub groups, account heads, ledger
 * types and existing ledgers. Display attributes set the labels that MVC helpers show for the
 * fields. LedgerDetails is a flat row that carries the same kind of data as plain strings and
 * numbers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models.Ledger
{
    public class LedgerCreation
    {
        public int LedgerId { get; set; }

        /// <summary>
        /// GroupId and SubGroupId are string keys here, while SubGroup.Id is an int, so matching
        /// the two needs a conversion.
        /// </summary>
        [Display(Name = "Group Name")]
        public string GroupId { get; set; }

        [Display(Name = "Sub Group Name")]
        public string SubGroupId { get; set; }

        [Display(Name = "Account Head")]
        public string AccountHead { get; set; }
        public string AccountHeadRef { get; set; }

        [Display(Name = "Ledger Value Type")]
        public string LedgerValueType { get; set; }

        [Display(Name = "Ledger Name")]
        public string LedgerName { get; set; }

        /// <summary>
        /// OpeningBalance is a non-nullable decimal, so an instance where it is never set reads 0.
        /// </summary>
        [Display(Name = "Opening Balance")]
        public decimal OpeningBalance { get; set; }


        /// <summary>
        /// If BalanceAsOnDate is never assigned, it defaults to DateTime.MinValue.
        /// </summary>
        [Display(Name = "Balance As On Date")]
        public DateTime BalanceAsOnDate { get; set; }

        public string Createdby { get; set; }
        public string Status { get; set; }

        public string Action { get; set; }
        public string ApprovalNote { get; set; }
        public int RoleId { get; set; }

        /// <summary>
        /// These lists start null, so whoever fills the model must assign them before they are
        /// enumerated.
        /// </summary>
        public List<Group> ledgerGroupList { get; set; }
        public List<SubGroup> ledgerSGroupList { get; set; }
        public List<LedgerAccHead> ledgerAccHeadList { get; set; }
        public List<LedgerDetails> LedgerList { get; set; }


        /// <summary>
        /// The ledger type is kept twice, as the display name LedgerTypeName and as the int
        /// LedgerTypeId, and nothing here keeps the two in step.
        /// </summary>
        [Display(Name = "Ledger Type")]
        public string LedgerTypeName { get; set; }
        public int LedgerTypeId { get; set; }

        public List<LedgerTypes> ledgerTypeList { get; set; }
    }

    public class LedgerDetails
    {
        public int Id { get; set; }
        public string GroupName { get; set; }
        public string SubGroup { get; set; }
        public string AccHead { get; set; }
        public string AccHeadRef { get; set; }
        public string ValueType { get; set; }
        public string Name { get; set; }
        public decimal Balance { get; set; }
        /// <summary>
        /// Date is a string, unlike BalanceAsOnDate, so any date formatting must happen before it
        /// is assigned.
        /// </summary>
        public string Date { get; set; }
        public string GroupNature { get; set; }
        public string LStatus { get; set; }
        public int MOID { get; set; }
        public string LedgerTypeName { get; set; }
        public int LedgerTypeId { get; set; }
    }
}
