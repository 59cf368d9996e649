using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>Journal vouchers between ledgers (master operation 1302, keyed by tranno).</summary>
    public partial class AccountsBusinessLayer
    {
        private const int JournalVoucher = 1302;

        public List<Ledgers> GetLedger()
        {
            return Db.Query<Ledgers>("select ledgerid, ledgername from ledgers where status = 'Active' order by ledgername");
        }

        public List<Ledgers> GetLedgerWithLID(int lid)
        {
            return Db.Query<Ledgers>("select ledgerid, ledgername from ledgers where ledgerid = @lid", new { lid });
        }

        /// <summary>Saves the voucher with its lines (the parallel comma lists Ledgerids, Trantypes, Ledgeramounts) and sends it for approval.</summary>
        public string Savejournal(JournalVoucherCreation j)
        {
            return Db.InTransaction(tx =>
            {
                int jvid = (int)Db.Scalar(
                    @"insert into journalvouchers (jvcreationdate, jvremarks, sumdebitamount, sumcreditamount, status, roleid, createdby)
                      values (@date, @JVRemarks, @SumDebitamount, @SumCreditamount, '0', @Roleid, @CreatedBy) returning jvid",
                    new { date = j.JVCreationDate == default(DateTime) ? DateTime.Today : j.JVCreationDate, j.JVRemarks, j.SumDebitamount, j.SumCreditamount, j.Roleid, j.CreatedBy }, tx);
                string tranno = "JV" + jvid;
                JournalLines(jvid, j, tx);
                string status = Approvals.Start(JournalVoucher, tranno, j.CreatedBy, tx);
                Db.Execute("update journalvouchers set tranno = @tranno, status = @status where jvid = @jvid", new { tranno, status, jvid }, tx);
                return "Submitted " + tranno;
            });
        }

        private static void JournalLines(int jvid, JournalVoucherCreation j, NpgsqlTransaction tx)
        {
            string[] ids = (j.Ledgerids ?? "").Split(','), types = (j.Trantypes ?? "").Split(','), amounts = (j.Ledgeramounts ?? "").Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
                if (ids[i].Trim() == "")
                {
                    continue;
                }
                Db.Execute("insert into journalvoucherlines (jvid, ledgerid, trantype, amount) values (@jvid, @ledgerid, @trantype, @amount)",
                    new { jvid, ledgerid = int.Parse(ids[i]), trantype = types[i].Trim(), amount = decimal.Parse(amounts[i]) }, tx);
            }
        }

        private const string JournalRows =
            @"select j.tranno, to_char(j.jvcreationdate, 'YYYY-MM-DD') as date, j.jvcreationdate, j.jvremarks, j.sumdebitamount, j.sumcreditamount,
                     j.sumdebitamount::text as amount, j.status, 1302 as moid, j.createdby
              from journalvouchers j";

        public List<JournalVoucherCreation> GetVerificationJV(string roleid)
        {
            return Db.Query<JournalVoucherCreation>(JournalRows +
                " left join pendingapprovals p on p.moid = 1302 and p.recordid = j.tranno and p.roleid = @roleid where p.recordid is not null or j.status = 'Returned' order by j.jvid",
                new { roleid = Convert.ToInt32(roleid) });
        }

        /// <summary>One voucher with its approval trail as the note ("level:action:remarks" per decision, ';' between).</summary>
        public JournalVoucherCreation GetVerificationJVbyNo(string tranNo)
        {
            return Db.Single<JournalVoucherCreation>(JournalRows.Replace("from journalvouchers j",
                @", (select string_agg(h.levelofapproval || ':' || h.action || ':' || coalesce(h.remarks, ''), ';' order by h.historyid)
                     from approvalhistory h where h.moid = 1302 and h.recordid = j.tranno) as approvalnote
                  from journalvouchers j") + " where j.tranno = @tranNo", new { tranNo });
        }

        public List<JournalVoucherCreation> GetJVledgerDetailsbyTranno(string tranNo)
        {
            return Db.Query<JournalVoucherCreation>(
                @"select j.tranno, l.ledgerid::text as ledgerids, g.ledgername as ledgers, l.trantype as trantypes, l.amount::text as ledgeramounts
                  from journalvouchers j join journalvoucherlines l on l.jvid = j.jvid join ledgers g on g.ledgerid = l.ledgerid
                  where j.tranno = @tranNo order by l.lineid", new { tranNo });
        }

        /// <summary>The role's decision (Action) with ApprovalNote as remarks; null when the voucher does not wait for the role.</summary>
        public string ApproveJV(JournalVoucherCreation jv)
        {
            return Decide(JournalVoucher, "journalvouchers", "tranno", jv.TranNo, jv.Roleid, jv.Action, jv.ApprovalNote, jv.CreatedBy);
        }

        /// <summary>Corrects a returned voucher (its lines replaced) and sends it for approval again.</summary>
        public string Saveupdatejournal(JournalVoucherCreation j)
        {
            return Db.InTransaction(tx =>
            {
                object jvid = Db.Scalar("select jvid from journalvouchers where tranno = @TranNo and status = 'Returned'", new { j.TranNo }, tx);
                if (jvid == null)
                {
                    return "Not returned";
                }
                Db.Execute("delete from journalvoucherlines where jvid = @jvid", new { jvid }, tx);
                JournalLines((int)jvid, j, tx);
                Db.Execute(
                    @"update journalvouchers set jvremarks = @JVRemarks, sumdebitamount = @SumDebitamount, sumcreditamount = @SumCreditamount, status = @status
                      where jvid = @jvid",
                    new { j.JVRemarks, j.SumDebitamount, j.SumCreditamount, status = Approvals.Start(JournalVoucher, j.TranNo, j.CreatedBy, tx), jvid }, tx);
                return "Submitted";
            });
        }
    }
}
