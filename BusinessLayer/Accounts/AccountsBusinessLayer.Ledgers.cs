/*
 * Ledgers are created, edited, listed and approved under operation 132. The ledger type picks
 * which branch of the LedgerAccHeadColumns union returns account heads. GetLedgerAccHeads then
 * drops the heads already taken in the chosen group and sub group. SaveLedger and EditLedger map
 * the entity through LedgerValues into one parameter object and hand the record to Submit or
 * Resubmitted on the same transaction. The listings share LedgerColumns, and a role's queue is
 * found by joining pendingapprovals.
 */
using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Ledgers (operation 132): a ledger type (DCA, sub-DCA or general) gives the account heads it may be kept for; the
    /// ledger sits in a master group and, optionally, one of its sub or child groups, with an opening balance.
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>
        /// Passed to Submit, Resubmitted and Decide; the SQL in LedgerColumns and
        /// GetVerificationLedgerDetails repeats 132 as a literal.
        /// </summary>
        private const int LedgersMoid = 132;

        public List<LedgerTypes> GetLedgerTypes()
        {
            return Db.Query<LedgerTypes>("select ledgertypeid::text as ledgertypeid, ledgertypename from ledgertypes order by ledgertypeid");
        }

        public List<LedgerAccHead> GetLedgerAccHeadsbyLedgerType(string ledgertype)
        {
            // ledgertype is compared as text with '1' and '2' inside the SQL, so any other value
            // returns an empty list; "order by 1" sorts by the head code.
            return Db.Query<LedgerAccHead>(LedgerAccHeadColumns + " order by 1", new { ledgertype });
        }

        /// <summary>The account heads of the type that have no ledger yet in the group and sub group.</summary>
        public List<LedgerAccHead> GetLedgerAccHeads(string groupid, int subgroupid, string ledgertype)
        {
            // A head is held back when a ledger that is not 'Rejected' uses it in the same group
            // and sub group. coalesce lets sub group 0 match a ledger stored with no sub group,
            // and a head whose only ledger was rejected is offered again.
            return Db.Query<LedgerAccHead>(
                "select * from (" + LedgerAccHeadColumns + @") h where not exists (select 1 from ledgers l where l.accounthead = h.accheadval
                         and l.groupid::text = @groupid and coalesce(l.subgroupid, 0) = @subgroupid and l.status <> 'Rejected') order by 1",
                new { ledgertype, groupid, subgroupid });
        }

        public List<MasterGroup> GetGroupsForLedger(string ledgertype, string accHead, string accHeadRef)
        {
            return GetGroups();
        }

        public List<SubGroup> GetSubGroupsForLedger(string ledgertype, string accHead, string accHeadRef, string groupid)
        {
            return GetAllSubGroupsbyGroupid(groupid);
        }

        public string SaveLedger(LedgerCreation ledger)
        {
            return Db.InTransaction(tx =>
            {
                // A head of "0" is stored as null through nullif, and the row starts with status
                // '0'. The generated ledgerid, as text, is the record id given to Submit.
                int id = (int)Db.Scalar(
                    @"insert into ledgers (ledgertypeid, accounthead, accountheadref, groupid, subgroupid, ledgervaluetype, ledgername,
                                           openingbalance, balanceasondate, status, createdby)
                      values (@LedgerTypeId, nullif(@AccountHead, '0'), @AccountHeadRef, @groupId, @subGroupId,
                              @LedgerValueType, @LedgerName, @OpeningBalance, @date, '0', @Createdby) returning ledgerid",
                    LedgerValues(ledger), tx);
                return Submit(LedgersMoid, "ledgers", "ledgerid", id.ToString(), ledger.Createdby, tx);
            });
        }

        /// <summary>An empty group, sub group or date keeps the stored one.</summary>
        public string EditLedger(LedgerCreation ledger)
        {
            return Db.InTransaction(tx =>
            {
                // A null group, value type or date keeps the stored value. The sub group uses
                // keepSubGroup instead, so that "0" can clear it: "" keeps the stored one, "0"
                // stores null and "7" stores 7. Name and opening balance are always overwritten.
                Db.Execute(
                    @"update ledgers set groupid = coalesce(@groupId, groupid), subgroupid = case when @keepSubGroup then subgroupid else @subGroupId end,
                             ledgervaluetype = coalesce(@LedgerValueType, ledgervaluetype), ledgername = @LedgerName, openingbalance = @OpeningBalance,
                             balanceasondate = coalesce(@date, balanceasondate), modifiedby = @Createdby, modifieddate = now()
                      where ledgerid = @LedgerId",
                    LedgerValues(ledger), tx);
                return Resubmitted(LedgersMoid, "ledgers", "ledgerid", ledger.LedgerId, ledger.Createdby, tx);
            });
        }

        public List<LedgerDetails> GetAllLedgerDetails()
        {
            return Db.Query<LedgerDetails>(LedgerColumns + " order by l.ledgerid");
        }

        public List<LedgerDetails> GetVerificationLedgerDetails(string roleId)
        {
            // Only ledgers with a pending row for this role appear; the cast runs in the database,
            // so a non-numeric roleId fails there.
            return Db.Query<LedgerDetails>(
                LedgerColumns + " join pendingapprovals p on p.moid = 132 and p.recordid = l.ledgerid::text where p.roleid = cast(@roleId as int) order by l.ledgerid",
                new { roleId });
        }

        public LedgerDetails GetVerificationLedgerbyId(int id)
        {
            // No approval filter is applied, so any ledger can be read by its id.
            return Db.Single<LedgerDetails>(LedgerColumns + " where l.ledgerid = @id", new { id });
        }

        public string ApproveLedger(LedgerCreation ledger)
        {
            return Decide(LedgersMoid, "ledgers", "ledgerid", ledger.LedgerId.ToString(), ledger.RoleId, ledger.Action, ledger.ApprovalNote, ledger.Createdby);
        }

        /// <summary>
        /// One object serves both the insert and the update, and each statement uses only the names
        /// it needs. A BalanceAsOnDate of MinValue becomes null, which the insert stores as is and
        /// the update replaces with the stored date; any time part is dropped.
        /// </summary>
        private static object LedgerValues(LedgerCreation l)
        {
            return new
            {
                l.LedgerTypeId, l.AccountHead, l.AccountHeadRef, groupId = LedgerGroupId(l.GroupId), subGroupId = LedgerGroupId(l.SubGroupId),
                keepSubGroup = string.IsNullOrEmpty(l.SubGroupId), l.LedgerValueType, l.LedgerName, l.OpeningBalance,
                date = l.BalanceAsOnDate == DateTime.MinValue ? (DateTime?)null : l.BalanceAsOnDate.Date, l.Createdby, l.LedgerId
            };
        }

        /// <summary>A chosen group's id; none for an empty choice or "0" (-Please Select-).</summary>
        private static int? LedgerGroupId(string id)
        {
            int value;
            // Example: "12" gives 12, while "0", "", null and "abc" all give null.
            return int.TryParse(id, out value) && value != 0 ? value : (int?)null;
        }

        // Account heads by ledger type (1 DCA, 2 sub-DCA; 3 general has none).
        private const string LedgerAccHeadColumns =
            @"select dcacode as accheadval, dcacode || ' ' || dcaname as accheadname from dcas where status = 'Active' and @ledgertype = '1'
              union all
              select subdcacode, subdcacode || ' ' || subdcaname from subdcas where status = 'Active' and @ledgertype = '2'";

        /// <summary>
        /// Ledgers missing a ledger type, a master group or its nature group drop out through the
        /// inner joins. A missing sub group only leaves subgroup null.
        /// </summary>
        private const string LedgerColumns =
            @"select l.ledgerid as id, g.groupname, s.name as subgroup, l.accounthead as acchead, l.accountheadref as accheadref,
                     l.ledgervaluetype as valuetype, l.ledgername as name, l.openingbalance as balance, to_char(l.balanceasondate, 'YYYY-MM-DD') as date,
                     n.naturegroupname as groupnature, l.status as lstatus, 132 as moid, t.ledgertypename, l.ledgertypeid
              from ledgers l join ledgertypes t on t.ledgertypeid = l.ledgertypeid join mastergroups g on g.id = l.groupid
                   join naturofgroups n on n.naturegroupid = g.naturegroupid left join subgroups s on s.id = l.subgroupid";
    }
}
