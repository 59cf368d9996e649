/*
 * Runs the indent flow for a cost centre. Lines are added as drafts (indentno null), and NewIndent
 * makes them one numbered indent with a total and hands it to Start. Decisions go through Decide;
 * VerifyIndent also gives Decide a callback that rewrites line quantities and prices, replaces the
 * indent's transfers from other cost centres and recomputes transferqty, leaving quantity minus
 * transferqty to be purchased. A Returned indent can gain or lose lines and be resubmitted under
 * its stored moid. The remaining methods are lookups for the screens, several of which ignore some
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Indents: a cost centre's lines are kept as a draft (indentno null) until the indent is saved as
    /// "CC/IND/n" and sent through master operation 278 (280 when the central store, role 112, raises it).
    /// The central store's approval splits each line's quantity into transfers from other cost centres and purchase.
    /// </summary>
    public partial class PurchaseBusinessLayer
    {
        /// <summary>
        /// Shared select for indent lines. totalqty is what is left after transfers (quantity 10
        /// with transferqty 4 gives 6). stock sums the item's stock in every other cost centre, and
        /// availableqty is the line's own cost centre stock; both are 0 when absent.
        /// </summary>
        private const string IndentLineColumns =
            @"select l.indentlistid::text as indentlistid, l.indentno, l.costcenter, l.itemcode, i.itemname, i.specification, i.itemdca as dcacode,
                     i.itemsdca as subdcacode, l.basicprice::text as basicprice, i.units, l.quantity::text as quantity, l.amount::text as amount,
                     l.indenttype, l.transferqty::text as tqtys, (l.quantity - l.transferqty)::text as totalqty, l.purchasedqty::text as purchasedqty,
                     coalesce((select sum(s.quantity) from stock s where s.itemcode = l.itemcode and s.cc_code <> l.costcenter), 0)::text as stock,
                     coalesce((select s.quantity from stock s where s.itemcode = l.itemcode and s.cc_code = l.costcenter), 0)::text as availableqty
              from indentitems l join itemcodes i on i.itemcode = l.itemcode ";

        /// <summary>
        /// Shared select for indent headers. The inner join drops indents whose cost centre is
        /// missing from costcenters, and indentpresentlevel is 0 when there is no approvals row.
        /// </summary>
        private const string IndentColumns =
            @"select d.indentno, d.indentno as rowid, d.costcenter, d.moid, d.indenttypedefine, d.remarks, d.totalamount::text as totalamount, d.roleid, d.status,
                     d.createdby, to_char(d.createddate, 'DD-Mon-YYYY') as date, c.cc_type as cctype, coalesce(a.workflowlevelid, 0) as indentpresentlevel
              from indents d join costcenters c on c.cc_code = d.costcenter left join approvals a on a.moid = d.moid and a.recordid = d.indentno ";

        /// <summary>The cost centres the user works in (all active ones for a login without any).</summary>
        public List<CentralCC> GetCentralCostCenterCodes(string userId, string roleID)
        {
            // A user with rows in usercostcenters sees only those active cost centres, and a user
            // with none sees every active one; roleID is not used.
            return Db.Query<CentralCC>(
                @"select c.cc_code as ccid, c.cc_code || ' - ' || c.cc_name as ccval from costcenters c where c.status = 'Active'
                  and (c.cc_code in (select cc_code from usercostcenters where uid::text = @userId)
                       or not exists (select 1 from usercostcenters where uid::text = @userId)) order by c.cc_code", new { userId });
        }

        /// <summary>The role's level in the operation's hierarchy and the number of levels.</summary>
        public Indent GetIndentLevels(string moID, string roleID)
        {
            // Without group by, the aggregate always returns one row. For example, three rows for
            // moid 278 with the role at level 2 give a present level of 2 and 3 levels. A role
            // outside the hierarchy gets 0, and an operation without rows gets 0 and 0.
            return Db.Single<Indent>(
                @"select coalesce(max(levelofapproval) filter (where roleid::text = @roleID), 0) as indentpresentlevel,
                         count(*)::int as indentdefinelevel, count(*)::int as newitemdefinelevel from workflowlevels where moid::text = @moID",
                new { moID, roleID });
        }

        /// <summary>Active item codes by code prefix (type "1") or name (type "2"), of a category unless "0".</summary>
        public List<Indent> GetAutoComplete(string prefix, string type, string cat)
        {
            // Type 2 is a case-insensitive contains match on the name; any other type is a
            // case-sensitive prefix match on the code. A null prefix matches everything, a null,
            // empty or 0 category drops the category filter, and at most 20 rows come back.
            return Db.Query<Indent>(
                @"select itemcode, itemname, specification, itemdca as dcacode, itemsdca as subdcacode, basicprice::text as basicprice, units
                  from itemcodes where status = 'Active' and (coalesce(@cat, '0') in ('0', '') or itemcategorycode = @cat)
                  and (case when @type = '2' then itemname ilike '%' || @prefix || '%' else itemcode like @prefix || '%' end) order by itemcode limit 20",
                new { prefix = prefix ?? "", type, cat });
        }

        public string SaveIndentItems(Indent newItem)
        {
            var i = newItem;
            // The amount is quantity times price computed here, so 4 at 12.5 gives 50. No stock
            // check is made, and the line stays a draft.
            decimal qty = Dec(i.Quantity), price = Dec(i.BasicPrice);
            Db.Execute(
                @"insert into indentitems (costcenter, itemcode, quantity, basicprice, amount, createdby)
                  values (@Costcenter, @ItemCode, @qty, @price, @amount, @Createdby)",
                new { i.Costcenter, i.ItemCode, qty, price, amount = qty * price, i.Createdby });
            return "Saved";
        }

        public List<Indent> GetItemCodesbyCC(string cccode)
        {
            return Db.Query<Indent>(IndentLineColumns + "where l.indentno is null and l.costcenter = @cccode order by l.indentlistid", new { cccode });
        }

        public string DeleteIndentItem(Indent newInd)
        {
            // Only draft lines can be deleted; Deleted is returned even when nothing matched.
            Db.Execute("delete from indentitems where indentlistid::text = @IndentListId and indentno is null", new { newInd.IndentListId });
            return "Deleted";
        }

        public string SaveIndent(Indent newInd)
        {
            // Role 112, compared as a string, raises indents under operation 280; every other role
            // uses 278.
            return NewIndent(newInd, newInd.RoleID == "112" ? 280 : 278);
        }

        public string SaveIndentCSK(Indent newInd)
        {
            return NewIndent(newInd, 280);
        }

        /// <summary>Makes the cost centre's draft lines an indent and sends it for approval; returns the indent number.</summary>
        private static string NewIndent(Indent ind, int moid)
        {
            return Db.InTransaction(tx =>
            {
                // With no draft lines, no indent is created and No items is returned.
                if (Db.Scalar("select 1 from indentitems where indentno is null and costcenter = @Costcenter", new { ind.Costcenter }, tx) == null)
                {
                    return "No items";
                }
                // The number counts the cost centre's indents plus one, so the fifth indent of CC1
                // becomes CC1/IND/5.
                long n = (long)Db.Scalar("select count(*) + 1 from indents where costcenter = @Costcenter", new { ind.Costcenter }, tx);
                string indentno = ind.Costcenter + "/IND/" + n;
                Db.Execute(
                    @"insert into indents (indentno, costcenter, moid, indenttypedefine, remarks, roleid, status, createdby)
                      values (@indentno, @Costcenter, @moid, @IndentTypeDefine, @Remarks, @RoleID, '0', @Createdby)",
                    new { indentno, ind.Costcenter, moid, ind.IndentTypeDefine, ind.Remarks, ind.RoleID, ind.Createdby }, tx);
                // The lines must be stamped before the total is computed, because the sum finds
                // them by indentno.
                Db.Execute("update indentitems set indentno = @indentno where indentno is null and costcenter = @Costcenter", new { indentno, ind.Costcenter }, tx);
                Db.Execute("update indents set totalamount = (select sum(amount) from indentitems where indentno = @indentno) where indentno = @indentno", new { indentno }, tx);
                // Unlike the stock flows, no callback is handed to Start here.
                Start(moid, "indents", "indentno", indentno, ind.Createdby, tx);
                return indentno;
            });
        }

        public List<Indent> GetCostCenterType(string cType)
        {
            // The parameter holds a cost centre code, and the row gives that cost centre's type.
            return Db.Query<Indent>("select cc_code as costcenter, cc_type as cctype from costcenters where cc_code = @cType", new { cType });
        }

        public List<ItemCategoryTypeIndent> GetIndentcategories(string cc)
        {
            // cc is not used; every category is returned, ordered by code.
            return Db.Query<ItemCategoryTypeIndent>("select categorycode as categoryid, categorycode || ' - ' || categoryname as categoryvalue from itemcategorys order by categorycode");
        }

        /// <summary>Indents waiting at the role's level, and those returned to their author.</summary>
        public List<Indent> VerifyIndentCreationGrid(string roleID, string createdby, string userId)
        {
            // Lists indents pending for the role under either indent operation, plus Returned
            // indents authored by createdby; userId is not used.
            return Db.Query<Indent>(IndentColumns +
                @"where d.indentno in (select recordid from pendingapprovals where moid in (278, 280) and roleid::text = @roleID)
                     or (d.status = 'Returned' and d.createdby = @createdby) order by d.createddate", new { roleID, createdby });
        }

        public List<IndentDefineType> GetIndentDefineType(string ccCode)
        {
            // Returns a fixed list whatever ccCode is: the two purchase ways that
            // GetItemCodesbyPUMDetails filters indenttype by.
            return new List<IndentDefineType>
            {
                new IndentDefineType { Defineid = "PUM", DefineValue = "Purchase from HO" },
                new IndentDefineType { Defineid = "Others", DefineValue = "Local purchase" }
            };
        }

        public Indent GetVerificationIndentbyCode(string indentno, int roleId)
        {
            // roleId is not used, and an unknown number yields an empty Indent rather than null.
            return Db.Single<Indent>(IndentColumns + "where d.indentno = @indentno", new { indentno }) ?? new Indent();
        }

        public List<Indent> GetItemCodesSubtotalDetails(string indentno)
        {
            // Grouping gives one row for an indent with lines and an empty list for one without.
            return Db.Query<Indent>("select indentno, coalesce(sum(amount), 0)::text as totalamount, coalesce(sum(quantity), 0)::text as totalqtys from indentitems where indentno = @indentno group by indentno",
                new { indentno });
        }

        public List<Indent> GetItemCodesbyCCDetails(string indentno)
        {
            return Db.Query<Indent>(IndentLineColumns + "where l.indentno = @indentno order by l.indentlistid", new { indentno });
        }

        /// <summary>The decisions taken on the indent (role, who, action, remarks).</summary>
        public List<Indent> GetRemarksbyCCDetails(string indentno)
        {
            // Both operations are read, since an indent is raised under either 278 or 280.
            return Trail<Indent>(indentno, "appstatus", 278, 280);
        }

        /// <summary>
        /// A decision on an indent. The central store's approval also carries, per line (Rowid: line ids), the approved
        /// quantity, basic price and amount (Qtys, Basics, Amts) and the transfers from other cost centres (TItemCodes,
        /// TCCCodes, TQtys); the rest of a line is purchased.
        /// </summary>
        public string VerifyIndent(Indent ind1)
        {
            var d = ind1;
            // The decision runs under the moid stored on the indent; a missing indent gives 0.
            int moid = Convert.ToInt32(Db.Scalar("select moid from indents where indentno = @Indentno", new { d.Indentno }) ?? 0);
            return Decide(moid, "indents", "indentno", d.Indentno, d.RoleID, d.Appstatus, d.Remarks, d.Createdby, onDecided: tx =>
            {
                // Rowid, Qtys and Basics are parallel lists where the i-th id takes the i-th
                // quantity and price; the loop stops at the shorter of ids and quantities.
                string[] ids = List(d.Rowid), qtys = List(d.Qtys), basics = List(d.Basics);
                for (int i = 0; i < ids.Length && i < qtys.Length; i++)
                {
                    decimal? price = i < basics.Length && basics[i] != "" ? Dec(basics[i]) : (decimal?)null;
                    Db.Execute("update indentitems set quantity = @qty, basicprice = coalesce(@price, basicprice), amount = @qty * coalesce(@price, basicprice) where indentlistid::text = @id",
                        new { qty = Number(qtys, i), price, id = ids[i] }, tx);
                }
                // Transfers are rewritten only when item codes are supplied; otherwise the
                // existing transfers and transferqty stay as they are.
                if (!string.IsNullOrEmpty(d.TItemCodes))
                {
                    string[] items = List(d.TItemCodes), ccs = List(d.TCCCodes), tq = List(d.TQtys);
                    // Deleting first makes a repeated approval replace the transfers instead of
                    // adding to them.
                    Db.Execute("delete from indenttransfers where indentno = @Indentno", new { d.Indentno }, tx);
                    for (int i = 0; i < items.Length; i++)
                    {
                        Db.Execute("insert into indenttransfers (indentno, itemcode, fromcc, quantity) values (@Indentno, @item, @cc, @qty)",
                            new { d.Indentno, item = items[i], cc = ccs[i], qty = Number(tq, i) }, tx);
                    }
                    // transferqty is the sum of the item's transfers: 3 from one cost centre and 2
                    // from another give 5, which leaves 3 of a quantity of 8 to purchase. Lines
                    // without transfers get 0.
                    Db.Execute(
                        @"update indentitems l set transferqty = coalesce((select sum(t.quantity) from indenttransfers t where t.indentno = l.indentno and t.itemcode = l.itemcode), 0)
                          where l.indentno = @Indentno", new { d.Indentno }, tx);
                }
                if (!string.IsNullOrEmpty(d.IndentType))
                {
                    // One purchase way is set on every line of the indent.
                    Db.Execute("update indentitems set indenttype = @IndentType where indentno = @Indentno", new { d.IndentType, d.Indentno }, tx);
                }
                // The total is recomputed last, after quantities and prices have changed.
                Db.Execute("update indents set totalamount = (select sum(amount) from indentitems where indentno = @Indentno) where indentno = @Indentno", new { d.Indentno }, tx);
            });
        }

        public List<Indent> GetItemCodesbyCSKDetails(string indentno, string central)
        {
            // central is not used; this returns the same lines as GetItemCodesbyCCDetails.
            return GetItemCodesbyCCDetails(indentno);
        }

        /// <summary>The other cost centres holding stock of the indent's items.</summary>
        public List<DomainEntities.IndentCostCenter> GETIndentCCCodes(string indentno, string ccCode)
        {
            // Finds cost centres with positive stock of any of the indent's items, excluding the
            // indent's own cost centre, each listed once; ccCode is not used.
            return Db.Query<DomainEntities.IndentCostCenter>(
                @"select distinct c.cc_code, c.cc_name from stock s join costcenters c on c.cc_code = s.cc_code
                  where s.quantity > 0 and s.itemcode in (select itemcode from indentitems where indentno = @indentno)
                  and s.cc_code <> (select costcenter from indents where indentno = @indentno) order by c.cc_code", new { indentno });
        }

        /// <summary>"Exists" when items transfers have an approval hierarchy (moid 282), else "NotExists".</summary>
        public string CheckTransferWorkflow(string indentno, string ccodeval)
        {
            // Both arguments are unused; only the level count for operation 282 decides the
            // result.
            return Approvals.LevelCount(282) > 0 ? "Exists" : "NotExists";
        }

        /// <summary>The indent's items with the stock the selected cost centre holds of them.</summary>
        public List<object> GetIndentCCGridview(string selectedCC, string indentno, string ccCode)
        {
            // Stock is 0 when the selected cost centre has no row for the item; ccCode is not
            // used, and the rows are returned as plain objects.
            return Db.Query<IndentCCStock>(
                @"select l.itemcode, i.itemname, l.quantity, coalesce(s.quantity, 0) as stock from indentitems l join itemcodes i on i.itemcode = l.itemcode
                  left join stock s on s.itemcode = l.itemcode and s.cc_code = @selectedCC where l.indentno = @indentno order by l.indentlistid",
                new { selectedCC, indentno }).Cast<object>().ToList();
        }

        /// <summary>
        /// Row shape of GetIndentCCGridview, filled from the query's column names.
        /// </summary>
        public class IndentCCStock
        {
            public string ItemCode { get; set; }
            public string ItemName { get; set; }
            public decimal Quantity { get; set; }
            public decimal Stock { get; set; }
        }

        /// <summary>The lines (or parts) to be purchased, of the given way (PUM or Others).</summary>
        public List<Indent> GetItemCodesbyPUMDetails(string indentno, string itemtype)
        {
            // Returns only lines of the given purchase way that still have something left after
            // transfers; lines with a null indenttype never match.
            return Db.Query<Indent>(IndentLineColumns + "where l.indentno = @indentno and l.indenttype = @itemtype and l.quantity > l.transferqty order by l.indentlistid",
                new { indentno, itemtype });
        }

        public List<Indent> GetItemCodesbyOtherDetails(string indentno, string itemtype)
        {
            // Runs the same query, and the itemtype argument alone picks the way.
            return GetItemCodesbyPUMDetails(indentno, itemtype);
        }

        /// <summary>Adds a line to a returned indent.</summary>
        public string SaveUpdateIndentItems(Indent varItem)
        {
            var i = varItem;
            decimal qty = Dec(i.Quantity), price = Dec(i.BasicPrice);
            // Selecting from indents adds the line only while the indent is Returned and gives it
            // that indent's cost centre; otherwise nothing is inserted, though Saved is returned.
            Db.Execute(
                @"insert into indentitems (indentno, costcenter, itemcode, quantity, basicprice, amount, createdby)
                  select indentno, costcenter, @ItemCode, @qty, @price, @amount, @Createdby from indents where indentno = @Indentno and status = 'Returned'",
                new { i.Indentno, i.ItemCode, qty, price, amount = qty * price, i.Createdby });
            return "Saved";
        }

        public string DeleteReturnIndentItem(Indent varInd)
        {
            // Deletes lines only from indents whose status is currently Returned.
            Db.Execute("delete from indentitems where indentlistid::text = @IndentListId and indentno in (select indentno from indents where status = 'Returned')",
                new { varInd.IndentListId });
            return "Deleted";
        }

        /// <summary>Submits a corrected (returned) indent again.</summary>
        public string ReturnUpdateIndent(Indent varInd)
        {
            var d = varInd;
            return Db.InTransaction(tx =>
            {
                // The moid is read only for a Returned indent; any other status, or a missing
                // indent, gives Indent not returned.
                object moid = Db.Scalar("select moid from indents where indentno = @Indentno and status = 'Returned'", new { d.Indentno }, tx);
                if (moid == null)
                {
                    return "Indent not returned";
                }
                // A null remark keeps the old one, and coalesce makes the total 0 once every line
                // has been deleted.
                Db.Execute("update indents set remarks = coalesce(@Remarks, remarks), totalamount = (select coalesce(sum(amount), 0) from indentitems where indentno = @Indentno) where indentno = @Indentno",
                    new { d.Remarks, d.Indentno }, tx);
                // The indent is resubmitted under the same operation it was raised with.
                Start((int)moid, "indents", "indentno", d.Indentno, d.Createdby, tx);
                return "Submitted";
            });
        }
    }
}
