/*
 * Books vendor bills against goods receipts (MRRs) raised on purchase orders and runs them through
 * approval. GetItemsbyMRRNo prices the received items and picks CGST plus SGST, or IGST, by
 * comparing the two GST numbers, while CheckSuppleirInvoiceBudget checks the transport and
 * other-charge heads against their budgets. SaveSupplierPOInvoice writes the invoice with its
 * items, charges and deductions, totals them in SQL and marks the MRR invoiced, all in one
 * transaction, before handing it to Start. BookSupplierInvoice then either takes the charges from
 * the budgets and sets the amount to pay, or frees the MRR; it runs as Start's callback and after
 * a final decision in ApproveSupplierInvoice. The list, budget and approver helpers are shared
 * with the service-order code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>Supplier invoices on vendor MRRs (moid 308); see Database/94_purchase_consumption.sql.</summary>
    public partial class PurchaseBusinessLayer
    {
        /// <summary>
        /// The same id appears as the literal 308 in the SQL of GetVerificationSupplierInvoice.
        /// </summary>
        private const int SupplierInvoicing = 308;

        /// <summary>Verified vendor MRRs of the user's cost centres not invoiced yet.</summary>
        public List<MRRNos> GetMRRForUser(int roleId, int empid)
        {
            // A user with no rows in usercostcenters sees the MRRs of every cost centre, and
            // otherwise only those of the user's own; MRRs already invoiced are left out, and the
            // oldest come first.
            return Db.Query<MRRNos>(
                @"select m.mrrno, m.mrrno || ' (' || m.refno || ')' as mrrnodesc from mrrs m where m.type = 'PO' and m.status = 'Active' and not m.invoiced
                  and (m.cccode in (select cc_code from usercostcenters where uid = @empid) or not exists (select 1 from usercostcenters where uid = @empid)) order by m.createddate",
                new { empid });
        }

        public MRRVendorDetails GetVendorDetailsbyMRR(string mRRNo)
        {
            // The account head is that of whichever MRR item limit 1 picks, since no order is
            // given; an unknown MRR gives an empty details object.
            MRRVendorDetails details = Db.Single<MRRVendorDetails>(
                @"select m.vendorcode, v.vendorname, m.refno as pono, m.cccode,
                         (select c.itemdca from mrritems i join itemcodes c on c.itemcode = i.itemcode where i.mrrno = m.mrrno limit 1) as dcacode
                  from mrrs m join vendors v on v.vendorcode = m.vendorcode where m.mrrno = @mRRNo", new { mRRNo }) ?? new MRRVendorDetails();
            details.vendorTaxlist = GetVendorClientGSTNos("Vendor", details.VendorCode);
            details.ExchangeITemslist = new List<ExchangeITems>();
            return details;
        }

        /// <summary>The firm's active GST numbers.</summary>
        public List<DomainEntities.TaxNo> GetCompanyGSTNos(string taxtype)
        {
            return Db.Query<DomainEntities.TaxNo>("select taxid as taxnoid, taxno as taxnoname from taxes where taxtype = 'GST' and status = 'Active' and taxno is not null order by taxno");
        }

        /// <summary>The MRR's received items at the PO price with the GST rates of their HSN codes (IGST when the state codes differ).</summary>
        public SupplierPOInvoice GetItemsbyMRRNo(string gstno, string vendorgstno, string mrrno, string vendorType)
        {
            // IGST applies when either GST number is shorter than two characters or their first
            // two characters differ, e.g. numbers starting "29" and "27"; a matching prefix gives
            // CGST and SGST instead.
            bool igst = (gstno ?? "").Length < 2 || (vendorgstno ?? "").Length < 2 || gstno.Substring(0, 2) != vendorgstno.Substring(0, 2);
            // nullif turns an empty rate into null and coalesce turns that into 0; amount is
            // received quantity times the MRR's basic price, and id numbers the rows from 1 in
            // item order.
            var items = Db.Query<MRRItemData>(
                @"select row_number() over (order by i.itemcode)::int as id, i.itemcode, c.itemname, c.specification, c.itemdca as dcacode, c.itemsdca as subdcacode, c.units,
                         i.recievedqty as requestedqty, i.basic as newbasicprice, i.recievedqty * i.basic as amount,
                         case when @igst then 0 else coalesce(nullif(h.cgstrate, '')::numeric, 0) end as cgstpercent,
                         case when @igst then 0 else coalesce(nullif(h.sgstrate, '')::numeric, 0) end as sgstpercent,
                         case when @igst then coalesce(nullif(h.igstrate, '')::numeric, 0) else 0 end as igstpercent
                  from mrritems i join itemcodes c on c.itemcode = i.itemcode left join hsns h on h.hsncode = c.hsncode where i.mrrno = @mrrno order by i.itemcode",
                new { igst, mrrno });
            foreach (var i in items)
            {
                // Math.Round on decimal rounds a midpoint to even, so 1234.50 at 9% gives 111.105,
                // which is stored as 111.10.
                i.CGSTAmt = Math.Round(i.Amount * i.CGSTpercent / 100, 2);
                i.SGSTAmt = Math.Round(i.Amount * i.SGSTpercent / 100, 2);
                i.IGSTAmt = Math.Round(i.Amount * i.IGSTpercent / 100, 2);
            }
            // The totals add the rounded per-line tax amounts, so they can differ by paise from
            // tax worked on the summed amount.
            return new SupplierPOInvoice
            {
                MRR = mrrno, igstapplicable = igst, MRRItemData = items, ItemTotal = items.Sum(i => i.Amount), CGSTTotal = items.Sum(i => i.CGSTAmt),
                SGSTTotal = items.Sum(i => i.SGSTAmt), IGSTTotal = items.Sum(i => i.IGSTAmt)
            };
        }

        public TransportData GetSupplierPOTransportDCA()
        {
            // All active account heads are offered for transport; the sub-heads start empty.
            return new TransportData
            {
                lstDCA = Db.Query<DomainEntities.DCA>("select dcaid, dcacode, dcacode || ' - ' || dcaname as dcaidstr from dcas where status = 'Active' order by dcacode"),
                lstSubDCA = new List<SubDCAS>()
            };
        }

        /// <summary>The account heads budgeted for the MRR's cost centre.</summary>
        public List<DomainEntities.DCA> GetSupplierOtherDeductionDCA(string mrrNo, string taxType)
        {
            // The MRR's cost centre picks the heads through GetDCAByCCForSPPO, so only heads with
            // an active budget this year are offered.
            return GetDCAByCCForSPPO((string)Db.Scalar("select cccode from mrrs where mrrno = @mrrNo", new { mrrNo }));
        }

        public List<ExchangeITems> GetPOExchangeITems(string poNo)
        {
            return Db.Query<ExchangeITems>(
                "select i.itemcode, i.itemcode || ' - ' || c.itemname as itemcodedesc from supplierpoitems i join itemcodes c on c.itemcode = i.itemcode where i.pono = @poNo order by i.itemcode",
                new { poNo });
        }

        /// <summary>The heads charged besides the items: transport and other charges with their amounts.</summary>
        private static Dictionary<string, decimal> SupplierChargedHeads(SupplierPOInvoice inv)
        {
            // Transport is added only when it has a head and a positive amount, and it merges with
            // a charge on the same head: a charge of 200 and transport of 300 on one head give
            // 500.
            var heads = ChargedHeads(new SPPOInvoice { Otherchargedcas = inv.Otherchargedcas, Otherchargeamounts = inv.Otherchargeamounts });
            if (!string.IsNullOrEmpty(inv.TransportDCA) && inv.TransportAmount > 0)
            {
                heads[inv.TransportDCA] = (heads.ContainsKey(inv.TransportDCA) ? heads[inv.TransportDCA] : 0) + inv.TransportAmount;
            }
            return heads;
        }

        public string CheckSuppleirInvoiceBudget(SupplierPOInvoice outputmsg)
        {
            // The cost centre comes from the input, or from the MRR when that is null; item
            // amounts are not among the heads, so only transport and other charges are checked.
            string cc = outputmsg.CCCode ?? (string)Db.Scalar("select cccode from mrrs where mrrno = @MRR", new { outputmsg.MRR });
            return BudgetFor(cc, SupplierChargedHeads(outputmsg));
        }

        /// <summary>
        /// Books the vendor's bill on an MRR: item amounts and GST %s (Itemids: item codes, ItemAmts, CGSTpercents, SGSTpercents,
        /// IGSTpercents in step), transport, other charges and deductions; waits for approval.
        /// </summary>
        public string SaveSupplierPOInvoice(SupplierPOInvoice outputmsg)
        {
            var v = outputmsg;
            return Db.InTransaction(tx =>
            {
                // The MRR must be of type PO, active and not yet invoiced, read inside the same
                // transaction that later marks it invoiced.
                var mrr = Db.Single<TransferReciept>("select refno as pono, cccode from mrrs where mrrno = @MRR and type = 'PO' and status = 'Active' and not invoiced",
                    new { v.MRR }, tx);
                if (mrr == null)
                {
                    return "MRR not open for invoicing";
                }
                string vendor = (string)Db.Scalar("select vendorcode from mrrs where mrrno = @MRR", new { v.MRR }, tx);
                int id = (int)Db.Scalar(
                    @"insert into supplierinvoices (vendorinvoiceno, mrrno, pono, vendorcode, cccode, invoicedate, vendorgst, companygst, gsttype, transportdca, transportsubdca,
                                                    transportamount, transportgst, advance, roleid, status, createdby)
                      values (@InvoiceNo, @MRR, @PoNo, @vendor, @CCCode, @date, @VendorGST, @CompanyGST, @GSTType, @TransportDCA, @TransportSubDCA,
                              @TransportAmount, @gst, @Advance, @RoleId, '0', @CreatedBy) returning invoiceid",
                    new
                    {
                        v.InvoiceNo, v.MRR, mrr.PoNo, vendor, mrr.CCCode, date = Date(v.InvoiceDate), v.VendorGST, v.CompanyGST, v.GSTType, v.TransportDCA, v.TransportSubDCA,
                        v.TransportAmount, gst = v.TransportCGSTAmt + v.TransportSGSTAmt + v.TransportIGSTAmt, v.Advance, v.RoleId, v.CreatedBy
                    }, tx);
                // The number is built from the generated id (id 42 gives "SINV/42") and then
                // written back; items and lines refer to this number.
                string invoiceno = "SINV/" + id;
                Db.Execute("update supplierinvoices set invoiceno = @invoiceno where invoiceid = @id", new { invoiceno, id }, tx);
                // The five item lists run in step by index, and a missing amount or percent counts
                // as 0.
                string[] items = List(v.Itemids), amounts = List(v.ItemAmts), cgst = List(v.CGSTpercents), sgst = List(v.SGSTpercents), igst = List(v.IGSTpercents);
                for (int i = 0; i < items.Length; i++)
                {
                    // Only amounts and percents are stored; the tax amounts are computed from them
                    // when totalled and when read.
                    Db.Execute(
                        "insert into supplierinvoiceitems (invoiceno, itemcode, amount, cgstpercent, sgstpercent, igstpercent) values (@invoiceno, @item, @amount, @c, @s, @g)",
                        new { invoiceno, item = items[i], amount = Number(amounts, i), c = Number(cgst, i), s = Number(sgst, i), g = Number(igst, i) }, tx);
                }
                // Charges and deductions share one table and one loop and are told apart by kind;
                // the amounts list sets the number of lines, and a missing head or sub-head
                // becomes null.
                foreach (var k in new[] { Tuple.Create("Charge", v.Otherchargedcas, v.Otherchargesdcas, v.Otherchargeamounts), Tuple.Create("Deduction", v.Deductiondcas, v.Deductionsdcas, v.Deductionamounts) })
                {
                    string[] dcas = List(k.Item2), sdcas = List(k.Item3), amts = List(k.Item4);
                    for (int i = 0; i < amts.Length; i++)
                    {
                        Db.Execute("insert into supplierinvoicelines (invoiceno, kind, dcacode, subdcacode, amount) values (@invoiceno, @kind, @dca, @sdca, @amount)",
                            new { invoiceno, kind = k.Item1, dca = i < dcas.Length ? dcas[i] : null, sdca = i < sdcas.Length ? sdcas[i] : null, amount = Number(amts, i) }, tx);
                    }
                }
                // Totals are computed from the stored rows: basic 10000, CGST 900, SGST 900,
                // transport 500 with GST 90 and charges 200 give an invoicevalue of 12590, and
                // deductions of 100 with an advance of 1000 leave a netamount of 11490.
                Db.Execute(
                    @"update supplierinvoices s set basicvalue = t.basic, cgsttotal = t.cgst, sgsttotal = t.sgst, igsttotal = t.igst,
                             invoicevalue = t.basic + t.cgst + t.sgst + t.igst + s.transportamount + s.transportgst + t.charges,
                             netamount = t.basic + t.cgst + t.sgst + t.igst + s.transportamount + s.transportgst + t.charges - t.deductions - s.advance
                      from (select coalesce(sum(amount), 0) as basic, coalesce(sum(round(amount * cgstpercent / 100, 2)), 0) as cgst,
                                   coalesce(sum(round(amount * sgstpercent / 100, 2)), 0) as sgst, coalesce(sum(round(amount * igstpercent / 100, 2)), 0) as igst,
                                   coalesce((select sum(amount) from supplierinvoicelines where invoiceno = @invoiceno and kind = 'Charge'), 0) as charges,
                                   coalesce((select sum(amount) from supplierinvoicelines where invoiceno = @invoiceno and kind = 'Deduction'), 0) as deductions
                            from supplierinvoiceitems where invoiceno = @invoiceno) t
                      where s.invoiceno = @invoiceno", new { invoiceno }, tx);
                // Marking the MRR invoiced in the same transaction drops it from GetMRRForUser and
                // makes a second SaveSupplierPOInvoice on it fail its MRR check.
                Db.Execute("update mrrs set invoiced = true where mrrno = @MRR", new { v.MRR }, tx);
                Start(SupplierInvoicing, "supplierinvoices", "invoiceno", invoiceno, v.CreatedBy, tx, next => BookSupplierInvoice(invoiceno, Approvals.Active, next));
                return invoiceno;
            });
        }

        /// <summary>An approved invoice takes transport and charges from their budgets and is left to pay; a returned or rejected one frees its MRR.</summary>
        private static int BookSupplierInvoice(string invoiceno, string result, NpgsqlTransaction tx)
        {
            var inv = Db.Single<SupplierPOInvoice>("select mrrno as mrr, cccode, transportdca, transportamount from supplierinvoices where invoiceno = @invoiceno", new { invoiceno }, tx);
            // Any result other than Active frees the MRR so it can be invoiced again, and leaves
            // the budgets untouched.
            if (result != Approvals.Active)
            {
                Db.Execute("update mrrs set invoiced = false where mrrno = @MRR", new { inv.MRR }, tx);
                return 0;
            }
            // The amount left to pay starts at netamount.
            Db.Execute("update supplierinvoices set balance = netamount where invoiceno = @invoiceno", new { invoiceno }, tx);
            var charges = Db.Query<OtherDeductionDetails>("select dcacode, amount from supplierinvoicelines where invoiceno = @invoiceno and kind = 'Charge'", new { invoiceno }, tx);
            // The stored charge lines are packed back into comma lists so SupplierChargedHeads can
            // be reused; amounts are written with the invariant culture, so no comma appears
            // inside a value that is later split on commas.
            var heads = SupplierChargedHeads(new SupplierPOInvoice
            {
                TransportDCA = inv.TransportDCA, TransportAmount = inv.TransportAmount,
                Otherchargedcas = string.Join(",", charges.Select(c => c.DCACode)), Otherchargeamounts = string.Join(",", charges.Select(c => c.Amount.ToString(System.Globalization.CultureInfo.InvariantCulture)))
            });
            foreach (var head in heads)
            {
                // Each head, transport included, is charged to the invoice's cost centre; item
                // amounts and taxes are not taken from any budget here.
                Consume(inv.CCCode, head.Key, head.Value, tx);
            }
            return 0;
        }

        /// <summary>
        /// The GST total adds the three stored totals, and vendorcode comes back as vendorid.
        /// </summary>
        private const string SupplierInvoiceColumns =
            @"select s.invoiceid, s.invoiceno, s.mrrno as mrr, s.pono, s.vendorcode as vendorid, v.vendorname, s.cccode, to_char(s.invoicedate, 'DD-Mon-YYYY') as invoicedate,
                     to_char(s.invoicemakingdate, 'DD-Mon-YYYY') as invoicemakingdate, s.vendorgst, s.companygst, s.gsttype, s.basicvalue, s.cgsttotal as invtotalcgstamt,
                     s.sgsttotal as invtotalsgstamt, s.igsttotal as invtotaligstamt, s.cgsttotal + s.sgsttotal + s.igsttotal as invgsttotal, s.transportdca, s.transportsubdca,
                     s.transportamount, s.invoicevalue, s.netamount, s.advance, s.status
              from supplierinvoices s join vendors v on v.vendorcode = s.vendorcode ";

        public List<SupplierPOInvoice> GetVerificationSupplierInvoice(int roleId, int empid)
        {
            return Db.Query<SupplierPOInvoice>(SupplierInvoiceColumns + "where s.invoiceno in (select recordid from pendingapprovals where moid = 308 and roleid = @roleId) order by s.invoiceid",
                new { roleId });
        }

        public SupplierPOInvoice GetSupplierInvoiceByNo(string invoiceNo)
        {
            SupplierPOInvoice inv = Db.Single<SupplierPOInvoice>(SupplierInvoiceColumns + "where s.invoiceno = @invoiceNo", new { invoiceNo }) ?? new SupplierPOInvoice();
            // One query serves both kinds, and the kind comes back in the vendortaxid column.
            const string lines = "select kind as vendortaxid, dcacode, subdcacode, amount from supplierinvoicelines where invoiceno = @invoiceNo and kind = @kind";
            inv.OtherChargeList = Db.Query<OtherDeductionDetails>(lines, new { invoiceNo, kind = "Charge" });
            inv.DeductionList = Db.Query<OtherDeductionDetails>(lines, new { invoiceNo, kind = "Deduction" });
            // The tax amounts are recomputed with SQL round on numeric values, which rounds half
            // away from zero.
            inv.MRRItemData = Db.Query<MRRItemData>(
                @"select i.itemcode, c.itemname, c.units, i.amount, i.cgstpercent, i.sgstpercent, i.igstpercent, round(i.amount * i.cgstpercent / 100, 2) as cgstamt,
                         round(i.amount * i.sgstpercent / 100, 2) as sgstamt, round(i.amount * i.igstpercent / 100, 2) as igstamt
                  from supplierinvoiceitems i join itemcodes c on c.itemcode = i.itemcode where i.invoiceno = @invoiceNo order by i.itemcode", new { invoiceNo });
            inv.ApprovedUser = Approvers(SupplierInvoicing, invoiceNo);
            return inv;
        }

        public string ApproveSupplierInvoice(SupplierPOInvoice invBusinessData)
        {
            var v = invBusinessData;
            // The decision runs outside a transaction, and the invoice is booked afterwards in its
            // own.
            string result = Decide(SupplierInvoicing, "supplierinvoices", "invoiceno", v.InvoiceNo, v.RoleId.ToString(), v.Action, v.ApprovalNote, v.CreatedBy);
            // Only final outcomes book the invoice or free its MRR; any other result leaves it
            // waiting.
            if (result == Approvals.Active || result == Approvals.Returned || result == Approvals.Rejected)
            {
                Db.InTransaction(tx => BookSupplierInvoice(v.InvoiceNo, result, tx));
            }
            return result;
        }
    }
}
