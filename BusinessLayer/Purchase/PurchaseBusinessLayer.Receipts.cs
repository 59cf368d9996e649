/*
 * Lists what a user's cost centres still have to receive, loads the lines to receive, and records
 * each receipt as an MRR header plus item rows. Received quantities are added to the receiving
 * cost centre's stock, and all the writes of one receipt share the same NpgsqlTransaction. A
 * transfer receipt marks the transfer Received. A vendor receipt raises each PO line's
 * receivedqty, which is how later lists and grids work out what is still to come. An MRR with a
 * shortfall, loss or damage is created Pending and handed to Start under ReceiptVerification. The
 * verification screens read it back through MrrColumns and settle it with Decide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Material receipts (MRR "MRR/n") of approved transfers and supplier POs, the further receipts against a vendor's
    /// partial MRR, and the verification (moid 302, recordid = mrrno) of receipts with losses, damage or a shortfall.
    /// Received quantities enter the receiving cost centre's stock when the MRR is saved.
    /// </summary>
    public partial class PurchaseBusinessLayer
    {
        /// <summary>
        /// The same module id is also written as the literal 302 inside the SQL of MrrColumns and
        /// GetTransferRecieptOthersDetails, so changing it here means changing those strings too.
        /// </summary>
        private const int ReceiptVerification = 302;

        /// <summary>What the user's cost centres wait to receive: approved transfers to them and approved POs not fully received.</summary>
        public List<TransferReciept> GetTransferRecieptDetails(string roleid, string empcode)
        {
            // Transfers qualify while Active with receivestatus Pending. POs qualify while Active,
            // with no MRR yet and at least one line not fully received; a PO that already has an
            // MRR is carried on through the multi-receipt grid instead. If the employee has any
            // usercostcenters rows, only those cost centres are shown; with none, every row is
            // shown.
            return Db.Query<TransferReciept>(
                @"select * from (
                    select t.refno, 'Transfer' as type, t.indentno, t.tocc as cccode, t.fromcc as vendorname, to_char(t.createddate, 'DD-Mon-YYYY') as date
                    from itemstransfers t where t.status = 'Active' and t.receivestatus = 'Pending'
                    union all
                    select p.pono, 'PO', p.indentno, p.cccode, v.vendorname, to_char(p.podate, 'DD-Mon-YYYY') from supplierpos p join vendors v on v.vendorcode = p.vendorcode
                    where p.status = 'Active' and not exists (select 1 from mrrs m where m.refno = p.pono)
                      and exists (select 1 from supplierpoitems i where i.pono = p.pono and i.receivedqty < i.quantity)) r
                  where r.cccode in (select cc_code from usercostcenters where uid::text = @empcode) or not exists (select 1 from usercostcenters where uid::text = @empcode)
                  order by r.date", new { empcode });
        }

        /// <summary>The lines to receive: a transfer's issued quantities, or a PO's quantities still to come.</summary>
        public List<TransferReciept> GetTransferRecieptDataGrid(string refno, string type)
        {
            // For a PO, raisedqty is what is still due, so a line of quantity 10 with receivedqty
            // 4 shows raisedqty "6" and previousrecievedqty "4", and fully received lines are left
            // out. For a transfer, every line comes back with its issued quantity and the sending
            // cost centre. Numbers are cast to text because the entity carries strings.
            return Db.Query<TransferReciept>(type == "PO"
                ? @"select i.pono as refno, 'PO' as type, i.itemcode, c.itemname, c.specification, c.itemdca as dcacode, c.itemsdca as subdcacode, c.units,
                           i.purchaseprice::text as basic, i.amount::text as amount, (i.quantity - i.receivedqty)::text as raisedqty, i.receivedqty::text as previousrecievedqty
                    from supplierpoitems i join itemcodes c on c.itemcode = i.itemcode where i.pono = @refno and i.receivedqty < i.quantity order by i.poitemid"
                : @"select t.refno, 'Transfer' as type, t.itemcode, c.itemname, c.specification, c.itemdca as dcacode, c.itemsdca as subdcacode, c.units,
                           t.basic::text as basic, t.effamount::text as amount, t.issquantity::text as issuedqty, t.fromcc as cccode
                    from itemstransferitems t join itemcodes c on c.itemcode = t.itemcode where t.refno = @refno order by t.itid", new { refno });
        }

        /// <summary>A new MRR header; it waits for verification when something is missing, else it is active at once.</summary>
        private static string NewMrr(TransferReciept r, string type, string refno, string cc, string vendor, string mrrstatus, bool missing, NpgsqlTransaction tx)
        {
            // The number is the row count plus one, so with 7 MRRs stored the next one is "MRR/8".
            long n = (long)Db.Scalar("select count(*) + 1 from mrrs", null, tx);
            string mrrno = "MRR/" + n;
            // mrrdate falls back to current_date when Date(r.Date) gives null. The sums go through
            // Dec, so an empty or null sum is stored as 0.
            Db.Execute(
                @"insert into mrrs (mrrno, type, refno, indentno, cccode, vendorcode, mrrdate, remarks, sumlostqty, sumdamagedqty, sumraisedqty, sumrecievedqty, mrrstatus, oldmrrno, roleid, status, createdby)
                  values (@mrrno, @type, @refno, @IndentNo, @cc, @vendor, coalesce(@date, current_date), @Remarks, @lost, @damaged, @raised, @received, @mrrstatus, @OldMrrno, @Roleid, @status, @CreatedBy)",
                new
                {
                    mrrno, type, refno, r.IndentNo, cc, vendor, date = Date(r.Date), r.Remarks, lost = Dec(r.SumLostQty), damaged = Dec(r.SumDamagedQty), raised = Dec(r.SumRaisedQty),
                    received = Dec(r.SumRecievedQty), mrrstatus, r.OldMrrno, r.Roleid, status = missing ? Approvals.Pending : Approvals.Active, r.CreatedBy
                }, tx);
            // Only a receipt with something missing gets a verification workflow; any other MRR is
            // Active straight away with no approvals row.
            if (missing)
            {
                Start(ReceiptVerification, "mrrs", "mrrno", mrrno, r.CreatedBy, tx);
            }
            return mrrno;
        }

        /// <summary>
        /// A null or empty string becomes 0. Other text is parsed with the invariant culture, so
        /// "12.5" reads as 12.5 whatever the machine's locale, and text that isn't a number makes
        /// Convert.ToDecimal throw a FormatException.
        /// </summary>
        private static decimal Dec(string text)
        {
            return string.IsNullOrEmpty(text) ? 0 : Convert.ToDecimal(text, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>The receipt of a transfer: per line (ItemCodes, Amts, IssuedQtys, LostQtys, DamagedQtys in step) the rest is received.</summary>
        public string SaveTransferReciept(TransferReciept outputmsg)
        {
            var r = outputmsg;
            return Db.InTransaction(tx =>
            {
                // The transfer must still be Active and Pending, so a second save after it was
                // received finds no row and returns the message without writing anything.
                var transfer = Db.Single<ItemsTransfer>("select tocc, indentno from itemstransfers where refno = @RefNo and status = 'Active' and receivestatus = 'Pending'", new { r.RefNo }, tx);
                if (transfer == null)
                {
                    return "Nothing to receive";
                }
                string[] items = List(r.ItemCodes), amts = List(r.Amts), issued = List(r.IssuedQtys), lost = List(r.LostQtys), damaged = List(r.DamagedQtys);
                // Total of lost plus damaged over all lines; for example, one line with 1 lost and
                // 0 damaged gives 1, and any value above 0 makes the MRR Pending for verification.
                decimal missing = Enumerable.Range(0, items.Length).Sum(i => Number(lost, i) + Number(damaged, i));
                // Sums sent by the caller are kept; they are computed from the lines only when
                // null. An empty string is not null, so it is kept here and later stored as 0 by
                // Dec.
                r.SumLostQty = r.SumLostQty ?? Enumerable.Range(0, items.Length).Sum(i => Number(lost, i)).ToString(System.Globalization.CultureInfo.InvariantCulture);
                r.SumDamagedQty = r.SumDamagedQty ?? Enumerable.Range(0, items.Length).Sum(i => Number(damaged, i)).ToString(System.Globalization.CultureInfo.InvariantCulture);
                r.IndentNo = r.IndentNo ?? transfer.IndentNo;
                // A transfer MRR always has mrrstatus Complete and no vendor; a loss or damage
                // only changes its approval status.
                string mrrno = NewMrr(r, "Transfer", r.RefNo, transfer.ToCC, null, "Complete", missing > 0, tx);
                for (int i = 0; i < items.Length; i++)
                {
                    // For example, issued 10, lost 2 and damaged 1 gives 7 received, and that 7 is
                    // what goes into stock.
                    decimal received = Number(issued, i) - Number(lost, i) - Number(damaged, i);
                    Db.Execute(
                        @"insert into mrritems (mrrno, itemcode, amount, issuedqty, recievedqty, lostqty, damagedqty) values (@mrrno, @item, @amount, @issued, @received, @lost, @damaged)",
                        new { mrrno, item = items[i], amount = Number(amts, i), issued = Number(issued, i), received, lost = Number(lost, i), damaged = Number(damaged, i) }, tx);
                    // Stock is added at save time, even when the MRR is waiting for verification.
                    AddStock(transfer.ToCC, items[i], received, tx);
                }
                // Once marked Received, the transfer drops out of GetTransferRecieptDetails and
                // cannot be received twice.
                Db.Execute("update itemstransfers set receivestatus = 'Received' where refno = @RefNo", new { r.RefNo }, tx);
                return mrrno;
            });
        }

        /// <summary>The receipt of a vendor's delivery on a PO (ItemCodes, Basics, RaisedQtys, RecievedQtys in step); a shortfall makes it partial.</summary>
        public string SaveVendorTransferReciept(TransferReciept outputmsg)
        {
            // First receipts and further receipts share VendorReceipt; a further receipt differs
            // only in carrying OldMrrno.
            return VendorReceipt(outputmsg);
        }

        /// <summary>A further receipt on a PO whose earlier MRR (OldMrrno) was partial; that MRR is then closed.</summary>
        public string SaveVendorTransferRecieptMulti(TransferReciept tRBusinessdata)
        {
            return VendorReceipt(tRBusinessdata);
        }

        /// <summary>
        /// Validates every line first and only then writes, so a rejected line leaves nothing
        /// behind. It then creates the MRR, records the line rows, raises the PO's received
        /// quantities, adds stock and, for a further receipt, closes the earlier MRR.
        /// </summary>
        private static string VendorReceipt(TransferReciept r)
        {
            return Db.InTransaction(tx =>
            {
                var po = Db.Single<SupplierPO>("select cccode, vendorcode, indentno from supplierpos where pono = @PoNo and status = 'Active'", new { r.PoNo }, tx);
                if (po == null)
                {
                    return "Nothing to receive";
                }
                string[] items = List(r.ItemCodes), basics = List(r.Basic), amts = List(r.Amts), raised = List(r.RaisedQty), received = List(r.RecievedQty);
                // For example, a line with quantity 10 and receivedqty 4 has 6 left, so receiving
                // 7 is refused. An item code that is not on the PO gives a null and is refused as
                // well.
                for (int i = 0; i < items.Length; i++)
                {
                    object left = Db.Scalar("select quantity - receivedqty from supplierpoitems where pono = @PoNo and itemcode = @item", new { r.PoNo, item = items[i] }, tx);
                    if (left == null || (decimal)left < Number(received, i))
                    {
                        return "Received quantity exceeds the PO quantity of " + items[i];
                    }
                }
                // Raised is what the grid showed as still due. If 6 were raised and 4 received,
                // the receipt is partial.
                decimal sumRaised = Enumerable.Range(0, items.Length).Sum(i => Number(raised, i)), sumReceived = Enumerable.Range(0, items.Length).Sum(i => Number(received, i));
                r.SumRaisedQty = sumRaised.ToString(System.Globalization.CultureInfo.InvariantCulture);
                r.SumRecievedQty = sumReceived.ToString(System.Globalization.CultureInfo.InvariantCulture);
                r.IndentNo = r.IndentNo ?? po.IndentNo;
                bool partial = sumReceived < sumRaised;
                // A partial receipt gets mrrstatus Partial and also waits for verification; a full
                // receipt is Complete and Active at once.
                string mrrno = NewMrr(r, "PO", r.PoNo, po.CCCode, po.VendorCode, partial ? "Partial" : "Complete", partial, tx);
                for (int i = 0; i < items.Length; i++)
                {
                    // The line amount is the received quantity times the basic price, e.g. 4 × 250
                    // = 1000.
                    decimal qty = Number(received, i), basic = Number(basics, i);
                    Db.Execute(
                        @"insert into mrritems (mrrno, itemcode, basic, amount, issuedqty, recievedqty) values (@mrrno, @item, @basic, @amount, @raised, @qty)",
                        new { mrrno, item = items[i], basic, amount = qty * basic, raised = Number(raised, i), qty }, tx);
                    // Raising receivedqty is what shrinks the next grid to the remaining
                    // quantities and takes the PO off the lists once every line is full.
                    Db.Execute("update supplierpoitems set receivedqty = receivedqty + @qty where pono = @PoNo and itemcode = @item", new { qty, r.PoNo, item = items[i] }, tx);
                    AddStock(po.CCCode, items[i], qty, tx);
                }
                // Closing the earlier MRR removes it from the multi-receipt list, which only shows
                // Partial MRRs. If this receipt is partial too, the new MRR takes its place there
                // once it is verified.
                if (!string.IsNullOrEmpty(r.OldMrrno))
                {
                    Db.Execute("update mrrs set mrrstatus = 'Closed' where mrrno = @OldMrrno", new { r.OldMrrno }, tx);
                }
                return mrrno;
            });
        }

        /// <summary>
        /// Shared select for the MRR lists. refno is also returned as pono, and type as mrrtype.
        /// Vendors are left-joined because transfer MRRs have no vendor. presentlevel is 0 when
        /// there is no approvals row, as for MRRs that were Active at once.
        /// </summary>
        private const string MrrColumns =
            @"select m.mrrno, m.type, m.refno, m.refno as pono, m.indentno, m.cccode, c.cc_type as cctype, v.vendorname, to_char(m.mrrdate, 'DD-Mon-YYYY') as date, m.remarks,
                     m.sumlostqty::text as sumlostqty, m.sumdamagedqty::text as sumdamagedqty, m.sumraisedqty::text as sumraisedqty, m.sumrecievedqty::text as sumrecievedqty,
                     m.mrrstatus, m.oldmrrno, '302' as moid, m.type as mrrtype, m.status as appstatus, coalesce(a.workflowlevelid, 0)::text as presentlevel
              from mrrs m join costcenters c on c.cc_code = m.cccode left join vendors v on v.vendorcode = m.vendorcode left join approvals a on a.moid = 302 and a.recordid = m.mrrno ";

        /// <summary>Verified partial vendor MRRs whose PO still has quantities to come.</summary>
        public List<TransferReciept> GetTransferRecieptMultiGridDetails(string roleid)
        {
            // Only Active MRRs are listed, meaning partial receipts that have already been
            // verified, and only while their PO still has a line under its quantity.
            return Db.Query<TransferReciept>(MrrColumns +
                @"where m.type = 'PO' and m.mrrstatus = 'Partial' and m.status = 'Active'
                  and exists (select 1 from supplierpoitems i where i.pono = m.refno and i.receivedqty < i.quantity) order by m.createddate");
        }

        public List<TransferReciept> GridTransferRecieptMultiData(string mrrno, string pono)
        {
            // A further receipt loads the PO's still-due lines just as a first receipt does.
            return GetTransferRecieptDataGrid(pono, "PO");
        }

        /// <summary>MRRs waiting for the role's verification.</summary>
        public List<TransferReciept> GetTransferRecieptOthersDetails(string roleid, string empid)
        {
            // MRRs with a pending 302 approval for this role; roleid is compared as text.
            return Db.Query<TransferReciept>(MrrColumns + "where m.mrrno in (select recordid from pendingapprovals where moid = 302 and roleid::text = @roleid) order by m.createddate",
                new { roleid });
        }

        public List<TransferReciept> GetTransferRecieptDataGridOthers(string mrrno, string type)
        {
            // In vendor MRR rows, issuedqty holds the quantity raised, so raisedqty repeats it and
            // balanceqty is what fell short, e.g. 6 raised and 4 received gives 2.
            return Db.Query<TransferReciept>(
                @"select m.mrrno, m.itemcode, c.itemname, c.specification, c.units, m.basic::text as basic, m.amount::text as amount, m.issuedqty::text as issuedqty,
                         m.issuedqty::text as raisedqty, m.recievedqty::text as recievedqty, m.lostqty::text as lostqty, m.damagedqty::text as damagedqty,
                         (m.issuedqty - m.recievedqty)::text as balanceqty
                  from mrritems m join itemcodes c on c.itemcode = m.itemcode where m.mrrno = @mrrno order by m.itemcode", new { mrrno });
        }

        public List<TransferReciept> GetItemsTransferOtherRemarks(string mrrno)
        {
            // The remarks are read through Trail under the same module id the MRR was started
            // with.
            return Trail<TransferReciept>(mrrno, "appstatus", ReceiptVerification);
        }

        public string VerifyTransferRecieptother(TransferReciept outputmsg)
        {
            var r = outputmsg;
            // No callback is passed to Decide, because stock was already added when the MRR was
            // saved.
            return Decide(ReceiptVerification, "mrrs", "mrrno", r.Mrrno, r.Roleid, r.Appstatus, r.Remarks, r.CreatedBy);
        }

        public string verifyitemtransferVendorothers(TransferReciept outputmsg)
        {
            // Vendor MRRs are verified the same way as transfer MRRs.
            return VerifyTransferRecieptother(outputmsg);
        }
    }
}
