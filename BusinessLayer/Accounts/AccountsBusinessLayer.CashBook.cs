/*
 * Builds the cash voucher report from the view cashbook. The lookups offer only cost centres,
 * heads, sub heads and IT codes that occur in it, narrowed by the cost centres already chosen.
 * Lines and totals share CashBookLines and CashBookFilter, so both apply exactly the same filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>The cash voucher report over the view cashbook: its lookups, lines with a running balance per cost centre, and totals.</summary>
    public partial class AccountsBusinessLayer
    {
        public List<CostCenter> GetCashBookPaidAgainstCC()
        {
            // Cost centres that have at least one cashbook line paid against them.
            return Db.Query<CostCenter>("select c.cc_id, c.cc_code, c.cc_name from costcenters c where exists(select 1 from cashbook b where b.paid_against = c.cc_code) order by c.cc_code");
        }

        public List<CostCenter> GetCashBookPaidToCC(string ccCode)
        {
            // The paid-to cost centres that occur with the chosen paid-against one.
            return Db.Query<CostCenter>(
                "select c.cc_id, c.cc_code, c.cc_name from costcenters c where exists(select 1 from cashbook b where b.cccode = c.cc_code and b.paid_against = @ccCode) order by c.cc_code",
                new { ccCode });
        }

        /// <summary>
        /// Appended inside each lookup's exists subquery. The raw values reach SQL here, so null,
        /// '' and '0' are all treated there as "any".
        /// </summary>
        private const string BookedTo = " and (coalesce(@cc, '') in ('', '0') or b.cccode = @cc) and (coalesce(@paid, '') in ('', '0') or b.paid_against = @paid)";

        public List<DCA> GetCashBookDCA(string cc, string paidAgainstCC)
        {
            // Heads used by lines that match the chosen cost centres.
            return Db.Query<DCA>(
                "select d.dcaid, d.dcacode, d.dcacode || ' - ' || d.dcaname as dcaidstr from dcas d where exists(select 1 from cashbook b where b.dcacode = d.dcacode" + BookedTo + ") order by d.dcacode",
                new { cc, paid = paidAgainstCC });
        }

        public List<SubDCA> GetCashBookSDCA(string cc, string dca, string paidAgainstCC)
        {
            // Sub heads are matched by code within the chosen head, and also by the chosen cost
            // centres.
            return Db.Query<SubDCA>(
                @"select s.subdcaid, s.subdcacode, s.subdcaname, s.subdcacode || ' - ' || s.subdcaname as subdcaidstr from subdcas s
                  where exists(select 1 from cashbook b where b.subdca = s.subdcacode and b.dcacode = @dca" + BookedTo + ") order by s.subdcacode",
                new { cc, dca, paid = paidAgainstCC });
        }

        public List<ITCodes> GetCashBookITCodes(string cc, string paidAgainstCC)
        {
            // IT codes that occur on the matching lines.
            return Db.Query<ITCodes>(
                "select i.itid as itcodeid, i.itcode, i.itname as itcodename from itcodes i where exists(select 1 from cashbook b where b.itcodeid = i.itid" + BookedTo + ") order by i.itcode",
                new { cc, paid = paidAgainstCC });
        }

        // The report's lines: filters left empty (or "0") take all; dates on the paid date, or the voucher date when ReportBy says so;
        // SessionCC (a comma list) keeps to the login's cost centres; User to one maker's vouchers.
        private const string CashBookLines =
            @"select b.id, b.voucherid, b.voucherdate, b.voucherpaiddate, b.remarks, b.paidto, b.cccode, b.dcacode, b.subdca, i.itcode, b.credit, b.debit,
                     sum(b.credit - b.debit) over (partition by b.paid_against order by b.voucherpaiddate, b.createddate, b.voucherid
                                                   rows between unbounded preceding and current row) as balance,
                     b.paid_against, b.vouchertype, b.status, b.createdby, b.createddate
              from cashbook b left join itcodes i on i.itid = b.itcodeid
              where (@paid = '' or b.paid_against = @paid) and (@cc = '' or b.cccode = @cc) and (@dca = '' or b.dcacode = @dca)
                and (@sdca = '' or b.subdca = @sdca) and (@it = '' or i.itcode = @it) and (@usr = '' or b.createdby = @usr)
                and (@scc = '' or b.paid_against = any(string_to_array(@scc, ',')))
                and (@frm = '' or (case when @rb = 'VoucherDate' then b.voucherdate else b.voucherpaiddate end) >= nullif(@frm, '')::date)
                and (@to = '' or (case when @rb = 'VoucherDate' then b.voucherdate else b.voucherpaiddate end) <= nullif(@to, '')::date)";

        /// <summary>
        /// Each filter goes through CashFilter, so "0" and blanks mean all; ReportBy is passed as
        /// is, and only "VoucherDate" switches to the voucher date. The from and to dates must be
        /// text PostgreSQL can cast to date.
        /// </summary>
        private static object CashBookFilter(GetCashVocher g)
        {
            return new
            {
                paid = CashFilter(g.PaidAgainstCC), cc = CashFilter(g.PaidToCC), dca = CashFilter(g.DCA), sdca = CashFilter(g.SubDCA), it = CashFilter(g.ITCode),
                usr = CashFilter(g.User), scc = CashFilter(g.SessionCC), frm = CashFilter(g.Fromdate), to = CashFilter(g.Todate), rb = g.ReportBy ?? ""
            };
        }

        public List<CashBook> GetCashVocherRepostDetails(GetCashVocher getCashvocher)
        {
            // The window runs after the where, so the running balance covers only the filtered
            // lines, per paid-against cost centre. Credit 1000 followed by debit 300 shows 1000
            // and then 700. This sort matches the window order, so the balance reads downward.
            return Db.Query<CashBook>(CashBookLines + " order by b.paid_against, b.voucherpaiddate, b.createddate, b.voucherid", CashBookFilter(getCashvocher));
        }

        public List<CashBookTotal> GetCashVocherRepostTotal(GetCashVocher getCashvocher)
        {
            // Sums the same filtered lines; coalesce gives 0 instead of null when no line matches.
            return Db.Query<CashBookTotal>(
                "select coalesce(sum(credit), 0) as credit, coalesce(sum(debit), 0) as debit, coalesce(sum(credit - debit), 0) as balance from (" + CashBookLines + ") l",
                CashBookFilter(getCashvocher));
        }
    }
}
