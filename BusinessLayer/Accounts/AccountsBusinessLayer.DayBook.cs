/*
 * Records cash moved from the central day book to a cost centre or a bank, sends each entry
 * through approval operation 1316, and reads entries back for balances, day limits and
 * verification screens. Savecdbdetails inserts a row with status '0', starts its approval in the
 * same transaction and then stores whatever status Approvals.Start returns. Verifycdb hands a
 * role's decision to Decide, and UpdateCentralDaybookData reopens an entry only while its status
 * is 'Returned'. The three read methods build on the shared DayBookRows select, so every screen
 * gets the same columns.
 */
using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>The central day book: cash handed to a cost centre (TransferType "2") or a bank ("1"), approval 1316 keyed by rowid.</summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>
        /// Approval calls use this constant, but the SQL in DayBookRows and in the
        /// pending-approvals join writes 1316 literally, so changing it here alone would not move
        /// those queries.
        /// </summary>
        private const int CentralDayBookOperation = 1316;

        /// <summary>The cash the cost centres hold in all, and what the day book has handed them that still waits for approval.</summary>
        public List<centraldaybookamounts> GetCashAmounts()
        {
            // Each sum is coalesced to 0 and cast to text, so an empty table gives "0" rather than
            // null. Pending covers only cost-centre entries (mode '2') whose status is still '0'.
            return Db.Query<centraldaybookamounts>(
                @"select (select coalesce(sum(balance), 0) from cccash)::text as allccbalance,
                         (select coalesce(sum(amount), 0) from centraldaybook where mode = '2' and status = '0')::text as pendingbalance");
        }

        /// <summary>A cost centre's day limit (DayLimit) and what the day book has handed it today (value).</summary>
        public List<CostCenterDayLimitConfig> GetCClimitAmount(string code)
        {
            // The limit comes from ccdaylimits when that table has a row for the code, else from
            // the cost centre itself. Today's value counts pending entries as well as approved
            // ones and leaves out only Returned and Rejected ones. For example, with 20000
            // approved, 10000 pending and 5000 rejected today, value is "30000". An unknown code
            // gives an empty list.
            return Db.Query<CostCenterDayLimitConfig>(
                @"select c.cc_code as code, c.cc_code as costcenter, c.cc_name as name, coalesce(l.daylimit, c.daylimit)::text as daylimit,
                         (select coalesce(sum(d.amount), 0) from centraldaybook d where d.cccode = c.cc_code and d.mode = '2' and d.transactiondate = current_date
                            and d.status not in ('Returned', 'Rejected'))::text as value
                  from costcenters c left join ccdaylimits l on l.cc_code = c.cc_code where c.cc_code = @code", new { code });
        }

        public string Savecdbdetails(CentralDayBook c)
        {
            // The insert, the approval start and the status update commit together, so an entry
            // never exists without its approval record.
            return Db.InTransaction(tx =>
            {
                // cccode is filled only for TransferType "2" and bankid only for "1". In that case
                // Bankname carries the bank id as text, and int.Parse throws on anything
                // non-numeric, which fails the whole save. When DateOrNull gives null, today's
                // date is used.
                int rowid = (int)Db.Scalar(
                    @"insert into centraldaybook (mode, cccode, bankid, amount, remarks, transactiondate, status, createdby)
                      values (@TransferType, @cc, @bank, @Amount, @Remarks, @date, '0', @Createdby) returning rowid",
                    new
                    {
                        c.TransferType, cc = c.TransferType == "2" ? c.CostCenter : null, bank = c.TransferType == "1" ? int.Parse(c.Bankname) : (int?)null,
                        c.Amount, c.Remarks, date = DateOrNull(c.TransferDate, null) ?? DateTime.Today, c.Createdby
                    }, tx);
                // The rowid is passed as text because approvals are matched by text
                // (pendingapprovals.recordid = d.rowid::text).
                string status = Approvals.Start(CentralDayBookOperation, rowid.ToString(), c.Createdby, tx);
                Db.Execute("update centraldaybook set status = @status where rowid = @rowid", new { status, rowid }, tx);
                return "Submitted " + rowid;
            });
        }

        /// <summary>
        /// Category is 'Bank' for mode '1' and 'CostCenter' for any other mode. The bankname column
        /// carries the bank id as text, or '' when there is none. Name takes the cost centre's
        /// name, else the bank's.
        /// </summary>
        private const string DayBookRows =
            @"select d.rowid::text as rowid, d.mode as transfertype, case when d.mode = '1' then 'Bank' else 'CostCenter' end as category, d.cccode as costcenter,
                     coalesce(d.bankid::text, '') as bankname, coalesce(c.cc_name, b.bankname) as name, d.amount, d.remarks, d.transactiondate as transferdate,
                     to_char(d.transactiondate, 'YYYY-MM-DD') as voucherdate, d.status, 1316 as moid, d.createdby
              from centraldaybook d left join costcenters c on c.cc_code = d.cccode left join bankdetails b on b.bankid = d.bankid";

        /// <summary>
        /// The left join with this filter returns entries pending for this role plus every Returned
        /// entry, whatever role it waits on. roleid must convert to an int.
        /// </summary>
        public List<CentralDayBook> GetVerificationcdbDetails(string roleid)
        {
            return Db.Query<CentralDayBook>(DayBookRows +
                " left join pendingapprovals p on p.moid = 1316 and p.recordid = d.rowid::text and p.roleid = @roleid where p.recordid is not null or d.status = 'Returned' order by d.rowid", new { roleid = Convert.ToInt32(roleid) });
        }

        public List<CentralDayBook> GetVerificationcdbbyId(string rowid)
        {
            return Db.Query<CentralDayBook>(DayBookRows + " where d.rowid::text = @rowid", new { rowid });
        }

        public CentralDayBook GetReturnVerificationcdbId(string rowid)
        {
            return Db.Single<CentralDayBook>(DayBookRows + " where d.rowid::text = @rowid", new { rowid });
        }

        /// <summary>The role's decision (Appstatus, remarks in Remarks); an approved entry to a cost centre adds to its cash.</summary>
        public string Verifycdb(CentralDayBook c)
        {
            return Decide(CentralDayBookOperation, "centraldaybook", "rowid", c.Rowid, Convert.ToInt32(c.RoleID), c.Appstatus, c.Remarks, c.Createdby);
        }

        /// <summary>Corrects a returned entry and sends it for approval again.</summary>
        public string UpdateCentralDaybookData(CentralDayBook c)
        {
            return Db.InTransaction(tx =>
            {
                if (Db.Scalar("select 1 from centraldaybook where rowid::text = @Rowid and status = 'Returned'", new { c.Rowid }, tx) == null)
                {
                    return "Not returned";
                }
                // Approvals.Start runs while the parameters are built, before the update, and in
                // the same transaction. Only the amount and the remarks can change; the mode, the
                // target and the date stay.
                Db.Execute("update centraldaybook set amount = @Amount, remarks = @Remarks, status = @status where rowid::text = @Rowid",
                    new { c.Amount, c.Remarks, status = Approvals.Start(CentralDayBookOperation, c.Rowid, c.Createdby, tx), c.Rowid }, tx);
                return "Submitted";
            });
        }
    }
}
