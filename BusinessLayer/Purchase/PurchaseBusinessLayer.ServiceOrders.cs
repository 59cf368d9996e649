/*
 * Runs service purchase orders through three approval flows (creation, amendment and closing)
 * against account-head budgets kept per cost centre and financial year. Line lists arrive as
 * packed strings that List and Number split into aligned arrays, and SaveLines writes them into
 * sppoitems. A new or edited PO is checked against its head's balance, then handed to Start with
 * ConsumePO as the callback, and ApproveSPPO gives Decide the same callback. An amendment stores
 * changed quantities in sppoamendchanges and new lines as Pending items until ApplyAmend moves
 * both onto the PO and shifts the budget by the net change. Closing marks the PO 'Close
 * Requested', and ClosePO then either closes it and gives its balance back or reopens it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Service purchase orders (moid 292, recordid = PO number), amendments (294, recordid = amendid) and close requests
    /// (296, recordid = PO number). Lines come as parallel comma-separated lists (descriptions '|'-separated), terms as
    /// '|'-separated text. Budgets: see Database/92_purchase_orders.sql.
    /// </summary>
    public partial class PurchaseBusinessLayer
    {
        /// <summary>
        /// The same module ids appear as the literals 292, 294 and 296 inside the SQL of
        /// SPPOColumns, GetVerificationSPPO, GetVerificationSPPOAmend and GetVerificationSPPOClose,
        /// so a change here must be made there too.
        /// </summary>
        private const int SPPOCreation = 292;
        private const int SPPOAmendment = 294;
        private const int SPPOClosing = 296;

        /// <summary>The financial year of a date, as the budgets name it ("2026-27").</summary>
        private static string Fy(DateTime date)
        {
            // April opens the year, so in months 1 to 3 the start is the previous calendar year.
            int start = date.Month >= 4 ? date.Year : date.Year - 1;
            // The second part is the following year's last two digits, padded: start 2025 gives
            // "2025-26" and start 2099 gives "2099-00".
            return start + "-" + ((start + 1) % 100).ToString("00");
        }

        /// <summary>What is left of a cost centre's account-head budget this year (null: no budget).</summary>
        private static decimal? DcaBalance(string cc, string dca, NpgsqlTransaction tx = null)
        {
            // Only the Active row of today's financial year counts; UpdateServiceProvider passes
            // tx so the read joins its transaction.
            object balance = Db.Scalar("select dcabudgetbalance from dcabudgets where cccode = @cc and dcacode = @dca and fyyear = @fy and status = 'Active'",
                new { cc, dca, fy = Fy(DateTime.Today) }, tx);
            // A null result is read as "no budget", which callers turn into a refusal rather than
            // treating it as zero.
            return balance == null ? (decimal?)null : Convert.ToDecimal(balance);
        }

        /// <summary>"Sufficient", or the first account head whose budget can't take its amount.</summary>
        private static string BudgetFor(string cc, Dictionary<string, decimal> heads)
        {
            // A missing budget counts as -1, so even an amount of 0 fails for a head with no
            // budget; each head is compared only with its own balance, e.g. balance 500 against
            // amount 600 fails.
            var over = heads.FirstOrDefault(h => (DcaBalance(cc, h.Key) ?? -1) < h.Value);
            // With no failing head, FirstOrDefault gives the default pair, whose Key is null, so
            // an empty dictionary also yields "Sufficient".
            return over.Key == null ? "Sufficient" : "Insufficient budget for " + over.Key;
        }

        /// <summary>Takes an amount from the budget (a negative amount gives it back).</summary>
        private static void Consume(string cc, string dca, decimal amount, NpgsqlTransaction tx)
        {
            // Balance and consumed move by the same amount in opposite directions, so their sum
            // stays fixed: 3000 lowers the balance by 3000 and raises consumed by 3000, and -3000
            // does the reverse. Unlike DcaBalance, this update does not filter on status.
            Db.Execute(
                @"update dcabudgets set dcabudgetbalance = dcabudgetbalance - @amount, consumedbudget = consumedbudget + @amount
                  where cccode = @cc and dcacode = @dca and fyyear = @fy", new { amount, cc, dca, fy = Fy(DateTime.Today) }, tx);
        }

        private static string[] List(string packed, char separator = ',')
        {
            // Null or empty input gives no entries; otherwise each piece is trimmed, so "2, 3"
            // gives "2" and "3", and a lone space gives one empty entry.
            return string.IsNullOrEmpty(packed) ? new string[0] : packed.Split(separator).Select(s => s.Trim()).ToArray();
        }

        private static decimal Number(string[] values, int i)
        {
            // Past the end of a shorter list the value reads as 0, which keeps parallel lists of
            // unequal length aligned without an index error.
            return i < values.Length ? Dec(values[i]) : 0;
        }

        private static DateTime? Date(string text)
        {
            DateTime date;
            // Parsed with the invariant culture; null or unparseable text gives null, which the
            // coalesce in UpdateServiceProvider turns into "keep the stored date".
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : (DateTime?)null;
        }

        public List<DomainEntities.CostCenter> GetBudgetCCForSPPO()
        {
            // Offers only active cost centres that have at least one active budget row for today's
            // financial year.
            return Db.Query<DomainEntities.CostCenter>(
                @"select cc_id, cc_code, cc_name from costcenters c where status = 'Active'
                  and exists (select 1 from dcabudgets b where b.cccode = c.cc_code and b.fyyear = @fy and b.status = 'Active') order by cc_code",
                new { fy = Fy(DateTime.Today) });
        }

        public List<Vendor> GetVendorsForSPPO()
        {
            return Db.Query<Vendor>("select vendorcode, vendorname, type from vendors where status = 'Active' and type = 'Service Provider' order by vendorname");
        }

        /// <summary>The vendor's registration date: a PO can't start before it.</summary>
        public string GetDatebyVendorCode(string vendorCode)
        {
            // The date comes back as text in day, month-name, year form.
            return (string)Db.Scalar("select to_char(createddate, 'DD-Mon-YYYY') from vendors where vendorcode = @vendorCode", new { vendorCode });
        }

        /// <summary>The account heads the cost centre has a budget for this year.</summary>
        public List<DomainEntities.DCA> GetDCAByCCForSPPO(string ccCode)
        {
            // The join on dcabudgets limits the heads to those with an active budget row this
            // year; dcaidstr joins code and name with " - " for display.
            return Db.Query<DomainEntities.DCA>(
                @"select d.dcaid, d.dcacode, d.dcacode || ' - ' || d.dcaname as dcaidstr from dcas d join dcabudgets b on b.dcacode = d.dcacode
                  where b.cccode = @ccCode and b.fyyear = @fy and b.status = 'Active' order by d.dcacode", new { ccCode, fy = Fy(DateTime.Today) });
        }

        public List<DomainEntities.SubDCA> GetSubDCAbyDCA(string dcaCode)
        {
            return Db.Query<DomainEntities.SubDCA>(
                @"select s.subdcaid, s.subdcacode, s.subdcaname, s.subdcacode || ' - ' || s.subdcaname as subdcaidstr, d.dcacode from subdcas s join dcas d on d.dcaid = s.dcaid
                  where d.dcacode = @dcaCode and s.status = 'Active' order by s.subdcacode", new { dcaCode });
        }

        /// <summary>Inserts the PO's lines (amendid: the amendment adding them, its lines wait until it is approved).</summary>
        private static decimal SaveLines(string sppono, string descs, string units, string qtys, string rates, string clientRates, string prwRates, int? amendid, NpgsqlTransaction tx)
        {
            // The descriptions list, split on '|' so that a description may contain commas, sets
            // the number of lines; the other lists are read by index and may be shorter.
            string[] d = List(descs, '|'), u = List(units), q = List(qtys), r = List(rates), c = List(clientRates), p = List(prwRates);
            decimal total = 0;
            for (int i = 0; i < d.Length; i++)
            {
                // Amount is quantity times rate, e.g. 3 × 250 = 750; client and PWR rates are
                // stored but enter neither the amount nor the total.
                decimal amount = Number(q, i) * Number(r, i);
                total += amount;
                // Lines added by an amendment go in as Pending with its amendid, so GetSPPObyNo,
                // which reads only Active lines, leaves them out until ApplyAmend activates them.
                Db.Execute(
                    @"insert into sppoitems (sppono, description, unit, quantity, rate, clientrate, prwrate, amount, amendid, itemstatus)
                      values (@sppono, @desc, @unit, @qty, @rate, @client, @prw, @amount, @amendid, @itemstatus)",
                    new
                    {
                        sppono, desc = d[i], unit = i < u.Length ? u[i] : null, qty = Number(q, i), rate = Number(r, i), client = Number(c, i), prw = Number(p, i),
                        amount, amendid, itemstatus = amendid == null ? "Active" : "Pending"
                    }, tx);
            }
            // The sum becomes the PO's totalvalue, or the amendment's amendamount when called from
            // SaveAmendLines.
            return total;
        }

        /// <summary>A new PO waiting for approval, when the account head's budget covers its value.</summary>
        public string SaveNewServiceProvider(SPPO sppoForAdd)
        {
            var s = sppoForAdd;
            // The check runs before the transaction, on the quantity and rate lists alone; nothing
            // is taken from the budget here, since that happens through ConsumePO.
            decimal? budget = DcaBalance(s.CCCode, s.DCACode);
            if (budget == null || budget < LinesTotal(s.ItemQtys, s.ItemRates))
            {
                return "Insufficient Budget";
            }
            return Db.InTransaction(tx =>
            {
                // Numbers are counted per cost centre: with four POs already on cost centre X, the
                // new one is "SPPO/X/5".
                long n = (long)Db.Scalar("select count(*) + 1 from sppos where cccode = @CCCode", new { s.CCCode }, tx);
                string sppono = "SPPO/" + s.CCCode + "/" + n;
                // Status '0' marks a PO waiting for approval; remarks become '' when none are
                // given.
                Db.Execute(
                    @"insert into sppos (sppono, vendorcode, cccode, dcacode, subdcacode, sppostartdate, sppoenddate, remarks, roleid, status, createdby)
                      values (@sppono, @VendorCode, @CCCode, @DCACode, @SubDcaCode, @start, @end, coalesce(@Remarks, ''), @RoleId, '0', @CreatedBy)",
                    new { sppono, s.VendorCode, s.CCCode, s.DCACode, s.SubDcaCode, start = Date(s.SPPOStartDate), end = Date(s.SPPOEndDate), s.Remarks, s.RoleId, s.CreatedBy }, tx);
                decimal total = SaveLines(sppono, s.ItemDescs, s.ItemUnits, s.ItemQtys, s.ItemRates, s.ItemClientRates, s.ItemPWRRate, null, tx);
                // Value and balance start equal; the balance is what ClosePO later gives back to
                // the budget.
                Db.Execute("update sppos set totalvalue = @total, balance = @total where sppono = @sppono", new { total, sppono }, tx);
                // ConsumePO runs on the transaction passed to the callback as next, not on tx.
                Start(SPPOCreation, "sppos", "sppono", sppono, s.CreatedBy, tx, next => ConsumePO(sppono, next));
                return sppono;
            });
        }

        /// <summary>
        /// The approvals join is a left join on moid 292, so a PO with no approval row still shows,
        /// with level 0; the inner joins on vendors and costcenters drop POs whose vendor or cost
        /// centre row is missing. The trailing space lets callers append a where clause.
        /// </summary>
        private const string SPPOColumns =
            @"select p.sppoid, p.sppono, p.vendorcode, v.vendorname, p.cccode, c.cc_name as ccname, p.dcacode, d.dcaname, p.subdcacode, s.subdcaname,
                     to_char(p.sppostartdate, 'DD-Mon-YYYY') as sppostartdate, to_char(p.sppoenddate, 'DD-Mon-YYYY') as sppoenddate, p.totalvalue, p.balance,
                     p.remarks, p.status, p.postatus, p.roleid, p.createdby, coalesce(a.workflowlevelid, 0) as workflowlevelid
              from sppos p join vendors v on v.vendorcode = p.vendorcode join costcenters c on c.cc_code = p.cccode left join dcas d on d.dcacode = p.dcacode
                   left join subdcas s on s.subdcacode = p.subdcacode left join approvals a on a.moid = 292 and a.recordid = p.sppono ";

        /// <summary>POs waiting at the role's level, and those returned to the role that raised them.</summary>
        public List<SPPO> GetVerificationSPPO(string role, int employeeId)
        {
            // roleid is cast to text to compare with the string role; a returned PO shows to the
            // role stored on it, so that role can edit and resubmit it through
            // UpdateServiceProvider.
            return Db.Query<SPPO>(SPPOColumns +
                @"where p.sppono in (select recordid from pendingapprovals where moid = 292 and roleid::text = @role)
                     or (p.status = 'Returned' and p.roleid::text = @role) order by p.sppoid", new { role });
        }

        /// <summary>A PO with its lines and approvers ("Role:Name" joined by "||").</summary>
        public SPPO GetSPPObyNo(string servicePONo, string ccCode, string vendorCode)
        {
            // An unknown number yields an empty SPPO with Remarks "" rather than null, and the
            // lines query then finds nothing.
            SPPO sppo = Db.Single<SPPO>(SPPOColumns + "where p.sppono = @servicePONo", new { servicePONo }) ?? new SPPO { Remarks = "" };
            // Only Active lines are listed, which leaves out the lines of a pending amendment.
            sppo.ItemDescList = Db.Query<SPPOItems>(
                @"select sppoitemid, sppono, description, unit, quantity, rate, clientrate, prwrate, amount, itemstatus from sppoitems
                  where sppono = @servicePONo and itemstatus = 'Active' order by sppoitemid", new { servicePONo });
            sppo.ApprovedUser = Approvers(SPPOCreation, servicePONo);
            return sppo;
        }

        /// <summary>Who approved a record so far: "Role:Name" entries joined by "||".</summary>
        private static string Approvers(int moid, string id)
        {
            // Returned and Rejected actions are left out, entries follow history order, and
            // coalesce gives "" when nobody has acted yet.
            return (string)Db.Scalar(
                @"select coalesce(string_agg(r.rolename || ':' || h.createdby, '||' order by h.historyid), '') from approvalhistory h join userroles r on r.roleid = h.roleid
                  where h.moid = @moid and h.recordid = @id and h.action not in ('Returned', 'Rejected')", new { moid, id });
        }

        /// <summary>A decision on a PO; the last approval takes its value from the budget.</summary>
        public string ApproveSPPO(SPPO sppoForAppr)
        {
            var s = sppoForAppr;
            return Decide(SPPOCreation, "sppos", "sppono", s.SPPONo, s.RoleId.ToString(), s.Action, s.ApprovalNote, s.CreatedBy, tx => ConsumePO(s.SPPONo, tx));
        }

        private static decimal LinesTotal(string qtys, string rates)
        {
            string[] q = List(qtys), r = List(rates);
            // Sums over the quantity list with a missing rate read as 0, so quantities "2,3" with
            // rates "100" give 2 × 100 + 3 × 0 = 200.
            return Enumerable.Range(0, q.Length).Sum(i => Number(q, i) * Number(r, i));
        }

        /// <summary>An approved PO takes its value from the budget.</summary>
        private static void ConsumePO(string sppono, NpgsqlTransaction tx)
        {
            var po = Db.Single<SPPO>("select cccode, dcacode, totalvalue from sppos where sppono = @sppono", new { sppono }, tx);
            // The stored totalvalue is taken in full, as last written by SaveNewServiceProvider,
            // UpdateServiceProvider or ApplyAmend.
            Consume(po.CCCode, po.DCACode, (decimal)po.TotalValue, tx);
        }

        /// <summary>Edits a returned PO (header, lines, terms) and submits it again.</summary>
        public string UpdateServiceProvider(SPPO sppoForUpdt)
        {
            var s = sppoForUpdt;
            return Db.InTransaction(tx =>
            {
                // Only a returned PO may be edited; the check shares the transaction with the
                // changes that follow.
                if (Db.Scalar("select 1 from sppos where sppono = @SPPONo and status = 'Returned'", new { s.SPPONo }, tx) == null)
                {
                    return "PO not returned";
                }
                // A missing budget becomes -1, so any total of 0 or more is refused, as with the
                // null check in SaveNewServiceProvider.
                if ((DcaBalance(s.CCCode, s.DCACode, tx) ?? -1) < LinesTotal(s.ItemQtys, s.ItemRates))
                {
                    return "Insufficient Budget";
                }
                // Every line stored under the PO is deleted and rewritten, so the submitted lists
                // must hold the full set of lines, not just the changes.
                Db.Execute("delete from sppoitems where sppono = @SPPONo", new { s.SPPONo }, tx);
                decimal total = SaveLines(s.SPPONo, s.ItemDescs, s.ItemUnits, s.ItemQtys, s.ItemRates, s.ItemClientRates, s.ItemPWRRate, null, tx);
                // Unparseable dates and null remarks keep the stored values through coalesce;
                // value and balance both reset to the new total.
                Db.Execute(
                    @"update sppos set cccode = @CCCode, dcacode = @DCACode, subdcacode = @SubDcaCode, sppostartdate = coalesce(@start, sppostartdate),
                             sppoenddate = coalesce(@end, sppoenddate), remarks = coalesce(@Remarks, remarks), totalvalue = @total, balance = @total where sppono = @SPPONo",
                    new { s.CCCode, s.DCACode, s.SubDcaCode, start = Date(s.SPPOStartDate), end = Date(s.SPPOEndDate), s.Remarks, total, s.SPPONo }, tx);
                // The resubmitted PO goes through Start with the same ConsumePO callback as a new
                // one.
                Start(SPPOCreation, "sppos", "sppono", s.SPPONo, s.CreatedBy, tx, next => ConsumePO(s.SPPONo, next));
                return "Submitted";
            });
        }

        public List<Vendor> GetVendorsForSPPOAmend()
        {
            return Db.Query<Vendor>(
                "select vendorcode, vendorname from vendors v where exists (select 1 from sppos p where p.vendorcode = v.vendorcode and p.status = 'Active' and p.postatus = 'Open') order by vendorname");
        }

        public List<DomainEntities.CostCenter> GetCCForSPPOAmendbyVendor(string vendorCode)
        {
            return Db.Query<DomainEntities.CostCenter>(
                "select distinct c.cc_id, c.cc_code, c.cc_name from sppos p join costcenters c on c.cc_code = p.cccode where p.vendorcode = @vendorCode and p.status = 'Active' and p.postatus = 'Open' order by c.cc_code",
                new { vendorCode });
        }

        public List<PONumbers> GetPOForSPPOAmend(string vendorCode, string ccCode)
        {
            // A PO with an amendment waiting ('0') or returned is left out, so a second amendment
            // isn't offered while one is open; spponodesc shows the number with the value in
            // brackets.
            return Db.Query<PONumbers>(
                @"select sppono, sppono || ' (' || totalvalue || ')' as spponodesc from sppos where vendorcode = @vendorCode and cccode = @ccCode and status = 'Active' and postatus = 'Open'
                  and not exists (select 1 from sppoamends a where a.sppono = sppos.sppono and a.status in ('0', 'Returned')) order by sppoid", new { vendorCode, ccCode });
        }

        /// <summary>"Valid", or the new line description the PO already has.</summary>
        public string CheckSPPOAmendDescriptions(SPPOAmend newSPPO)
        {
            // Descriptions are split on '|' as in SaveLines; an empty list gives "Valid".
            foreach (string desc in List(newSPPO.NewItemDescriptions, '|'))
            {
                // The match ignores case and covers every line of the PO, whatever its status; the
                // first clash found is returned.
                if (Db.Scalar("select 1 from sppoitems where sppono = @SPPONo and lower(description) = lower(@desc)", new { newSPPO.SPPONo, desc }) != null)
                {
                    return desc + " already exists";
                }
            }
            return "Valid";
        }

        /// <summary>Old lines' new quantities (OldItemIds/OldItemQtys) and new lines: the amount taken off, added.</summary>
        private static void SaveAmendLines(int amendid, SPPOAmend a, NpgsqlTransaction tx)
        {
            // This amendment's earlier quantity changes and pending new lines are removed first,
            // so a resubmission replaces them instead of adding to them.
            Db.Execute("delete from sppoamendchanges where amendid = @amendid", new { amendid }, tx);
            Db.Execute("delete from sppoitems where amendid = @amendid", new { amendid }, tx);
            string[] ids = List(a.OldItemIds), qtys = List(a.OldItemQtys);
            for (int i = 0; i < ids.Length; i++)
            {
                // The changed amount is the new quantity at the line's own rate, so a line of rate
                // 50 and quantity 10 cut to 6 stores 300; an id matching no line inserts nothing.
                Db.Execute(
                    @"insert into sppoamendchanges (amendid, sppoitemid, quantity, amount) select @amendid, sppoitemid, @qty, @qty * rate from sppoitems where sppoitemid::text = @id",
                    new { amendid, qty = Number(qtys, i), id = ids[i] }, tx);
            }
            // New lines are saved as Pending under this amendid, and their total becomes
            // amendamount.
            decimal plus = SaveLines(a.SPPONo, a.NewItemDescriptions, a.NewItemUnits, a.NewItemQtys, a.NewItemRates, a.NewItemClientRates, a.NewItemPWRRate, amendid, tx);
            // substractamount sums the old amount minus the changed amount, so the line above
            // contributes 500 - 300 = 200 and a raised quantity contributes a negative figure;
            // null terms keep the stored ones.
            Db.Execute(
                @"update sppoamends set amendamount = @plus, terms = coalesce(@Terms, terms),
                         substractamount = (select coalesce(sum(i.amount - c.amount), 0) from sppoamendchanges c join sppoitems i on i.sppoitemid = c.sppoitemid where c.amendid = @amendid)
                  where amendid = @amendid", new { plus, a.Terms, amendid }, tx);
        }

        public string SaveNewSPPOAmend(SPPOAmend newSPPO)
        {
            var a = newSPPO;
            return Db.InTransaction(tx =>
            {
                // The PO's current remarks are copied into oldterms, so the terms from before the
                // amendment stay beside the new ones.
                int amendid = (int)Db.Scalar(
                    @"insert into sppoamends (sppono, oldterms, roleid, status, createdby) select sppono, remarks, @RoleId, '0', @CreatedBy from sppos where sppono = @SPPONo returning amendid",
                    new { a.RoleId, a.CreatedBy, a.SPPONo }, tx);
                SaveAmendLines(amendid, a, tx);
                // The record id is the amendid as text, to match the amendid::text column given;
                // ApplyAmend is the callback that carries the amendment onto the PO.
                Start(SPPOAmendment, "sppoamends", "amendid::text", amendid.ToString(), a.CreatedBy, tx, next => ApplyAmend(amendid, next));
                return "Submitted";
            });
        }

        /// <summary>POValue: the PO's value with the amendment's additions (the screens take the rest from it).</summary>
        private const string AmendColumns =
            @"select a.amendid, a.sppono, p.vendorcode, v.vendorname, p.cccode, p.dcacode, to_char(a.amenddate, 'DD-Mon-YYYY') as amenddate,
                     to_char(p.createddate, 'DD-Mon-YYYY') as podate, p.totalvalue + a.amendamount as povalue, p.balance as pobalance, a.amendamount, a.substractamount,
                     a.amendamount as amendplusvalue, a.substractamount as amendminusvalue, p.totalvalue + a.amendamount - a.substractamount as amendtotalvalue,
                     a.terms, a.oldterms, a.status, a.roleid
              from sppoamends a join sppos p on p.sppono = a.sppono join vendors v on v.vendorcode = p.vendorcode ";

        public List<SPPOAmend> GetVerificationSPPOAmend(int roleId, int userId)
        {
            // amendid is cast to text to compare with recordid; a returned amendment shows to the
            // role stored on it.
            return Db.Query<SPPOAmend>(AmendColumns +
                @"where a.amendid::text in (select recordid from pendingapprovals where moid = 294 and roleid = @roleId)
                     or (a.status = 'Returned' and a.roleid = @roleId) order by a.amendid", new { roleId });
        }

        public SPPOAmend GetSPPOAmendbyId(int roleId, int amendId, int userId)
        {
            // An unknown id yields an empty amendment with blank terms; its SPPONo is then null,
            // and the lines query matches nothing, since an SQL comparison with null is never
            // true.
            SPPOAmend amend = Db.Single<SPPOAmend>(AmendColumns + "where a.amendid = @amendId", new { amendId }) ?? new SPPOAmend { Terms = "", OldTerms = "" };
            // Lists the PO's Active lines plus this amendment's pending ones, marked New; an old
            // line with a change shows the amendment's quantity and amount, and the rest show
            // their current values.
            amend.ItemDescList = Db.Query<SPPOAmendItems>(
                @"select i.sppoitemid, i.sppono, i.description, i.unit, i.quantity::text as currentquantity, coalesce(c.quantity, i.quantity) as amendquantity, i.rate,
                         i.clientrate, i.prwrate, coalesce(c.amount, i.amount) as amount, case when i.amendid = @amendId then 'New' else 'Old' end as type, i.itemstatus
                  from sppoitems i left join sppoamendchanges c on c.sppoitemid = i.sppoitemid and c.amendid = @amendId
                  where i.sppono = @SPPONo and (i.itemstatus = 'Active' or i.amendid = @amendId) order by i.sppoitemid", new { amendId, amend.SPPONo });
            amend.ApprovedUser = Approvers(SPPOAmendment, amendId.ToString());
            return amend;
        }

        /// <summary>A decision on an amendment; the last approval applies it to the PO and its budget.</summary>
        public string ApproveSPPOAmemd(SPPOAmend newSPPO)
        {
            var a = newSPPO;
            return Decide(SPPOAmendment, "sppoamends", "amendid::text", a.AmendId.ToString(), a.RoleId.ToString(), a.Action, a.ApprovalNote, a.CreatedBy, tx => ApplyAmend(a.AmendId, tx));
        }

        /// <summary>An approved amendment changes the PO's lines, value, balance and terms, and its budget.</summary>
        private static void ApplyAmend(int amendId, NpgsqlTransaction tx)
        {
            var amend = Db.Single<SPPOAmend>("select a.sppono, a.amendamount, a.substractamount, a.terms, p.cccode, p.dcacode from sppoamends a join sppos p on p.sppono = a.sppono where a.amendid = @amendId",
                new { amendId }, tx);
            // The net change is additions minus reductions, so amendamount 750 and substractamount
            // 200 give 550; the result can be negative.
            decimal change = (decimal)(amend.AmendAmount - amend.SubstractAmount);
            // Changed lines take their new quantity and amount before the new lines are activated.
            Db.Execute("update sppoitems i set quantity = c.quantity, amount = c.amount from sppoamendchanges c where c.sppoitemid = i.sppoitemid and c.amendid = @amendId", new { amendId }, tx);
            Db.Execute("update sppoitems set itemstatus = 'Active' where amendid = @amendId", new { amendId }, tx);
            // Value and balance move by the same change; the terms replace the remarks unless they
            // are ''.
            Db.Execute("update sppos set totalvalue = totalvalue + @change, balance = balance + @change, remarks = case when @Terms = '' then remarks else @Terms end where sppono = @SPPONo",
                new { change, amend.Terms, amend.SPPONo }, tx);
            // The net change charges the budget for growth and gives money back for a cut: -200
            // returns 200 to the balance.
            Consume(amend.CCCode, amend.DCACode, change, tx);
        }

        /// <summary>Edits a returned amendment and submits it again.</summary>
        public string UpdateSPPOAmemd(SPPOAmend newSPPO)
        {
            var a = newSPPO;
            return Db.InTransaction(tx =>
            {
                // The PO number is read from the amendment itself and overwrites the caller's
                // value, so the lines are saved against the amendment's own PO.
                a.SPPONo = (string)Db.Scalar("select sppono from sppoamends where amendid = @AmendId and status = 'Returned'", new { a.AmendId }, tx);
                if (a.SPPONo == null)
                {
                    return "Amendment not returned";
                }
                SaveAmendLines(a.AmendId, a, tx);
                Start(SPPOAmendment, "sppoamends", "amendid::text", a.AmendId.ToString(), a.CreatedBy, tx, next => ApplyAmend(a.AmendId, next));
                return "Submitted";
            });
        }

        /// <summary>The role's approved, open POs (to request a close).</summary>
        public List<SPPO> GetCloseSPPO(int roleid, int uid)
        {
            return Db.Query<SPPO>(SPPOColumns + "where p.status = 'Active' and p.postatus = 'Open' order by p.sppoid");
        }

        /// <summary>
        /// Action "Close" requests the close of an open PO (waits for approval); a decision (Verified, Approved, Returned,
        /// Rejected) acts on a waiting request: the last approval closes the PO and gives its balance back to the budget.
        /// </summary>
        public string CloseSPPO(SPPO clSPPOBusinessData)
        {
            var s = clSPPOBusinessData;
            if (s.Action == "Close")
            {
                return Db.InTransaction(tx =>
                {
                    // The guarded update doubles as the state check: zero rows means the PO is not
                    // active and open, and nothing else is written.
                    if (Db.Execute("update sppos set postatus = 'Close Requested' where sppono = @SPPONo and status = 'Active' and postatus = 'Open'", new { s.SPPONo }, tx) == 0)
                    {
                        return "PO not open";
                    }
                    // On conflict the existing close row is set back to '0', so a PO whose earlier
                    // request was returned or rejected can be requested again.
                    Db.Execute("insert into sppocloses (sppono, status, createdby) values (@SPPONo, '0', @CreatedBy) on conflict (sppono) do update set status = '0'",
                        new { s.SPPONo, s.CreatedBy }, tx);
                    // When Start returns Approvals.Active, the close needs no further approval and
                    // the PO is closed at once in the same transaction.
                    if (Start(SPPOClosing, "sppocloses", "sppono", s.SPPONo, s.CreatedBy, tx) == Approvals.Active)
                    {
                        ClosePO(s.SPPONo, Approvals.Active, tx);
                        return "Closed";
                    }
                    return "Close Requested";
                });
            }
            // The decision runs outside a transaction, and the PO is changed afterwards in its own
            // transaction.
            string result = Decide(SPPOClosing, "sppocloses", "sppono", s.SPPONo, s.RoleId.ToString(), s.Action, s.ApprovalNote, s.CreatedBy);
            // Only final outcomes touch the PO; any other result leaves it 'Close Requested'.
            if (result == Approvals.Active || result == Approvals.Returned || result == Approvals.Rejected)
            {
                Db.InTransaction(tx => ClosePO(s.SPPONo, result, tx));
            }
            return result;
        }

        /// <summary>An approved close closes the PO and gives its balance back to the budget; a returned or rejected one reopens it.</summary>
        private static int ClosePO(string sppono, string result, NpgsqlTransaction tx)
        {
            var po = Db.Single<SPPO>("select cccode, dcacode, balance from sppos where sppono = @sppono", new { sppono }, tx);
            // Approval sets postatus to Closed; Returned or Rejected sets it back to Open, so the
            // PO can be amended or a close requested again.
            Db.Execute("update sppos set postatus = @postatus where sppono = @sppono", new { postatus = result == Approvals.Active ? "Closed" : "Open", sppono }, tx);
            if (result == Approvals.Active)
            {
                // The remaining balance goes back to the budget: a balance of 3000 raises
                // dcabudgetbalance by 3000 and lowers consumed by 3000.
                Consume(po.CCCode, po.DCACode, -(decimal)po.Balance, tx);
            }
            return 0;
        }

        public List<SPPO> GetVerificationSPPOClose(int roleId)
        {
            return Db.Query<SPPO>(SPPOColumns + "where p.sppono in (select recordid from pendingapprovals where moid = 296 and roleid = @roleId) order by p.sppoid", new { roleId });
        }
    }
}
