/*
 * Records vendor payments and serves the lookups the payment screens step through: payment access
 * and cost centres, payment types, vendors, POs, invoices and their tax lines. SavePayment checks
 * the amount against the chosen invoices' balances of the payment's kind, spreads it over them,
 * writes the payment and its per-invoice shares, and starts approval. When approval ends Active,
 * whether at once in Start or later through ApproveVendorPayment and Decide, Pay subtracts the
 * shares from the invoice tables. Balances are read from vendorpayables, while Pay writes to
 * sppoinvoices and supplierinvoices. BalanceColumn ties each payment type to the balance it
 * consumes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Vendor payments (moid 310) of invoices, retention, hold and advances, by bank or cash; see
    /// Database/95_purchase_payments.sql. InvoiceNos and PONumber come comma-separated.
    /// </summary>
    public partial class PurchaseBusinessLayer
    {
        /// <summary>
        /// GetVerificationVendorPayments writes 310 as a literal, so that query and this constant
        /// must agree.
        /// </summary>
        private const int VendorPaying = 310;

        /// <summary>Which balance of an invoice a payment type pays.</summary>
        private static string BalanceColumn(string payType)
        {
            // "Retention" maps to retentionbalance and "Hold" to holdbalance. Any other value,
            // including Invoice, Advance or null, maps to balance. Only these three names can come
            // out, which matters because callers splice the result into SQL.
            return payType == "Retention" ? "retentionbalance" : payType == "Hold" ? "holdbalance" : "balance";
        }

        /// <summary>Roles not tied to cost centres pay by bank, the others in cash from their cost centres.</summary>
        public PaymentAccess GetVendorPaymentCC(int roleid, int uid)
        {
            // A missing role or setting counts as "No". BankAccess and CashAccess are always
            // opposite, and only an exact "Yes" gives cash.
            string forCC = (string)Db.Scalar("select applicableforcc from userroles where roleid = @roleid", new { roleid }) ?? "No";
            // The cost centre list holds the user's assigned active centres. A user with no
            // assignments gets every active centre.
            return new PaymentAccess
            {
                BankAccess = forCC != "Yes", CashAccess = forCC == "Yes",
                UserCClist = Db.Query<DomainEntities.CostCenter>(
                    @"select cc_id, cc_code, cc_name from costcenters c where status = 'Active' and (cc_code in (select cc_code from usercostcenters where uid = @uid)
                      or not exists (select 1 from usercostcenters where uid = @uid)) order by cc_code", new { uid })
            };
        }

        public List<SPPOPaymentTypes> GetSPPOPaymentTypes(string vendorType)
        {
            // Every vendor type gets Invoice and Advance. Only "Service Provider" adds Retention
            // and Hold.
            var types = new List<SPPOPaymentTypes> { new SPPOPaymentTypes { Type = "Invoice", TypeDesc = "Invoice" }, new SPPOPaymentTypes { Type = "Advance", TypeDesc = "Advance" } };
            if (vendorType == "Service Provider")
            {
                types.Add(new SPPOPaymentTypes { Type = "Retention", TypeDesc = "Retention" });
                types.Add(new SPPOPaymentTypes { Type = "Hold", TypeDesc = "Hold" });
            }
            return types;
        }

        /// <summary>Vendors of the type with something of the kind to pay (open POs for an advance), at the cost centre unless null.</summary>
        public List<Vendor> GetSPPOPaymentVendorbyCC(string vendorType, string ccCode, string paymentType)
        {
            // @advance switches between branches: false checks payables with a positive balance of
            // the kind, and true checks open service POs or active supplier POs. The ::text cast
            // gives a null ccCode a type, so the "is null" test turns the cost centre filter off.
            // For example, "Hold" keeps vendors with holdbalance > 0.
            return Db.Query<Vendor>(
                @"select v.vendorcode, v.vendorname, v.type from vendors v where v.type = @vendorType and exists (
                    select 1 from vendorpayables p where p.vendorcode = v.vendorcode and (@ccCode::text is null or p.cccode = @ccCode) and @advance = false
                      and case @paymentType when 'Retention' then p.retentionbalance when 'Hold' then p.holdbalance else p.balance end > 0
                    union all
                    select 1 from sppos s where s.vendorcode = v.vendorcode and s.status = 'Active' and s.postatus = 'Open' and @advance and (@ccCode::text is null or s.cccode = @ccCode)
                    union all
                    select 1 from supplierpos s where s.vendorcode = v.vendorcode and s.status = 'Active' and @advance and (@ccCode::text is null or s.cccode = @ccCode))
                  order by v.vendorname", new { vendorType, ccCode, paymentType, advance = paymentType == "Advance" });
        }

        public List<Vendor> GetSPPOPaymentVendor(string vendorType, string paymentType)
        {
            // A null cost centre lists vendors across all centres.
            return GetSPPOPaymentVendorbyCC(vendorType, null, paymentType);
        }

        public List<PONumbers> GetPOForPayment(string vendorCode, string vendorType, string paymentType)
        {
            return GetPOForCashPayment(vendorCode, vendorType, null, paymentType);
        }

        /// <summary>The vendor's POs with something of the kind to pay (open POs for an advance).</summary>
        public List<PONumbers> GetPOForCashPayment(string vendorCode, string vendorType, string ccCode, string paymenttype)
        {
            // An advance lists POs from both PO tables, with the union sorted as a whole.
            // Otherwise POs come from payables with a positive balance of the kind, and distinct
            // removes repeats from several invoices on one PO.
            return Db.Query<PONumbers>(paymenttype == "Advance"
                ? @"select sppono, sppono || ' (' || cccode || ')' as spponodesc from sppos where vendorcode = @vendorCode and status = 'Active' and postatus = 'Open' and (@ccCode::text is null or cccode = @ccCode)
                    union all select pono, pono || ' (' || cccode || ')' from supplierpos where vendorcode = @vendorCode and status = 'Active' and (@ccCode::text is null or cccode = @ccCode) order by 1"
                : @"select distinct pono as sppono, pono || ' (' || cccode || ')' as spponodesc from vendorpayables where vendorcode = @vendorCode and (@ccCode::text is null or cccode = @ccCode)
                    and case @paymenttype when 'Retention' then retentionbalance when 'Hold' then holdbalance else balance end > 0 order by 1",
                new { vendorCode, ccCode, paymenttype });
        }

        public List<Vendor> GetPendingVendorsForPayment(string vendorType, string ccCode, string transtype)
        {
            // Empty text becomes null so that no cost centre filter applies. The payment type is
            // fixed to Invoice, so only the ordinary balance counts.
            return GetSPPOPaymentVendorbyCC(vendorType, string.IsNullOrEmpty(ccCode) ? null : ccCode, "Invoice");
        }

        /// <summary>The invoices of the POs with their balance of the kind (Balance carries it for retention and hold too).</summary>
        public List<SPPOInvoice> GetInvoiceDataForPayment(string vendorCode, string poNo, string payType)
        {
            // pos is matched with any(), so several POs are handled in one call. The returned
            // balance is the one for payType, and the invoices come back oldest first.
            return Db.Query<SPPOInvoice>(
                @"select p.invoiceno, p.invoiceno || ' (' || p.vendorinvoiceno || ')' as invoicenodesc, p.vendorinvoiceno as sppoinvoiceno, p.pono as sppono, p.vendorcode, v.vendorname,
                         p.cccode, p.dcacode, to_char(p.invoicedate, 'DD-Mon-YYYY') as sppoinvoicedate, p.netamount, p.retentionbalance, p.holdbalance,
                         case @payType when 'Retention' then p.retentionbalance when 'Hold' then p.holdbalance else p.balance end as balance
                  from vendorpayables p join vendors v on v.vendorcode = p.vendorcode
                  where p.vendorcode = @vendorCode and p.pono = any(@pos) and case @payType when 'Retention' then p.retentionbalance when 'Hold' then p.holdbalance else p.balance end > 0
                  order by p.invoicedate, p.invoiceno", new { vendorCode, pos = List(poNo), payType });
        }

        public List<SPPOInvoice> GetPOInvoiceForPayment(string vendor, string po, string type)
        {
            return GetInvoiceDataForPayment(vendor, po, type);
        }

        /// <summary>"ThirdParty" or "Direct": how the supplier PO is paid (service POs are paid directly).</summary>
        public string CheckSupplierPOType(string tempPO)
        {
            // A missing PO makes Scalar return null and a null paymenttype is coalesced, so both
            // read as "Direct".
            return (string)Db.Scalar("select coalesce(paymenttype, 'Direct') from supplierpos where pono = @tempPO", new { tempPO }) ?? "Direct";
        }

        /// <summary>An invoice's GST ("GST"), other charges ("Other") and deductions ("Deduction").</summary>
        public List<InvoiceTaxDeductionDetails> GetInvoiceTaxDeduction(string invoiceNo)
        {
            // Unions three sources. Service PO invoice lines map Tax to GST, Charge to Other and
            // any other kind to Deduction. A supplier invoice contributes one GST row summing its
            // CGST, SGST, IGST and transport GST, for example 9 + 9 + 0 + 2 = 20. Supplier invoice
            // lines map Charge to Other and anything else to Deduction. Balance starts equal to
            // amount.
            return Db.Query<InvoiceTaxDeductionDetails>(
                @"select l.invoiceno, i.cccode, l.dcacode, l.subdcacode, l.taxno, l.taxtype, case l.kind when 'Tax' then 'GST' when 'Charge' then 'Other' else 'Deduction' end as type,
                         l.amount, l.amount as balance
                  from sppoinvoicelines l join sppoinvoices i on i.invoiceno = l.invoiceno where l.invoiceno = @invoiceNo
                  union all
                  select s.invoiceno, s.cccode, null, null, s.vendorgst, 'GST', 'GST', s.cgsttotal + s.sgsttotal + s.igsttotal + s.transportgst, s.cgsttotal + s.sgsttotal + s.igsttotal + s.transportgst
                  from supplierinvoices s where s.invoiceno = @invoiceNo
                  union all
                  select l.invoiceno, s.cccode, l.dcacode, l.subdcacode, null, null, case l.kind when 'Charge' then 'Other' else 'Deduction' end, l.amount, l.amount
                  from supplierinvoicelines l join supplierinvoices s on s.invoiceno = l.invoiceno where l.invoiceno = @invoiceNo", new { invoiceNo });
        }

        public List<DomainEntities.BankDetails> GetBankDetails()
        {
            return Db.Query<DomainEntities.BankDetails>("select bankid, bankname || ' ' || accountno as bankname from bankdetails where status = 'Active' order by bankname");
        }

        public List<DomainEntities.CostCenter> GetVendorPaymentOtherCC(string currentCC)
        {
            // coalesce keeps a null currentCC from turning the comparison null, which would filter
            // out every centre.
            return Db.Query<DomainEntities.CostCenter>("select cc_id, cc_code, cc_name from costcenters where status = 'Active' and cc_code <> coalesce(@currentCC, '') order by cc_code", new { currentCC });
        }

        public string SaveNewSPPOInvoicePayment(SPPOInvoicePayment invoicePayment)
        {
            return SavePayment(invoicePayment, "Invoice");
        }

        public string SaveNewSPPOAdvancePayment(SPPOInvoicePayment invoicePayment)
        {
            return SavePayment(invoicePayment, "Advance");
        }

        /// <summary>
        /// Supplier advances go through the same path and payment type as service PO advances.
        /// </summary>
        public string SaveNewSupplierAdvancePayment(SPPOInvoicePayment invoicePayment)
        {
            return SavePayment(invoicePayment, "Advance");
        }

        /// <summary>An invoice payment made by a term loan's agency (LoanNo, Agency).</summary>
        public string SaveInvThirdPartyPayment(SPPOInvoicePayment invoicePayment)
        {
            // Setting BankorCash first means SavePayment stores "ThirdParty" instead of deriving
            // Bank or Cash from BankId.
            invoicePayment.BankorCash = "ThirdParty";
            return SavePayment(invoicePayment, "Invoice");
        }

        public List<TLLoans> GetTermloanForPayment()
        {
            // coalesce stops a null agency number from nulling the whole label, since || with null
            // yields null.
            return Db.Query<TLLoans>("select loanno, loanno || ' (' || coalesce(agencyno, '') || ')' as loannodesc from termloans where status = 'Active' order by loanno");
        }

        public List<TLAgency> GetAgencybyTermloan(string loanno)
        {
            return Db.Query<TLAgency>(
                "select a.agencyid as agencycode, a.agencyname as agencydesc from termloans l join termloanagencies a on a.agencyid = l.agencyno where l.loanno = @loanno", new { loanno });
        }

        public string SaveNewSPPORetentionPayment(SPPOInvoicePayment invoicePayment)
        {
            return SavePayment(invoicePayment, "Retention");
        }

        public string SaveNewSPPOHoldPayment(SPPOInvoicePayment invoicePayment)
        {
            return SavePayment(invoicePayment, "Hold");
        }

        /// <summary>
        /// A payment waiting for approval. For invoices (and their retention or hold) the amount is spread over the selected
        /// invoices (InvoiceNos) in order, each up to its balance; more than their balances together is refused.
        /// </summary>
        private static string SavePayment(SPPOInvoicePayment p, string payType)
        {
            decimal amount = Dec(p.TransactionAmount);
            string[] invoices = List(p.InvoiceNos);
            return Db.InTransaction(tx =>
            {
                // Holds the (invoice, share) pairs that become vendorpaymentinvoices rows.
                // Advances leave it empty.
                var shares = new List<Tuple<string, decimal>>();
                if (payType != "Advance")
                {
                    decimal left = amount;
                    foreach (string invoice in invoices)
                    {
                        // Reads the vendor's balance of this kind for each invoice. A missing
                        // invoice counts as 0.
                        decimal balance = Convert.ToDecimal(Db.Scalar("select " + BalanceColumn(payType) + " from vendorpayables where invoiceno = @invoice and vendorcode = @VendorCode",
                            new { invoice, p.VendorCode }, tx) ?? 0m);
                        // Each invoice takes up to its balance in the given order. 150 over
                        // balances of 100 and 80 gives shares of 100 and 50, leaving 0. An amount
                        // of 200 would leave 20 and be refused.
                        decimal share = Math.Min(balance, left);
                        if (share > 0)
                        {
                            shares.Add(Tuple.Create(invoice, share));
                        }
                        left -= share;
                    }
                    // Also refuses zero or negative amounts and, for a positive amount, an empty
                    // invoice list. The refusal returns before any insert.
                    if (left > 0 || amount <= 0)
                    {
                        return "Amount exceeds the balance";
                    }
                }
                // The reference is the payment row count plus one, so 41 existing payments give
                // "VP/42".
                long n = (long)Db.Scalar("select count(*) + 1 from vendorpayments", null, tx);
                string refno = "VP/" + n;
                // The payment is stored with status '0' until Start sets it. An explicit
                // BankorCash wins; otherwise it is Cash without a BankId and Bank with one. A null
                // date falls back to current_date.
                Db.Execute(
                    @"insert into vendorpayments (transactionrefno, vendorcode, vendortype, paytype, bankorcash, pono, bankid, modeofpay, number, transactiondate, amount,
                                                  cccode, othercccode, cashtransmode, remarks, loanno, agency, roleid, status, createdby)
                      values (@refno, @VendorCode, @VendorType, @payType, @bankorcash, @PONumber, @bank, @ModeofPay, @Number, coalesce(@date, current_date), @amount,
                              @CCCode, @OtherCCCode, @CashTransMode, @Remarks, @LoanNo, @Agency, @Roleid, '0', @Createdby)",
                    new
                    {
                        refno, p.VendorCode, p.VendorType, payType, bankorcash = p.BankorCash ?? (string.IsNullOrEmpty(p.BankId) ? "Cash" : "Bank"), p.PONumber,
                        bank = string.IsNullOrEmpty(p.BankId) ? (int?)null : Convert.ToInt32(p.BankId), p.ModeofPay, p.Number, date = Date(p.TransactionDate), amount,
                        p.CCCode, p.OtherCCCode, p.CashTransMode, p.Remarks, p.LoanNo, p.Agency, p.Roleid, p.Createdby
                    }, tx);
                foreach (var share in shares)
                {
                    Db.Execute("insert into vendorpaymentinvoices (transactionrefno, invoiceno, amount) values (@refno, @invoice, @amount)",
                        new { refno, invoice = share.Item1, amount = share.Item2 }, tx);
                }
                // Pay is passed as onActive, so balances drop here only if the payment is Active
                // at once. Otherwise ApproveVendorPayment applies them on final approval.
                Start(VendorPaying, "vendorpayments", "transactionrefno", refno, p.Createdby, tx, next => Pay(refno, next));
                // Success returns the new reference, while a refusal returns the message text, so
                // callers must tell the two apart.
                return refno;
            });
        }

        /// <summary>An approved payment comes off its invoices' balances of its kind.</summary>
        private static void Pay(string refno, NpgsqlTransaction tx)
        {
            // The payment type is read back from the stored payment. Advances have no share rows,
            // so the updates below change nothing for them.
            string column = BalanceColumn((string)Db.Scalar("select paytype from vendorpayments where transactionrefno = @refno", new { refno }, tx));
            // The ordinary balance is reduced in both invoice tables, while retention and hold
            // exist only for service PO invoices.
            foreach (string table in column == "balance" ? new[] { "sppoinvoices", "supplierinvoices" } : new[] { "sppoinvoices" })
            {
                // update ... from joins each invoice to its share row for this reference and
                // subtracts that share's amount.
                Db.Execute(
                    "update " + table + " i set " + column + " = i." + column + @" - v.amount from vendorpaymentinvoices v where v.invoiceno = i.invoiceno and v.transactionrefno = @refno",
                    new { refno }, tx);
            }
        }

        /// <summary>
        /// paytype and bankorcash are selected under two aliases each so both property names fill.
        /// The left join keeps cash payments with no bank, while the inner join drops payments
        /// whose vendor row is missing.
        /// </summary>
        private const string PaymentColumns =
            @"select p.transactionrefno, p.vendorcode, v.vendorname, v.vendorname as name, p.vendortype, p.paytype as paymenttype, p.paytype, p.bankorcash as transactiontype,
                     p.bankorcash, p.pono as ponumber, p.bankid::text as bankid, b.bankname, p.modeofpay, p.number, to_char(p.transactiondate, 'DD-Mon-YYYY') as transactiondate,
                     p.amount::text as transactionamount, p.cccode, p.othercccode, p.loanno, p.agency, coalesce(p.cashtransmode, 0) as cashtransmode, p.status, p.createdby
              from vendorpayments p join vendors v on v.vendorcode = p.vendorcode left join bankdetails b on b.bankid = p.bankid ";

        public List<SPPOInvoicePayment> GetVerificationVendorPayments(int userRoleId)
        {
            // Lists only payments pending at this role, oldest first. Unlike the master grids,
            // returned records are not included.
            return Db.Query<SPPOInvoicePayment>(PaymentColumns +
                "where p.transactionrefno in (select recordid from pendingapprovals where moid = 310 and roleid = @userRoleId) order by p.createddate", new { userRoleId });
        }

        /// <summary>A payment with its invoices and its remarks trail (the payment's remark, then each decision's, joined by "||").</summary>
        public SPPOInvoicePayment GetVerificationVendorPaybyRefno(string refno, string transtype, string vendorcode)
        {
            // A missing payment yields an empty object rather than null.
            SPPOInvoicePayment pay = Db.Single<SPPOInvoicePayment>(PaymentColumns + "where p.transactionrefno = @refno", new { refno }) ?? new SPPOInvoicePayment();
            // Balance here carries the amount allocated to the invoice by this payment, not what
            // the invoice still owes.
            pay.InvoiceData = Db.Query<SPPOInvoice>(
                @"select i.invoiceno, p.vendorinvoiceno as sppoinvoiceno, p.pono as sppono, p.cccode, p.netamount, i.amount as balance
                  from vendorpaymentinvoices i join vendorpayables p on p.invoiceno = i.invoiceno where i.transactionrefno = @refno order by i.invoiceno", new { refno });
            string remarks = (string)Db.Scalar("select remarks from vendorpayments where transactionrefno = @refno", new { refno });
            // Null parts are dropped before joining. Remark "urgent" with note "ok" gives
            // "urgent||ok", and a single part gives no separator.
            pay.Remarks = string.Join("||", new[] { remarks, ApprovalNote(VendorPaying, refno) }.Where(s => s != null));
            return pay;
        }

        public string ApproveVendorPayment(SPPOInvoicePayment data)
        {
            var d = data;
            // Pay runs only when this decision makes the payment Active, taking its shares off the
            // invoice balances in the same transaction. Roleid is turned to text here and back to
            // int inside Decide.
            return Decide(VendorPaying, "vendorpayments", "transactionrefno", d.TransactionRefNo, d.Roleid.ToString(), d.Action, d.ApprovalNote, d.Createdby, tx => Pay(d.TransactionRefNo, tx));
        }
    }
}
