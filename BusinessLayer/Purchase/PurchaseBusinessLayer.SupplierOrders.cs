/*
 * Manages supplier purchase orders raised against approved indents, and the transit period of
 * approved orders. What can still be bought on an indent line is its quantity less what was
 * transferred and already purchased (ToBuy), and the listing, grid and save steps all share that
 * expression so they agree. SaveSupplierPO checks each line against that remainder, then writes
 * the header and items, raises purchasedqty and stores the totals in one transaction, and starts
 * approval under moid 300. BookSupplierPO is the shared outcome step: approval charges the item
 * heads' budgets, and a return or rejection gives the quantities back to the indent. The transit
 * queries then follow approved orders whose items are not fully received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>Supplier POs on approved indents (moid 300) and their transit periods; see Database/92_purchase_orders.sql.</summary>
    public partial class PurchaseBusinessLayer
    {
        /// <summary>
        /// Approval module id of these POs; the pending-approval query in GetVerificationSupplierPO
        /// repeats 300 literally, so both must change together.
        /// </summary>
        private const int SupplierPOCreation = 300;

        /// <summary>What is still to be bought of an indent line.</summary>
        private const string ToBuy = "(l.quantity - l.transferqty - l.purchasedqty)";

        /// <summary>Approved indents with lines to buy: new ones (no PO yet) and part ones (some bought already).</summary>
        public SupplierPO GetSupplierIndent()
        {
            // The {0} slot takes "not" for indents with no purchased line and empty text for those
            // with one. Both lists need a line with something left: quantity 10, transferred 3,
            // purchased 4 leaves 3, so that indent is listed as a part one. indentid is a row
            // number by creation date, not a stored key.
            string sql = @"select row_number() over (order by d.createddate)::int as indentid, d.indentno from indents d
                           where d.status = 'Active' and exists (select 1 from indentitems l where l.indentno = d.indentno and " + ToBuy + @" > 0)
                           and {0} exists (select 1 from indentitems l where l.indentno = d.indentno and l.purchasedqty > 0) order by d.createddate";
            // The same query runs twice, once per form of the {0} slot.
            return new SupplierPO
            {
                Indentlist = Db.Query<SupplierIndent>(string.Format(sql, "not")),
                PartIndentlist = Db.Query<SupplierIndent>(string.Format(sql, ""))
            };
        }

        public List<Vendor> GetSupplierVendors()
        {
            return Db.Query<Vendor>("select vendorcode, vendorname, type, address from vendors where status = 'Active' and type in ('Supplier', 'Trading Supply') order by vendorname");
        }

        public CheckPOType CheckIfPartIndentExistForIndentNo(string indentNo)
        {
            // qtyexist is true when the summed remainder of the lines is positive, and coalesce
            // makes an indent with no lines give false rather than null. poexist counts a PO of
            // any status.
            return Db.Single<CheckPOType>(
                "select coalesce(sum(" + ToBuy + "), 0) > 0 as qtyexist, exists (select 1 from supplierpos where indentno = @indentNo) as poexist from indentitems l where l.indentno = @indentNo",
                new { indentNo });
        }

        /// <summary>The indent's lines with what is left to buy and their standard price.</summary>
        public List<POQuantityData> GetSupplerPOGridData(string indentNo)
        {
            // Lines fully bought are left out. The quantity is prefilled with the remainder and
            // the new price with the standard price, so 3 left at 120 gives an amount of 360.
            return Db.Query<POQuantityData>(
                @"select l.indentlistid, l.itemcode, i.itemname, i.specification, i.itemdca as dcacode, i.itemsdca as subdcacode, l.basicprice, i.units,
                         " + ToBuy + @" as quantity, l.quantity as requestedqty, l.basicprice as newbasicprice, " + ToBuy + @" * l.basicprice as amount
                  from indentitems l join itemcodes i on i.itemcode = l.itemcode where l.indentno = @indentNo and " + ToBuy + " > 0 order by l.indentlistid",
                new { indentNo });
        }

        /// <summary>Earlier approved POs of the item with the price paid.</summary>
        public List<SupplierPO> GetPreviousePODetails(string itemcode)
        {
            // Only the ten newest active POs of the item, by poid. The price is sent as text.
            return Db.Query<SupplierPO>(
                @"select p.pono, to_char(p.podate, 'DD-Mon-YYYY') as podate, p.vendorcode, v.vendorname, p.cccode, i.purchaseprice::text as basicprice
                  from supplierpoitems i join supplierpos p on p.pono = i.pono join vendors v on v.vendorcode = p.vendorcode
                  where i.itemcode = @itemcode and p.status = 'Active' order by p.poid desc limit 10", new { itemcode });
        }

        /// <summary>The PO's amount per account head of its items (Itemcodes, POQtys, Purchaseprices in step).</summary>
        private static Dictionary<string, decimal> POHeads(SupplierPO po)
        {
            // The three lists are read by position, so the i-th quantity and price belong to the
            // i-th item code.
            string[] items = List(po.Itemcodes), qtys = List(po.POQtys), prices = List(po.Purchaseprices);
            var heads = new Dictionary<string, decimal>();
            for (int i = 0; i < items.Length; i++)
            {
                // One lookup per item. An item code missing from itemcodes is counted under the
                // empty head "".
                string dca = (string)Db.Scalar("select itemdca from itemcodes where itemcode = @item", new { item = items[i] }) ?? "";
                // Amounts add up per head: two items on one head at 5 × 20 and 2 × 50 give that
                // head 200.
                heads[dca] = (heads.ContainsKey(dca) ? heads[dca] : 0) + Number(qtys, i) * Number(prices, i);
            }
            return heads;
        }

        public string CheckBudgetForSupplierPO(SupplierPO suppPO)
        {
            // CCCode wins. When it is null, the cost centre is the part of IndentNo before the
            // first "/", so "CC01/17" gives "CC01", and with neither set it is "".
            string cc = suppPO.CCCode ?? (suppPO.IndentNo ?? "").Split('/')[0];
            return BudgetFor(cc, POHeads(suppPO));
        }

        /// <summary>A PO on the indent's lines (Indentlistids, Itemcodes, POQtys, Purchaseprices, Standardprices in step), waiting for approval.</summary>
        public string SaveSupplierPO(SupplierPO sppo)
        {
            var p = sppo;
            string[] ids = List(p.Indentlistids), items = List(p.Itemcodes), qtys = List(p.POQtys), prices = List(p.Purchaseprices), standard = List(p.Standardprices);
            return Db.InTransaction(tx =>
            {
                for (int i = 0; i < ids.Length; i++)
                {
                    // Matching both the line id and the indent means a line of another indent
                    // yields null and is refused.
                    object left = Db.Scalar("select " + ToBuy + " from indentitems l where l.indentlistid::text = @id and l.indentno = @IndentNo", new { id = ids[i], p.IndentNo }, tx);
                    if (left == null || (decimal)left < Number(qtys, i))
                    {
                        // Every line is checked before anything is written, so a refusal leaves no
                        // partial PO behind.
                        return "PO quantity exceeds the indent quantity of " + items[i];
                    }
                }
                // The number is the count of the cost centre's POs plus one: with three already,
                // the new one is "PO/CC01/4".
                long n = (long)Db.Scalar("select count(*) + 1 from supplierpos where cccode = @CCCode", new { p.CCCode }, tx);
                string pono = "PO/" + p.CCCode + "/" + n;
                Db.Execute(
                    @"insert into supplierpos (pono, indentno, vendorcode, cccode, refno, refdate, invaddress1, invaddress2, gstno, mobileno, siteaddress1, siteaddress2,
                                               contact, sitemobileno, poexpiredate, mrrtype, paymenttype, remarks, roleid, status, createdby)
                      values (@pono, @IndentNo, @VendorCode, @CCCode, @RefNo, @refdate, @InvAddress1, @InvAddress2, @GstNo, @MobileNo, @SiteAddress1, @SiteAddress2,
                              @Contact, @SiteMobileNo, @expire, @MRRType, @PaymentType, coalesce(@Remarks, ''), @RoleId, '0', @CreatedBy)",
                    new
                    {
                        pono, p.IndentNo, p.VendorCode, p.CCCode, p.RefNo, refdate = Date(p.RefDate), p.InvAddress1, p.InvAddress2, p.GstNo, p.MobileNo, p.SiteAddress1,
                        p.SiteAddress2, p.Contact, p.SiteMobileNo, expire = Date(p.POExpireDate), p.MRRType, p.PaymentType, p.Remarks, p.RoleId, p.CreatedBy
                    }, tx);
                for (int i = 0; i < ids.Length; i++)
                {
                    decimal qty = Number(qtys, i), price = Number(prices, i);
                    Db.Execute(
                        @"insert into supplierpoitems (pono, indentlistid, itemcode, quantity, standardprice, purchaseprice, amount)
                          values (@pono, @id, @item, @qty, @std, @price, @amount)",
                        new { pono, id = Convert.ToInt32(ids[i]), item = items[i], qty, std = Number(standard, i), price, amount = qty * price }, tx);
                    // Raising purchasedqty at save reserves the quantity while the PO waits, so
                    // the next PO sees a smaller remainder.
                    Db.Execute("update indentitems set purchasedqty = purchasedqty + @qty where indentlistid::text = @id", new { qty, id = ids[i] }, tx);
                }
                // Both totals are summed from the items just inserted, so this has to follow the
                // loop: standard price × quantity, and the purchase amounts.
                Db.Execute(
                    @"update supplierpos set standardpricepototal = (select sum(quantity * standardprice) from supplierpoitems where pono = @pono),
                             newpricepototal = (select sum(amount) from supplierpoitems where pono = @pono) where pono = @pono", new { pono }, tx);
                // BookSupplierPO with an Active result is handed to Start as the callback it may
                // run within this transaction.
                Start(SupplierPOCreation, "supplierpos", "pono", pono, p.CreatedBy, tx, next => BookSupplierPO(pono, Approvals.Active, next));
                return pono;
            });
        }

        /// <summary>An approved PO takes its value from its items' budgets; a returned or rejected one frees the indent quantities.</summary>
        private static int BookSupplierPO(string pono, string result, NpgsqlTransaction tx)
        {
            // On approval the stored item amounts are summed per itemdca head and each head's sum
            // is consumed on the PO's cost centre.
            if (result == Approvals.Active)
            {
                string cc = (string)Db.Scalar("select cccode from supplierpos where pono = @pono", new { pono }, tx);
                foreach (var head in Db.Query<POQuantityData>(
                    "select c.itemdca as dcacode, sum(i.amount) as amount from supplierpoitems i join itemcodes c on c.itemcode = i.itemcode where i.pono = @pono group by c.itemdca", new { pono }, tx))
                {
                    Consume(cc, head.dcacode, head.Amount, tx);
                }
            }
            else
            {
                // For any other result each item's quantity is taken back off its indent line,
                // undoing the increase made at save.
                Db.Execute("update indentitems l set purchasedqty = l.purchasedqty - i.quantity from supplierpoitems i where i.indentlistid = l.indentlistid and i.pono = @pono", new { pono }, tx);
            }
            // The constant 0 lets the method serve as the value of the transaction lambda in
            // ApproveSupplierPO.
            return 0;
        }

        /// <summary>Cancels what is left of an indent: nothing more will be bought on it.</summary>
        public string CancelIndent(string indentNo)
        {
            // Quantity drops to transferred plus purchased, so the remainder becomes zero: 10, 3,
            // 4 becomes quantity 7. Only lines with something left are touched, so a count of 0
            // means there was nothing to cancel.
            int lines = Db.Execute("update indentitems l set quantity = l.transferqty + l.purchasedqty where l.indentno = @indentNo and " + ToBuy + " > 0", new { indentNo });
            return lines > 0 ? "Cancelled" : "Nothing to cancel";
        }

        /// <summary>
        /// The shared select ends with a space so that a where clause can be appended to it.
        /// </summary>
        private const string SupplierPOColumns =
            @"select p.poid as id, p.pono, p.indentno, p.vendorcode, v.vendorname, v.address as vendoraddress, p.cccode, to_char(p.podate, 'DD-Mon-YYYY') as podate, p.refno,
                     to_char(p.refdate, 'DD-Mon-YYYY') as refdate, p.invaddress1, p.invaddress2, p.gstno, p.mobileno, p.siteaddress1, p.siteaddress2, p.contact,
                     p.sitemobileno, to_char(p.poexpiredate, 'DD-Mon-YYYY') as poexpiredate, p.mrrtype, p.paymenttype, p.remarks, p.standardpricepototal,
                     p.newpricepototal, p.status
              from supplierpos p join vendors v on v.vendorcode = p.vendorcode ";

        public List<SupplierPO> GetVerificationSupplierPO(int roleId)
        {
            return Db.Query<SupplierPO>(SupplierPOColumns + "where p.pono in (select recordid from pendingapprovals where moid = 300 and roleid = @roleId) order by p.poid", new { roleId });
        }

        public SupplierPO GetVerificationSupplierPObyPO(string pONo, string indentNo)
        {
            // A missing PO gives an empty one with Remarks "", so the item list and approvers can
            // still be attached.
            SupplierPO po = Db.Single<SupplierPO>(SupplierPOColumns + "where p.pono = @pONo", new { pONo }) ?? new SupplierPO { Remarks = "" };
            // The join back to indentitems supplies each line's originally requested quantity.
            po.PODataList = Db.Query<POQuantityData>(
                @"select i.indentlistid, i.itemcode, c.itemname, c.specification, c.itemdca as dcacode, c.itemsdca as subdcacode, i.standardprice as basicprice, c.units,
                         i.quantity, l.quantity as requestedqty, i.purchaseprice as quotedprice, i.purchaseprice as newbasicprice, i.amount
                  from supplierpoitems i join itemcodes c on c.itemcode = i.itemcode join indentitems l on l.indentlistid = i.indentlistid where i.pono = @pONo order by i.poitemid",
                new { pONo });
            po.ApprovedUser = Approvers(SupplierPOCreation, pONo);
            return po;
        }

        public string ApproveSupplierPO(SupplierPO supplierPO)
        {
            var p = supplierPO;
            string result = Decide(SupplierPOCreation, "supplierpos", "pono", p.PONo, p.RoleId.ToString(), p.Action, p.ApprovalNote, p.CreatedBy);
            // Only these three results are booked; any other result from Decide leaves the PO's
            // quantities and budgets as they are.
            if (result == Approvals.Active || result == Approvals.Returned || result == Approvals.Rejected)
            {
                // Booking runs in its own transaction, after Decide has returned.
                Db.InTransaction(tx => BookSupplierPO(p.PONo, result, tx));
            }
            return result;
        }

        /// <summary>Approved POs not fully received whose transit period ends by the date.</summary>
        public List<object> GetTransitGridData(DateTime todaydate)
        {
            // Rows have expiry on or before the given date and at least one item with receivedqty
            // below its quantity. Cast<object> fits the List<object> return type.
            return Db.Query<TransitRow>(
                @"select p.pono, 'PO' as transittype, v.vendorname, p.cccode, to_char(p.poexpiredate, 'DD-Mon-YYYY') as expiredate from supplierpos p join vendors v on v.vendorcode = p.vendorcode
                  where p.status = 'Active' and p.poexpiredate <= @todaydate and exists (select 1 from supplierpoitems i where i.pono = p.pono and i.receivedqty < i.quantity)
                  order by p.poexpiredate", new { todaydate }).Cast<object>().ToList();
        }

        /// <summary>
        /// Row shape for the transit grid; columns map by name.
        /// </summary>
        public class TransitRow
        {
            public string PONo { get; set; }
            public string TransitType { get; set; }
            public string VendorName { get; set; }
            public string CCCode { get; set; }
            public string ExpireDate { get; set; }
        }

        public List<POQuantityData> GetPODetailsforExpiry(string pono, string transitType)
        {
            // requestedqty here is the ordered quantity, and quantity is what is still to be
            // received.
            return Db.Query<POQuantityData>(
                @"select i.indentlistid, i.itemcode, c.itemname, c.units, i.quantity as requestedqty, i.quantity - i.receivedqty as quantity, i.purchaseprice as basicprice, i.amount
                  from supplierpoitems i join itemcodes c on c.itemcode = i.itemcode where i.pono = @pono order by i.poitemid", new { pono });
        }

        /// <summary>Extends a PO's transit period by NoofExtendDays.</summary>
        public string SaveTransitDays(TransitDays tDBusinessData)
        {
            var t = tDBusinessData;
            return Db.InTransaction(tx =>
            {
                // Extension counts from the later of the expiry date and today, and a null expiry
                // counts from today: expired five days ago plus 7 gives today + 7, while expiring
                // in 3 days plus 7 gives today + 10. Only active POs match; with zero rows the log
                // insert is skipped.
                if (Db.Execute("update supplierpos set poexpiredate = greatest(coalesce(poexpiredate, current_date), current_date) + @NoofExtendDays where pono = @PONO and status = 'Active'",
                        new { t.NoofExtendDays, t.PONO }, tx) == 0)
                {
                    return "PO not found";
                }
                // Each extension is logged with its days and user.
                Db.Execute("insert into transitextensions (pono, days, createdby) values (@PONO, @NoofExtendDays, @CreatedBy)", new { t.PONO, t.NoofExtendDays, t.CreatedBy }, tx);
                return "Extended";
            });
        }
    }
}
