/*
 * Lets a vendor's open service POs be picked and invoiced, and carries the invoices through
 * approval. A new invoice is checked against the PO balance, numbered from its generated id, given
 * its tax, charge and deduction lines, and started under SPPOInvoicing. SaveInvoiceLines
 * recomputes the header totals in SQL from the stored lines on both save paths. BookInvoice is
 * handed to Start and Decide as the step that takes the basic value off the PO balance and charges
 * tax and charge heads to the cost centre's budget. A returned invoice is edited, its lines are
 * rewritten, and it is submitted again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>Service invoices against service POs (moid 298, recordid = invoice number "SPINV/n"); see Database/92_purchase_orders.sql.</summary>
    public partial class PurchaseBusinessLayer
    {
        /// <summary>
        /// The same id is also written as the literal 298 in the SQL of GetVerificationSPPOInvoice.
        /// </summary>
        private const int SPPOInvoicing = 298;

        public List<PONumbers> GetPOForSPPOInvoice(string vendorCode)
        {
            // Only Active, Open POs with a positive balance are offered; the description appends
            // the balance, so a PO with balance 5000 shows its number followed by " (balance
            // 5000)".
            return Db.Query<PONumbers>(
                "select sppono, sppono || ' (balance ' || balance || ')' as spponodesc from sppos where vendorcode = @vendorCode and status = 'Active' and postatus = 'Open' and balance > 0 order by sppoid",
                new { vendorCode });
        }

        public PODetails GetPODetailsForSPPOInvoice(string pNo)
        {
            // The joins are inner, so a PO whose vendor or cost centre row is missing returns no
            // details.
            return Db.Single<PODetails>(
                @"select p.sppono, p.balance, p.cccode, p.dcacode, p.subdcacode, v.vendorname, to_char(p.sppostartdate, 'DD-Mon-YYYY') as postartdate,
                         c.cc_type as cctype, c.cc_subtype as ccsubtype
                  from sppos p join vendors v on v.vendorcode = p.vendorcode join costcenters c on c.cc_code = p.cccode where p.sppono = @pNo", new { pNo });
        }

        /// <summary>The account heads a tax can be booked to: those the cost centre has a budget for this year.</summary>
        public List<DomainEntities.DCA> GetSPPOInvTaxDCA(string ccCode, string taxType, string invdate)
        {
            // Tax heads come from GetDCAByCCForSPPO for the cost centre alone, so they match the
            // list for other deductions.
            return GetDCAByCCForSPPO(ccCode);
        }

        public List<DomainEntities.DCA> GetSPPOInvOtherDeductionDCA(string ccCode, string taxType, string invdate)
        {
            // The same cost-centre list as for taxes.
            return GetDCAByCCForSPPO(ccCode);
        }

        /// <summary>The heads charged besides the PO's own: each tax's and other charge's head with its amount.</summary>
        private static Dictionary<string, decimal> ChargedHeads(SPPOInvoice i)
        {
            // Deductions are not included. Amounts are summed per head, so a tax of 100 and a
            // charge of 50 on the same head give 150 for that head.
            var heads = new Dictionary<string, decimal>();
            foreach (var pair in new[] { Tuple.Create(i.Taxdcas, i.Taxamounts), Tuple.Create(i.Otherchargedcas, i.Otherchargeamounts) })
            {
                string[] dcas = List(pair.Item1), amounts = List(pair.Item2);
                for (int k = 0; k < dcas.Length; k++)
                {
                    // A blank head is skipped together with its amount.
                    if (dcas[k] != "")
                    {
                        heads[dcas[k]] = (heads.ContainsKey(dcas[k]) ? heads[dcas[k]] : 0) + Number(amounts, k);
                    }
                }
            }
            return heads;
        }

        /// <summary>"Sufficient", or the first tax or charge head whose budget can't take its amount.</summary>
        public string CheckSPPOInvoiceBudget(SPPOInvoice sir)
        {
            // Only tax and charge heads are checked here; the PO's own head and the basic value
            // are not.
            return BudgetFor(sir.CCCode, ChargedHeads(sir));
        }

        /// <summary>Stores the invoice's taxes, charges and deductions and works out its totals.</summary>
        private static void SaveInvoiceLines(string invoiceno, SPPOInvoice i, NpgsqlTransaction tx)
        {
            // Existing lines are deleted first, so saving again after an edit replaces them
            // instead of adding duplicates.
            Db.Execute("delete from sppoinvoicelines where invoiceno = @invoiceno", new { invoiceno }, tx);
            // Only taxes carry a type and a tax number; charges and deductions pass null for both.
            var kinds = new[]
            {
                new { Kind = "Tax", Types = i.Taxtypes, Dcas = i.Taxdcas, Sdcas = i.Taxsdcas, Nos = i.Taxnos, Amounts = i.Taxamounts },
                new { Kind = "Charge", Types = (string)null, Dcas = i.Otherchargedcas, Sdcas = i.Otherchargesdcas, Nos = (string)null, Amounts = i.Otherchargeamounts },
                new { Kind = "Deduction", Types = (string)null, Dcas = i.Deductiondcas, Sdcas = i.Deductionsdcas, Nos = (string)null, Amounts = i.Deductionamounts }
            };
            foreach (var k in kinds)
            {
                string[] types = List(k.Types), dcas = List(k.Dcas), sdcas = List(k.Sdcas), nos = List(k.Nos), amounts = List(k.Amounts);
                // The amounts list drives the loop. A shorter parallel list gives null at the
                // missing positions, and entries beyond the amounts are dropped.
                for (int n = 0; n < amounts.Length; n++)
                {
                    // A tax keeps the type it was given. A deduction with no type takes the tax
                    // type linked to its head through dcas and typeoftaxes. A charge stays null,
                    // because the subquery only matches when the kind is Deduction.
                    Db.Execute(
                        @"insert into sppoinvoicelines (invoiceno, kind, taxtype, dcacode, subdcacode, taxno, amount) values (@invoiceno, @kind, coalesce(@type,
                          (select t.typeoftaxname from dcas d join typeoftaxes t on t.typeoftaxid = d.typeoftaxid where d.dcacode = @dca and @kind = 'Deduction')), @dca, @sdca, @no, @amount)",
                        new
                        {
                            invoiceno, kind = k.Kind, type = n < types.Length ? types[n] : null, dca = n < dcas.Length ? dcas[n] : null,
                            sdca = n < sdcas.Length ? sdcas[n] : null, no = n < nos.Length ? nos[n] : null, amount = Number(amounts, n)
                        }, tx);
                }
            }
            // For example, basic 1000, tax 180, charge 20, deduction 50, retention 50, hold 0 and
            // advance 100 give an invoicevalue of 1200 and a netamount of 1000.
            Db.Execute(
                @"update sppoinvoices set invoicevalue = sppobasicvalue + coalesce((select sum(amount) from sppoinvoicelines where invoiceno = @invoiceno and kind in ('Tax', 'Charge')), 0),
                         netamount = sppobasicvalue + coalesce((select sum(case kind when 'Deduction' then -amount else amount end) from sppoinvoicelines where invoiceno = @invoiceno), 0)
                                     - retention - hold - advance
                  where invoiceno = @invoiceno", new { invoiceno }, tx);
        }

        /// <summary>A new invoice waiting for approval, when its basic value is within the PO's balance.</summary>
        public string SaveNewSPPOInvoice(SPPOInvoice sir)
        {
            var i = sir;
            return Db.InTransaction(tx =>
            {
                // The PO must be Active and Open, and a basic value equal to the balance is still
                // accepted.
                var po = Db.Single<SPPO>("select cccode, dcacode, subdcacode, vendorcode, balance from sppos where sppono = @SPPONo and status = 'Active' and postatus = 'Open'", new { i.SPPONo }, tx);
                if (po == null || (decimal)po.Balance < i.SPPOBasicValue)
                {
                    return "Invoice value exceeds the PO balance";
                }
                // The invoice is inserted with status '0'. Its number depends on the generated
                // invoiceid, so it is written by the update after the insert; for example, id 42
                // gives "SPINV/42".
                int id = (int)Db.Scalar(
                    @"insert into sppoinvoices (sppono, vendorcode, cccode, dcacode, subdcacode, sppoinvoiceno, sppoinvoicedate, sppoinvoicemakingdate, sppobasicvalue, retention, hold,
                                                advance, description, vendorgst, companygst, gsttype, taxapplicable, roleid, status, createdby)
                      values (@SPPONo, @VendorCode, @CCCode, @DCACode, @SubDcaCode, @SPPOInvoiceNo, @date, @making, @SPPOBasicValue, @Retention, @Hold,
                              @Advance, @Description, @VendorGST, @CompanyGST, @GSTType, @TaxApplicable, @RoleId, '0', @CreatedBy) returning invoiceid",
                    new
                    {
                        i.SPPONo, po.VendorCode, po.CCCode, po.DCACode, SubDcaCode = po.SubDcaCode, i.SPPOInvoiceNo, date = Date(i.SPPOInvoiceDate),
                        making = Date(i.SPPOInvoiceMakingDate) ?? DateTime.Today, i.SPPOBasicValue, i.Retention, i.Hold, i.Advance, i.Description, i.VendorGST, i.CompanyGST,
                        i.GSTType, i.TaxApplicable, i.RoleId, i.CreatedBy
                    }, tx);
                string invoiceno = "SPINV/" + id;
                Db.Execute("update sppoinvoices set invoiceno = @invoiceno where invoiceid = @id", new { invoiceno, id }, tx);
                // Lines are saved only after the number exists, because they are keyed by it.
                SaveInvoiceLines(invoiceno, i, tx);
                // BookInvoice receives the transaction that Start hands to the callback, not the
                // outer tx.
                Start(SPPOInvoicing, "sppoinvoices", "invoiceno", invoiceno, i.CreatedBy, tx, next => BookInvoice(invoiceno, next));
                return invoiceno;
            });
        }

        /// <summary>An approved invoice comes off the PO's balance and its taxes and charges off their budgets; what is left is to pay.</summary>
        private static void BookInvoice(string invoiceno, NpgsqlTransaction tx)
        {
            // Booking reads the stored invoice, so it uses the saved values and totals rather than
            // what the request sent.
            var inv = Db.Single<SPPOInvoice>("select sppono, cccode, sppobasicvalue, netamount, retention, hold from sppoinvoices where invoiceno = @invoiceno", new { invoiceno }, tx);
            // The PO balance is reduced only here, at booking, and not when the invoice is saved.
            Db.Execute("update sppos set balance = balance - @SPPOBasicValue where sppono = @SPPONo", new { inv.SPPOBasicValue, inv.SPPONo }, tx);
            // The amounts still to pay start at the net amount, the retention and the hold.
            Db.Execute("update sppoinvoices set balance = netamount, retentionbalance = retention, holdbalance = hold where invoiceno = @invoiceno", new { invoiceno }, tx);
            // Budget is used per head for taxes and charges only; blank heads and deductions are
            // left out.
            foreach (var head in Db.Query<OtherDeductionDetails>(
                "select dcacode, sum(amount) as amount from sppoinvoicelines where invoiceno = @invoiceno and kind in ('Tax', 'Charge') and dcacode <> '' group by dcacode", new { invoiceno }, tx))
            {
                Consume(inv.CCCode, head.DCACode, head.Amount, tx);
            }
        }

        /// <summary>
        /// Shared select for invoice reads. invoicenodesc repeats the invoice number, and the inner
        /// joins require the vendor and cost centre rows to exist.
        /// </summary>
        private const string SPPOInvoiceColumns =
            @"select i.invoiceid, i.invoiceno, i.invoiceno as invoicenodesc, i.sppono, i.vendorcode, v.vendorname, i.cccode, c.cc_name as ccname, i.dcacode,
                     i.subdcacode, i.sppoinvoiceno, to_char(i.sppoinvoicedate, 'DD-Mon-YYYY') as sppoinvoicedate,
                     to_char(i.sppoinvoicemakingdate, 'DD-Mon-YYYY') as sppoinvoicemakingdate, i.sppobasicvalue, i.invoicevalue, i.netamount, i.retention,
                     i.hold, i.advance, i.description, i.vendorgst, i.companygst, i.gsttype, i.taxapplicable, i.balance, i.retentionbalance, i.holdbalance,
                     i.status, i.roleid, i.createdby
              from sppoinvoices i join vendors v on v.vendorcode = i.vendorcode join costcenters c on c.cc_code = i.cccode ";

        public List<SPPOInvoice> GetVerificationSPPOInvoice(int roleid, int uid)
        {
            // Also lists Returned invoices whose stored roleid is this role, so they can be edited
            // and submitted again.
            return Db.Query<SPPOInvoice>(SPPOInvoiceColumns +
                @"where i.invoiceno in (select recordid from pendingapprovals where moid = 298 and roleid = @roleid)
                     or (i.status = 'Returned' and i.roleid = @roleid) order by i.invoiceid", new { roleid });
        }

        public SPPOInvoice GetSPPOInvoiceByNo(string invoiceNo)
        {
            // An unknown number gives an empty invoice, and the line and approver lists are still
            // filled from queries on that number.
            SPPOInvoice inv = Db.Single<SPPOInvoice>(SPPOInvoiceColumns + "where i.invoiceno = @invoiceNo", new { invoiceNo }) ?? new SPPOInvoice();
            // One query serves all three kinds; the kind comes back under the vendortaxid alias.
            const string lines = "select kind as vendortaxid, taxtype, dcacode, subdcacode, taxno, amount from sppoinvoicelines where invoiceno = @invoiceNo and kind = @kind";
            inv.TaxList = Db.Query<InvoiceTaxDetails>(lines, new { invoiceNo, kind = "Tax" });
            inv.OtherChargeList = Db.Query<OtherDeductionDetails>(lines, new { invoiceNo, kind = "Charge" });
            inv.DeductionList = Db.Query<OtherDeductionDetails>(lines, new { invoiceNo, kind = "Deduction" });
            inv.ApprovedUser = Approvers(SPPOInvoicing, invoiceNo);
            return inv;
        }

        public string ApproveSPPOInvoice(SPPOInvoice po)
        {
            // The action is the decision, and the same BookInvoice callback as at submission is
            // passed along.
            return Decide(SPPOInvoicing, "sppoinvoices", "invoiceno", po.InvoiceNo, po.RoleId.ToString(), po.Action, po.ApprovalNote, po.CreatedBy, tx => BookInvoice(po.InvoiceNo, tx));
        }

        /// <summary>Edits a returned invoice (values, taxes, charges, deductions) and submits it again.</summary>
        public string UpdateSPPOInvoice(SPPOInvoice po)
        {
            var i = po;
            return Db.InTransaction(tx =>
            {
                // Only an invoice in Returned status can be edited; any other invoice gets the
                // message and nothing is written.
                object sppono = Db.Scalar("select sppono from sppoinvoices where invoiceno = @InvoiceNo and status = 'Returned'", new { i.InvoiceNo }, tx);
                if (sppono == null)
                {
                    return "Invoice not returned";
                }
                if (Convert.ToDecimal(Db.Scalar("select balance from sppos where sppono = @sppono", new { sppono }, tx)) < i.SPPOBasicValue)
                {
                    return "Invoice value exceeds the PO balance";
                }
                // The invoice number, date and description keep their old values when null is
                // sent, while the basic value, retention, hold and advance are always overwritten.
                Db.Execute(
                    @"update sppoinvoices set sppoinvoiceno = coalesce(@SPPOInvoiceNo, sppoinvoiceno), sppoinvoicedate = coalesce(@date, sppoinvoicedate), sppobasicvalue = @SPPOBasicValue,
                             retention = @Retention, hold = @Hold, advance = @Advance, description = coalesce(@Description, description) where invoiceno = @InvoiceNo",
                    new { i.SPPOInvoiceNo, date = Date(i.SPPOInvoiceDate), i.SPPOBasicValue, i.Retention, i.Hold, i.Advance, i.Description, i.InvoiceNo }, tx);
                // The lines are replaced and the totals recomputed from the new values.
                SaveInvoiceLines(i.InvoiceNo, i, tx);
                // Approval starts again under SPPOInvoicing with the same booking callback.
                Start(SPPOInvoicing, "sppoinvoices", "invoiceno", i.InvoiceNo, i.CreatedBy, tx, next => BookInvoice(i.InvoiceNo, next));
                return "Submitted";
            });
        }
    }
}
