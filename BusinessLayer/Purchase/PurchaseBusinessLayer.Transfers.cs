/*
 * Moves item stock from one cost centre to another through an approval workflow. The sender drafts
 * lines: each is checked against its stock and priced from the item master when no price is given.
 * NewTransfer then numbers the drafts, binds them to one transfer row and hands the record to
 * Start with Dispatch as its callback. Decisions go through Decide, which may first apply per-line
 * or overall depreciation to each line's effective amount. A returned transfer can be edited and
 * resubmitted with the same moid. Dispatch, reached only through those workflow callbacks, is what
 * takes the quantities out of the sender's stock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Items transfers between cost centres (moid 282, or 284 from the central store; recordid = refno "IT/CC/n"):
    /// lines are drafted per sending cost centre, the transfer is approved level by level (the central store may
    /// depreciate the value) and leaves the sender's stock when approved. See Database/93_purchase_stock.sql.
    /// </summary>
    public partial class PurchaseBusinessLayer
    {
        /// <summary>Adds to (or, with a negative quantity, takes from) a cost centre's stock of an item.</summary>
        private static void AddStock(string cc, string item, decimal qty, NpgsqlTransaction tx)
        {
            // This is an upsert keyed on (cc_code, itemcode): an existing row is changed by qty,
            // and a missing row is created with qty itself. For example, 10 on hand with qty -3
            // gives 7, but with no row qty -3 inserts a row holding -3.
            Db.Execute(
                @"insert into stock (cc_code, itemcode, quantity) values (@cc, @item, @qty)
                  on conflict (cc_code, itemcode) do update set quantity = stock.quantity + @qty", new { cc, item, qty }, tx);
        }

        private static decimal StockOf(string cc, string item, NpgsqlTransaction tx = null)
        {
            // The coalesce makes a cost centre with no stock row for the item read as 0 rather
            // than null, so callers can compare it directly.
            return Convert.ToDecimal(Db.Scalar("select coalesce((select quantity from stock where cc_code = @cc and itemcode = @item), 0)", new { cc, item }, tx));
        }

        public List<FromCC> GetCentralCostCenterCodesIT(string createdby, string roleid)
        {
            return GetCentralCostCenterCodes(createdby, roleid).Select(c => new FromCC { CCID = c.CCID, CCVAL = c.CCVAL }).ToList();
        }

        public ItemsTransfer GetIndentLevelsIT(string indentMOID, string roleid)
        {
            Indent levels = GetIndentLevels(indentMOID, roleid);
            return new ItemsTransfer { IndentPresentLevel = levels.IndentPresentLevel, IndentDefineLevel = levels.IndentDefineLevel, NewItemDefineLevel = levels.NewItemDefineLevel };
        }

        public List<ItemCategoryTypeIndent> GetIndentcategoriesIT()
        {
            return GetIndentcategories(null);
        }

        /// <summary>Items the cost centre holds, by code prefix (type "1") or name (type "2").</summary>
        public List<ItemsTransfer> GetAutoCompleteItemTransfer(string prefix, string type, string cat, string cc)
        {
            // Only rows with positive stock in the given cost centre are offered. A category of
            // null, '' or '0' means any category. Type "2" matches the name as a case-insensitive
            // substring; any other type matches codes starting with the prefix. At most 20 rows
            // are returned.
            return Db.Query<ItemsTransfer>(
                @"select i.itemcode, i.itemname, i.specification, i.itemdca as dcacode, i.itemsdca as subdcacode, i.units, i.basicprice::text as basic, s.quantity::text as avlquantity
                  from itemcodes i join stock s on s.itemcode = i.itemcode and s.cc_code = @cc where s.quantity > 0 and (coalesce(@cat, '0') in ('0', '') or i.itemcategorycode = @cat)
                  and (case when @type = '2' then i.itemname ilike '%' || @prefix || '%' else i.itemcode like @prefix || '%' end) order by i.itemcode limit 20",
                new { prefix = prefix ?? "", type, cat, cc });
        }

        public List<ItemsTransfer> GetCostCenterTypeIT(string cType)
        {
            return Db.Query<ItemsTransfer>("select cc_code as fromcc, cc_type as cctype from costcenters where cc_code = @cType", new { cType });
        }

        /// <summary>The other active cost centres a transfer can go to.</summary>
        public List<ToCC> GetCentralCostCenterCodesITTO(string createdby, string roleid, string cc)
        {
            return Db.Query<ToCC>("select cc_code as ccid, cc_code || ' - ' || cc_name as ccval from costcenters where status = 'Active' and cc_code <> @cc order by cc_code", new { cc });
        }

        /// <summary>A draft line of the sending cost centre, within its stock.</summary>
        public string SaveItemsTransferItems(ItemsTransfer iTItems)
        {
            var i = iTItems;
            decimal qty = Dec(i.IssQuantity);
            // The check uses the sender's current stock only and runs outside any transaction; the
            // stock itself is reduced later, in Dispatch.
            if (StockOf(i.FromCC, i.ItemCode) < qty)
            {
                return "Insufficient stock";
            }
            // With no price supplied, the item master's basic price is used, and 0 when that is
            // null. The line starts with amount and effamount equal, e.g. 4 × 25 gives 100 for
            // both, until a depreciation is set.
            decimal basic = string.IsNullOrEmpty(i.Basic) ? Convert.ToDecimal(Db.Scalar("select coalesce(basicprice, 0) from itemcodes where itemcode = @ItemCode", new { i.ItemCode })) : Dec(i.Basic);
            Db.Execute(
                @"insert into itemstransferitems (fromcc, tocc, itemcode, issquantity, basic, amount, effamount, stocktype, createdby)
                  values (@FromCC, @ToCC, @ItemCode, @qty, @basic, @amount, @amount, @StockType, @Createdby)",
                new { i.FromCC, i.ToCC, i.ItemCode, qty, basic, amount = qty * basic, i.StockType, i.Createdby });
            return "Saved";
        }

        private const string TransferLineColumns =
            @"select t.itid::text as itid, t.refno, t.fromcc, t.tocc, t.itemcode, i.itemname, i.specification, i.itemdca as dcacode, i.itemsdca as subdcacode, i.units,
                     t.issquantity::text as issquantity, t.basic::text as basic, t.amount::text as amount, t.depcsk::text as depcsk, t.effamount::text as effamount,
                     t.stocktype, coalesce(s.quantity, 0)::text as avlquantity
              from itemstransferitems t join itemcodes i on i.itemcode = t.itemcode left join stock s on s.cc_code = t.fromcc and s.itemcode = t.itemcode ";

        public List<ItemsTransfer> GetItemTransferDetails(string cccode, string roleid)
        {
            // Drafts are lines with no refno yet, so this lists the sender's unsubmitted lines in
            // the order they were added.
            return Db.Query<ItemsTransfer>(TransferLineColumns + "where t.refno is null and t.fromcc = @cccode order by t.itid", new { cccode });
        }

        public List<ItemsTransfer> GetItemTransferDetailscsk(string cccode, string roleid)
        {
            return GetItemTransferDetails(cccode, roleid);
        }

        public string DeleteItemsTransferItem(ItemsTransfer onItems)
        {
            // Only a draft line, or a line of a transfer currently in 'Returned' status, can be
            // removed. For any other id nothing is deleted, but "Deleted" is still returned.
            Db.Execute("delete from itemstransferitems where itid::text = @ItId and (refno is null or refno in (select refno from itemstransfers where status = 'Returned'))", new { onItems.ItId });
            return "Deleted";
        }

        public string SaveItemsTransfer(ItemsTransfer onIndent)
        {
            return NewTransfer(onIndent, onIndent.RoleID == "112" ? 284 : 282);
        }

        public string SaveCSKItemsTransfer(ItemsTransfer onIndent)
        {
            return NewTransfer(onIndent, 284);
        }

        /// <summary>Makes the sending cost centre's draft lines a transfer to ToCC and sends it for approval; returns its number.</summary>
        private static string NewTransfer(ItemsTransfer t, int moid)
        {
            return Db.InTransaction(tx =>
            {
                // ToCC falls back to the first draft line that has a destination, so a caller may
                // omit it. Either way, every draft of the sender is moved to this one destination
                // below.
                string tocc = t.ToCC ?? (string)Db.Scalar("select tocc from itemstransferitems where refno is null and fromcc = @FromCC and tocc is not null limit 1", new { t.FromCC }, tx);
                // The transfer is refused when no destination is known or the sender has no draft
                // lines.
                if (tocc == null || Db.Scalar("select 1 from itemstransferitems where refno is null and fromcc = @FromCC", new { t.FromCC }, tx) == null)
                {
                    return "No items";
                }
                // Numbers run per sending cost centre. With 4 earlier transfers from CC1, this
                // gives n = 5 and refno "IT/CC1/5". It counts inside the transaction but does not
                // lock the table.
                long n = (long)Db.Scalar("select count(*) + 1 from itemstransfers where fromcc = @FromCC", new { t.FromCC }, tx);
                string refno = "IT/" + t.FromCC + "/" + n;
                Db.Execute(
                    @"insert into itemstransfers (refno, fromcc, tocc, indentno, moid, days, remarks, roleid, status, createdby)
                      values (@refno, @FromCC, @tocc, @IndentNo, @moid, @Days, @Remarks, @RoleID, '0', @Createdby)",
                    new { refno, t.FromCC, tocc, t.IndentNo, moid, t.Days, t.Remarks, t.RoleID, t.Createdby }, tx);
                // This binds all of the sender's drafts to the new refno. It must run before
                // Start, so that Dispatch finds the lines if the workflow completes at once.
                Db.Execute("update itemstransferitems set refno = @refno, tocc = @tocc where refno is null and fromcc = @FromCC", new { refno, tocc, t.FromCC }, tx);
                // Dispatch is passed as the callback with the workflow's transaction, so stock
                // leaves the sender in the same transaction as the approval step that triggers it.
                Start(moid, "itemstransfers", "refno", refno, t.Createdby, tx, next => Dispatch(refno, next));
                return refno;
            });
        }

        /// <summary>An approved transfer leaves the sender's stock.</summary>
        private static void Dispatch(string refno, NpgsqlTransaction tx)
        {
            // Each line's quantity is subtracted from the sender through AddStock. Nothing is
            // added to the receiving cost centre here.
            foreach (var line in Db.Query<ItemsTransfer>("select fromcc, itemcode, issquantity::text as issquantity from itemstransferitems where refno = @refno", new { refno }, tx))
            {
                AddStock(line.FromCC, line.ItemCode, -Convert.ToDecimal(line.IssQuantity), tx);
            }
        }

        /// <summary>
        /// The inner join on costcenters lists only transfers whose destination exists.
        /// indentpresentlevel is 0 when there is no approvals row. The two subtotals give the value
        /// before and after depreciation.
        /// </summary>
        private const string TransferColumns =
            @"select t.refno, t.refno as rowid, t.fromcc, t.tocc, t.indentno, t.moid::text as moid, t.days, t.remarks, t.status, t.createdby, c.cc_type as cctype,
                     to_char(t.createddate, 'DD-Mon-YYYY') as date, coalesce(a.workflowlevelid, 0) as indentpresentlevel,
                     (select sum(amount) from itemstransferitems where refno = t.refno)::text as sumbeforedep, (select sum(effamount) from itemstransferitems where refno = t.refno)::text as sumafterdep
              from itemstransfers t join costcenters c on c.cc_code = t.tocc left join approvals a on a.moid = t.moid and a.recordid = t.refno ";

        /// <summary>Transfers waiting at the role's level, and those returned to their author.</summary>
        public List<ItemsTransfer> VerifyItemsTransferGrid(string logCode, string createdby, string empcode)
        {
            // The role is compared as text against pendingapprovals for both transfer moids.
            // Returned transfers are shown only to the user who created them.
            return Db.Query<ItemsTransfer>(TransferColumns +
                @"where t.refno in (select recordid from pendingapprovals where moid in (282, 284) and roleid::text = @logCode)
                     or (t.status = 'Returned' and t.createdby = @createdby) order by t.createddate", new { logCode, createdby });
        }

        public ItemsTransfer GetItemtransferLevels(string mOID, string logcode)
        {
            return GetIndentLevelsIT(mOID, logcode);
        }

        public List<ItemsTransfer> GetItemsTransferRemarks(string refno)
        {
            return Trail<ItemsTransfer>(refno, "appstatus", 282, 284);
        }

        public List<ItemsTransfer> GetItemstransferDetails(string refno, int presentLevel, int defineLevel)
        {
            return Db.Query<ItemsTransfer>(TransferLineColumns + "where t.refno = @refno order by t.itid", new { refno });
        }

        /// <summary>
        /// A decision on a transfer. The central store may set a depreciation % per line (Rowid: line ids, DepAmounts: the
        /// %s, in step) or one for all (Depcsk); the line's value after it is its effective amount. The last approval dispatches.
        /// </summary>
        public string VerifyitemstrasnferBelowDefinelevel(ItemsTransfer app1)
        {
            var a = app1;
            int moid = Convert.ToInt32(Db.Scalar("select moid from itemstransfers where refno = @Refno", new { a.Refno }) ?? 0);
            // The moid is read before Decide, and is 0 when the refno is unknown. The second
            // callback applies depreciation inside Decide's transaction; Dispatch is the callback
            // that moves stock.
            return Decide(moid, "itemstransfers", "refno", a.Refno, a.RoleID, a.Appstatus, a.Remarks, a.Createdby, tx => Dispatch(a.Refno, tx), tx =>
            {
                string[] ids = List(a.Rowid), deps = List(a.DepAmounts);
                // Ids and percentages pair by position, and the loop stops at the shorter list.
                // With amount 1000 and 10, effamount becomes 1000 × (1 − 10/100) = 900. The refno
                // condition keeps ids from another transfer untouched.
                for (int i = 0; i < ids.Length && i < deps.Length; i++)
                {
                    Db.Execute("update itemstransferitems set depcsk = @dep, effamount = amount * (1 - @dep / 100) where itid::text = @id and refno = @Refno",
                        new { dep = Number(deps, i), id = ids[i], a.Refno }, tx);
                }
                // The overall percentage is applied to every line only when no per-line
                // percentages were sent.
                if (!string.IsNullOrEmpty(a.Depcsk) && deps.Length == 0)
                {
                    Db.Execute("update itemstransferitems set depcsk = @dep, effamount = amount * (1 - @dep / 100) where refno = @Refno", new { dep = Dec(a.Depcsk), a.Refno }, tx);
                }
            });
        }

        public List<ItemsTransfer> GetItemstransferDetailsUpd(string refno, int presentLevel, int defineLevel, string cCCode)
        {
            return GetItemstransferDetails(refno, presentLevel, defineLevel);
        }

        /// <summary>Adds a line to a returned transfer, within the sender's stock.</summary>
        public string SaveItemsTransferItemsupdate(ItemsTransfer iTItems)
        {
            var i = iTItems;
            // The line inherits the returned transfer's own sender and destination, so it cannot
            // be added with other ones.
            var transfer = Db.Single<ItemsTransfer>("select fromcc, tocc from itemstransfers where refno = @Refno and status = 'Returned'", new { i.Refno });
            if (transfer == null)
            {
                return "Transfer not returned";
            }
            i.FromCC = transfer.FromCC;
            i.ToCC = transfer.ToCC;
            // This adds the line as a draft, and the next statement attaches the sender's drafts
            // to this refno. When stock is short, nothing is inserted, but the update still runs
            // and "Insufficient stock" is returned.
            string saved = SaveItemsTransferItems(i);
            Db.Execute("update itemstransferitems set refno = @Refno where refno is null and fromcc = @FromCC", new { i.Refno, i.FromCC });
            return saved;
        }

        /// <summary>Sets the returned transfer's quantities (ItId: line ids, IssQuantity: quantities, in step) and submits it again.</summary>
        public string ReturnUpdateItemsTransfer(ItemsTransfer cItems1)
        {
            var t = cItems1;
            return Db.InTransaction(tx =>
            {
                // The transfer's moid is fetched only while it is in 'Returned' status; a null
                // result stops the update.
                object moid = Db.Scalar("select moid from itemstransfers where refno = @Refno and status = 'Returned'", new { t.Refno }, tx);
                if (moid == null)
                {
                    return "Transfer not returned";
                }
                string[] ids = List(t.ItId), qtys = List(t.IssQuantity);
                // Ids and quantities pair by position. Amounts are recomputed from the stored
                // basic price and depreciation, e.g. qty 5, basic 20, depcsk 10 gives amount 100
                // and effamount 90.
                for (int i = 0; i < ids.Length && i < qtys.Length; i++)
                {
                    Db.Execute("update itemstransferitems set issquantity = @qty, amount = @qty * basic, effamount = @qty * basic * (1 - depcsk / 100) where itid::text = @id and refno = @Refno",
                        new { qty = Number(qtys, i), id = ids[i], t.Refno }, tx);
                }
                // A null remark keeps the existing one.
                Db.Execute("update itemstransfers set remarks = coalesce(@Remarks, remarks) where refno = @Refno", new { t.Remarks, t.Refno }, tx);
                // This resubmits under the transfer's original moid, again with Dispatch as the
                // completion callback.
                Start((int)moid, "itemstransfers", "refno", t.Refno, t.Createdby, tx, next => Dispatch(t.Refno, next));
                return "Submitted";
            });
        }
    }
}
