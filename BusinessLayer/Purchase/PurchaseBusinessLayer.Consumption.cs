/*
 * Handles two flows that reduce a cost centre's stock, and both follow one pattern. Lines are
 * first kept as drafts, with refno or tranno null. A save then runs in one transaction: it numbers
 * a header per cost centre, stamps every draft line of that cost centre with the number, and hands
 * the record to Start under master operation 304 or 306 with a callback. The callbacks WriteOff
 * and Issue subtract each stamped line's quantity through AddStock, but these methods only pass
 * them to Start and Decide and never call them directly. Verification screens list records pending
 * for a role in pendingapprovals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>Lost or damaged stock (moid 304) and daily issues (306); see Database/94_purchase_consumption.sql.</summary>
    public partial class PurchaseBusinessLayer
    {
        /// <summary>
        /// Master operation of lost or damaged reports; GetVerificationLDItems repeats it as the
        /// literal 304.
        /// </summary>
        private const int LostDamaged = 304;
        /// <summary>
        /// Master operation of daily issues; VerifyDailyIssueGrid repeats it as the literal 306.
        /// </summary>
        private const int DailyIssuing = 306;

        public List<LostOrDamageItem> GetLostOrDamageItem(string cCCode)
        {
            // Lists only the cost centre's draft lines (refno null). Quantities come back as text,
            // and avlqty is 0 when the cost centre has no stock row for the item.
            return Db.Query<LostOrDamageItem>(
                @"select l.id, l.itemcode, i.itemname, i.specification, i.itemdca as dcacode, i.itemsdca as subdcacode, i.units, l.cccode, l.lost::text as lost,
                         l.damaged::text as damaged, l.amount, l.remarks, coalesce(s.quantity, 0)::text as avlqty
                  from lostdamageditems l join itemcodes i on i.itemcode = l.itemcode left join stock s on s.cc_code = l.cccode and s.itemcode = l.itemcode
                  where l.refno is null and l.cccode = @cCCode order by l.id", new { cCCode });
        }

        /// <summary>A draft line of the cost centre, within its stock.</summary>
        public string InsertLostorDamageSingleItem(LostOrDamageItem outputmsg)
        {
            var l = outputmsg;
            decimal lost = Dec(l.Lost), damaged = Dec(l.Damaged);
            // Lost and damaged are checked against stock as one total: 2 lost and 1 damaged
            // against 2 in stock gives 3 > 2, so nothing is saved.
            if (StockOf(l.CCCode, l.itemcode) < lost + damaged)
            {
                return "Insufficient stock";
            }
            // Selecting from itemcodes prices the amount at the item's current basic price, or 0
            // when that is null; e.g. 3 units at 50 store 150. An item code absent from itemcodes
            // inserts no row, yet Saved is still returned.
            Db.Execute(
                @"insert into lostdamageditems (cccode, itemcode, lost, damaged, amount, remarks)
                  select @CCCode, itemcode, @lost, @damaged, (@lost + @damaged) * coalesce(basicprice, 0), @Remarks from itemcodes where itemcode = @itemcode",
                new { l.CCCode, lost, damaged, l.Remarks, l.itemcode });
            return "Saved";
        }

        public string DeleteLostDamagedItem(LostOrDamageItem outputmsg)
        {
            // The refno null condition leaves lines that already belong to a report untouched;
            // Deleted is returned whether or not a row matched.
            Db.Execute("delete from lostdamageditems where id = @id and refno is null", new { outputmsg.id });
            return "Deleted";
        }

        /// <summary>Reports the cost centre's draft lines; waits for approval.</summary>
        public string InsertLostorDamageMultipleItem(LostDamagedData outputmsg)
        {
            var d = outputmsg;
            return Db.InTransaction(tx =>
            {
                // With no draft lines for the cost centre, no header is created and No items is
                // returned in place of a reference.
                if (Db.Scalar("select 1 from lostdamageditems where refno is null and cccode = @CCCode", new { d.CCCode }, tx) == null)
                {
                    return "No items";
                }
                // The number is the cost centre's existing report count plus one, so CC1 with 3
                // reports gets LD/CC1/4; it is read inside the same transaction that inserts the
                // header.
                long n = (long)Db.Scalar("select count(*) + 1 from lostdamaged where cccode = @CCCode", new { d.CCCode }, tx);
                string refno = "LD/" + d.CCCode + "/" + n;
                // The header starts with status '0', and a null date falls back to the database's
                // current date.
                Db.Execute(
                    @"insert into lostdamaged (refno, cccode, date, reporttype, stocktype, remarks, roleid, status, createdby)
                      values (@refno, @CCCode, coalesce(@date, current_date), @Reporttype, @Stocktype, @Remarks, @Roleid, '0', @Createdby)",
                    new { refno, d.CCCode, date = Date(d.Date), d.Reporttype, d.Stocktype, d.Remarks, d.Roleid, d.Createdby }, tx);
                // Stamping the drafts with the new refno turns them into the report's lines and
                // removes them from the draft list; it follows the header insert inside the same
                // transaction.
                Db.Execute("update lostdamageditems set refno = @refno where refno is null and cccode = @CCCode", new { refno, d.CCCode }, tx);
                // WriteOff goes to Start bound to this refno and runs with the transaction Start
                // hands it, so saving the report does not by itself change stock.
                Start(LostDamaged, "lostdamaged", "refno", refno, d.Createdby, tx, next => WriteOff(refno, next));
                return refno;
            });
        }

        /// <summary>Approved losses and damage leave the cost centre's stock.</summary>
        private static void WriteOff(string refno, NpgsqlTransaction tx)
        {
            // Lost and damaged are summed in SQL and passed to AddStock negated; e.g. 2 lost plus
            // 1 damaged take 3 from that cost centre's item.
            foreach (var l in Db.Query<LostOrDamageItem>("select cccode, itemcode, (lost + damaged)::text as quantity from lostdamageditems where refno = @refno", new { refno }, tx))
            {
                AddStock(l.CCCode, l.itemcode, -Dec(l.quantity), tx);
            }
        }

        /// <summary>
        /// Shared select for report headers. id is a row_number over creation time within each
        /// result, so it is a position in the list rather than a stored key.
        /// </summary>
        private const string LostDamagedColumns =
            @"select row_number() over (order by d.createddate)::int as id, d.refno, d.cccode, to_char(d.date, 'DD-Mon-YYYY') as date, d.reporttype, d.stocktype, d.remarks,
                     d.roleid, d.status, d.createdby from lostdamaged d ";

        public List<LostDamagedData> GetVerificationLDItems(int roleId)
        {
            // Lists only reports with a pendingapprovals row for this role under moid 304, oldest
            // first.
            return Db.Query<LostDamagedData>(LostDamagedColumns + "where d.refno in (select recordid from pendingapprovals where moid = 304 and roleid = @roleId) order by d.createddate",
                new { roleId });
        }

        public LostDamagedData GetVerificationLDItemsbyRefno(string refno)
        {
            // An unknown refno yields an empty object rather than null, and its item list (then
            // empty) and approvers are still filled.
            LostDamagedData d = Db.Single<LostDamagedData>(LostDamagedColumns + "where d.refno = @refno", new { refno }) ?? new LostDamagedData();
            d.itemlist = Db.Query<LostOrDamageItem>(
                @"select l.id, l.itemcode, i.itemname, i.units, l.cccode, l.lost::text as lost, l.damaged::text as damaged, l.amount, l.remarks, coalesce(s.quantity, 0)::text as avlqty
                  from lostdamageditems l join itemcodes i on i.itemcode = l.itemcode left join stock s on s.cc_code = l.cccode and s.itemcode = l.itemcode where l.refno = @refno order by l.id",
                new { refno });
            d.ApprovedUser = Approvers(LostDamaged, refno);
            return d;
        }

        public string ApproveLostDamagedItems(LostDamagedData outputmsg)
        {
            var d = outputmsg;
            // Decide gets the role as text, the Action and ApprovalNote, and WriteOff bound to
            // this refno; its result text is returned unchanged.
            return Decide(LostDamaged, "lostdamaged", "refno", d.Refno, d.Roleid.ToString(), d.Action, d.ApprovalNote, d.Createdby, tx => WriteOff(d.Refno, tx));
        }

        public List<DailyIssueCC> GetCostCenterCodesDI(string uID, string roleid)
        {
            // Reuses the user's cost centre list, copying only the id and display value.
            return GetCentralCostCenterCodes(uID, roleid).Select(c => new DailyIssueCC { CCID = c.CCID, CCVAL = c.CCVAL }).ToList();
        }

        public List<ItemCategoryTypeIndent> GetcategoriesDI()
        {
            // GetIndentcategories ignores its argument, so null still returns every category.
            return GetIndentcategories(null);
        }

        /// <summary>A draft issue line of the cost centre (FromCC), within its stock.</summary>
        public string SaveIssueItems(DailyIssue tranItem)
        {
            var i = tranItem;
            decimal qty = Dec(i.Qty);
            // Stock is checked on the issuing cost centre: issuing 5 with 4 in stock saves
            // nothing.
            if (StockOf(i.FromCC, i.ItemCode) < qty)
            {
                return "Insufficient stock";
            }
            // The line is stored under FromCC at the item's current basic price, or 0 when that is
            // null; an unknown item code inserts nothing, though Saved is returned.
            Db.Execute("insert into dailyissueitems (cccode, itemcode, qty, basic) select @FromCC, itemcode, @qty, coalesce(basicprice, 0) from itemcodes where itemcode = @ItemCode",
                new { i.FromCC, qty, i.ItemCode });
            return "Saved";
        }

        /// <summary>
        /// Shared select for issue lines; availableqty is the stock of the line's cost centre, or 0
        /// when there is no stock row.
        /// </summary>
        private const string IssueLineColumns =
            @"select d.rid::text as rid, d.tranno, d.cccode, d.itemcode, i.itemname, i.specification, i.itemdca as dcacode, i.itemsdca as subdcacode, i.units,
                     d.basic::text as basic, d.qty::text as qty, coalesce(s.quantity, 0)::text as availableqty
              from dailyissueitems d join itemcodes i on i.itemcode = d.itemcode left join stock s on s.cc_code = d.cccode and s.itemcode = d.itemcode ";

        public List<DailyIssue> GetItemsDailyIssueSK(string cccode, string roleid)
        {
            // Lists draft lines only (tranno null); roleid is not used.
            return Db.Query<DailyIssue>(IssueLineColumns + "where d.tranno is null and d.cccode = @cccode order by d.rid", new { cccode });
        }

        public string DeleteDailyIssueItems(DailyIssue indbusinessdata)
        {
            // Rid arrives as a string, so rid is compared as text; lines already in an issue are
            // never deleted here.
            Db.Execute("delete from dailyissueitems where rid::text = @Rid and tranno is null", new { indbusinessdata.Rid });
            return "Deleted";
        }

        /// <summary>Issues the cost centre's (FromCC) draft lines; waits for approval.</summary>
        public string SaveDailyIssueItems(DailyIssue indbusinessdata)
        {
            var d = indbusinessdata;
            return Db.InTransaction(tx =>
            {
                if (Db.Scalar("select 1 from dailyissueitems where tranno is null and cccode = @FromCC", new { d.FromCC }, tx) == null)
                {
                    return "No items";
                }
                // The number counts the cost centre's issues plus one: CC1 with 7 issues gets
                // DI/CC1/8.
                long n = (long)Db.Scalar("select count(*) + 1 from dailyissues where cccode = @FromCC", new { d.FromCC }, tx);
                string tranno = "DI/" + d.FromCC + "/" + n;
                Db.Execute("insert into dailyissues (tranno, cccode, date, remarks, roleid, status, createdby) values (@tranno, @FromCC, coalesce(@date, current_date), @Remarks, @RoleID, '0', @Createdby)",
                    new { tranno, d.FromCC, date = Date(d.Date), d.Remarks, d.RoleID, d.Createdby }, tx);
                // All of FromCC's drafts take the new tranno after the header exists, within the
                // same transaction.
                Db.Execute("update dailyissueitems set tranno = @tranno where tranno is null and cccode = @FromCC", new { tranno, d.FromCC }, tx);
                // Issue is only handed to Start as a callback; saving the issue does not itself
                // change stock.
                Start(DailyIssuing, "dailyissues", "tranno", tranno, d.Createdby, tx, next => Issue(tranno, next));
                return tranno;
            });
        }

        /// <summary>An approved issue leaves the cost centre's stock.</summary>
        private static void Issue(string tranno, NpgsqlTransaction tx)
        {
            // Each line's qty is negated for AddStock, so an issue of 5 takes 5 units from the
            // cost centre.
            foreach (var l in Db.Query<DailyIssue>("select cccode, itemcode, qty::text as qty from dailyissueitems where tranno = @tranno", new { tranno }, tx))
            {
                AddStock(l.CCCode, l.ItemCode, -Dec(l.Qty), tx);
            }
        }

        public List<DailyIssue> VerifyDailyIssueGrid(string roleid, string createdby, string uID)
        {
            // Lists issues pending for the role under moid 306, with the role compared as text;
            // createdby and uID are not used, and each row carries the literal '306' as moid.
            return Db.Query<DailyIssue>(
                @"select d.tranno, d.cccode, to_char(d.date, 'DD-Mon-YYYY') as date, d.remarks, d.status, d.createdby, '306' as moid
                  from dailyissues d where d.tranno in (select recordid from pendingapprovals where moid = 306 and roleid::text = @roleid) order by d.createddate", new { roleid });
        }

        public List<DailyIssue> GetDailyIssueDetails(string tranno, string cCCode)
        {
            // Selects lines by tranno alone; cCCode is not used.
            return Db.Query<DailyIssue>(IssueLineColumns + "where d.tranno = @tranno order by d.rid", new { tranno });
        }

        public List<DailyIssue> GetDailyIssueRemarks(string tranno)
        {
            return Trail<DailyIssue>(tranno, "status", DailyIssuing);
        }

        /// <summary>A decision (in Status) on an issue; the last approval takes the stock.</summary>
        public string ApproveDailyIssue(DailyIssue approvebusinessdata)
        {
            var d = approvebusinessdata;
            // Status carries the decision and Remarks its note; Issue is bound to this tranno as
            // the callback.
            return Decide(DailyIssuing, "dailyissues", "tranno", d.Tranno, d.RoleID, d.Status, d.Remarks, d.Createdby, tx => Issue(d.Tranno, tx));
        }
    }
}
