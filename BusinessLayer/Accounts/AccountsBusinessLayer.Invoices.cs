/*
 * Moves three kinds of record through approval: general payment invoices in gpinvoices, general
 * invoices in generalinvoices, and their cash or bank payments in generalinvoicepayments. Each
 * save inserts within a transaction, calls Approvals.Start with the record key and writes the
 * returned status back to the row. Reads share select texts, and single-record reads splice in
 * Trail, which folds the approval history into one string. A general invoice's balance decides
 * whether GetGeneralInvoice offers it for payment.
 */
using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// General payment invoices (master operation 1308, keyed by invoiceno), general invoices (1310) and their payments by
    /// cash (1312) or bank (1314), keyed by transactionrefno. Approval trails read "role:by:remarks||...".
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>
        /// The select texts and verification joins repeat 1308 to 1314 as literals, so these
        /// constants must stay in step with them.
        /// </summary>
        private const int GeneralPaymentInvoiceOperation = 1308;
        private const int GeneralInvoiceOperation = 1310;
        private const int GenInvCashPayment = 1312;
        private const int GenInvBankPayment = 1314;

        private static string Trail(string moids, string recordSql)
        {
            // Each history row becomes role:by:remarks, with the role name falling back to the
            // role id and nulls to ''. Rows are joined with '||' in historyid order, for example
            // "Manager:u1:ok||Head:u2:", and no history gives ''. moids and recordSql are
            // concatenated into the SQL text.
            return "(select coalesce(string_agg(coalesce(r.rolename, h.roleid::text) || ':' || coalesce(h.createdby, '') || ':' || coalesce(h.remarks, ''), '||' order by h.historyid), '')"
                + " from approvalhistory h left join userroles r on r.roleid = h.roleid where h.moid in (" + moids + ") and h.recordid = " + recordSql + ")";
        }

        public List<CostCenter> GetCostCenterbySubTypeForGPInvoice(string subType)
        {
            return Db.Query<CostCenter>("select cc_id, cc_code, cc_name from costcenters where status = 'Active' and cc_subtype = @subType order by cc_code", new { subType });
        }

        /// <summary>A new invoice (no InvoiceNo) is saved; a returned one is corrected; either goes for approval.</summary>
        public string InsertUpdateGenPayInvoice(GeneralPaymentInvoice g)
        {
            return Db.InTransaction(tx =>
            {
                // values serves both the insert and the correction. An empty InvoiceDate stores
                // null; anything else goes through DateTime.Parse, so a malformed date throws
                // before any SQL runs.
                var values = new
                {
                    g.CCType, g.CCSubType, g.CCCode, g.DCA, g.CreditSubDCA, g.DebitSubDCA, g.PartyName,
                    date = string.IsNullOrEmpty(g.InvoiceDate) ? (DateTime?)null : DateTime.Parse(g.InvoiceDate), g.Remarks, g.InvoiceAmount, g.GSTNo, g.Createdby, g.InvoiceNo
                };
                string invoiceno = g.InvoiceNo;
                if (string.IsNullOrEmpty(invoiceno))
                {
                    // A new row has no number yet, so the key becomes 'GPI' followed by the
                    // returned id; for example, id 42 gives GPI42.
                    invoiceno = "GPI" + Db.Scalar(
                        @"insert into gpinvoices (cctype, ccsubtype, cccode, dca, creditsubdca, debitsubdca, partyname, invoicedate, remarks, invoiceamount, gstno, status, createdby)
                          values (@CCType, @CCSubType, @CCCode, @DCA, @CreditSubDCA, @DebitSubDCA, @PartyName, @date, @Remarks, @InvoiceAmount, @GSTNo, '0', @Createdby) returning id",
                        values, tx);
                }
                else if (Db.Execute(
                    @"update gpinvoices set dca = @DCA, creditsubdca = @CreditSubDCA, debitsubdca = @DebitSubDCA, partyname = @PartyName, remarks = @Remarks,
                             invoiceamount = @InvoiceAmount, gstno = @GSTNo where invoiceno = @InvoiceNo and status = 'Returned'", values, tx) == 0)
                {
                    // Reached when InvoiceNo is given but no row with that number is 'Returned'.
                    // Only returned invoices can be corrected, and nothing goes to approval here.
                    return "Not returned";
                }
                // Both paths start approval. A correction leaves cctype, ccsubtype, cccode and
                // invoicedate as they were first saved.
                string status = Approvals.Start(GeneralPaymentInvoiceOperation, invoiceno, g.Createdby, tx);
                // A new row is found by the 'GPI' || id match, which stores its number; a
                // correction matches on invoiceno. Either way, the status from Start replaces the
                // stored one.
                Db.Execute("update gpinvoices set invoiceno = @invoiceno, status = @status where invoiceno = @invoiceno or 'GPI' || id = @invoiceno", new { invoiceno, status }, tx);
                return "Submitted " + invoiceno;
            });
        }

        private const string GpInvoiceRows =
            @"select g.id, g.invoiceno, g.cctype, g.ccsubtype, g.cccode, c.cc_name as ccname, g.dca, d.dcaname, g.creditsubdca, g.debitsubdca, g.partyname,
                     to_char(g.invoicedate, 'YYYY-MM-DD') as invoicedate, g.remarks, g.invoiceamount, g.gstno, g.status, 1308 as moid
              from gpinvoices g join costcenters c on c.cc_code = g.cccode left join dcas d on d.dcacode = g.dca";

        public List<GeneralPaymentInvoice> GetVerificationGenPayInvoice(string roleid)
        {
            // The left join plus the where clause lists invoices waiting for this role and every
            // Returned invoice, whatever the role. roleid goes through Convert.ToInt32, so a
            // non-numeric string throws and null gives 0.
            return Db.Query<GeneralPaymentInvoice>(GpInvoiceRows +
                " left join pendingapprovals p on p.moid = 1308 and p.recordid = g.invoiceno and p.roleid = @roleid where p.recordid is not null or g.status = 'Returned' order by g.id", new { roleid = Convert.ToInt32(roleid) });
        }

        public GeneralPaymentInvoice GetGenPayInvoicebyNo(string invoiceno)
        {
            // Replace works only while GpInvoiceRows contains ", 1308 as moid" exactly. Otherwise
            // the text is left unchanged and approvalnote is not selected.
            return Db.Single<GeneralPaymentInvoice>(GpInvoiceRows.Replace(", 1308 as moid", ", 1308 as moid, " + Trail("1308", "g.invoiceno") + " as approvalnote")
                + " where g.invoiceno = @invoiceno", new { invoiceno });
        }

        /// <summary>The role's decision (Action, remarks in ApprovalNote); null when the invoice does not wait for the role.</summary>
        public string ApproveGenPayInvoice(GeneralPaymentInvoice g)
        {
            return Decide(GeneralPaymentInvoiceOperation, "gpinvoices", "invoiceno", g.InvoiceNo, g.RoleId, g.Action, g.ApprovalNote, g.Createdby);
        }

        public List<CostCenter> GetCostCentersbyType(string ccType, string subType)
        {
            // A null, empty or '0' subType matches every subtype of ccType.
            return Db.Query<CostCenter>(
                "select cc_id, cc_code, cc_name from costcenters where status = 'Active' and cc_type = @ccType and (coalesce(@subType, '') in ('', '0') or cc_subtype = @subType) order by cc_code",
                new { ccType, subType });
        }

        public string InsertGeneralInvoice(GeneralInvoiceCreation g)
        {
            return Db.InTransaction(tx =>
            {
                // invoiceno is generated by the table and read back as a long. An empty
                // InvoiceDate becomes today, whereas gpinvoices keeps it null.
                long invoiceno = (long)Db.Scalar(
                    @"insert into generalinvoices (costcentertype, costcentersubtype, costcenter, dcacode, creditsubdca, debitsubdca, name, remarks, invoiceamount, invoicedate,
                                                   status, createdby)
                      values (@CostCentertype, @CostCentersubtype, @CostCenter, @DCACode, @CreditSubDca, @DebitSubDca, @Name, @Remarks, @InvoiceAmount, @date, '0', @Createdby)
                      returning invoiceno",
                    new
                    {
                        g.CostCentertype, g.CostCentersubtype, g.CostCenter, g.DCACode, g.CreditSubDca, g.DebitSubDca, g.Name, g.Remarks, g.InvoiceAmount,
                        date = string.IsNullOrEmpty(g.InvoiceDate) ? DateTime.Today : DateTime.Parse(g.InvoiceDate), g.Createdby
                    }, tx);
                string status = Approvals.Start(GeneralInvoiceOperation, invoiceno.ToString(), g.Createdby, tx);
                Db.Execute("update generalinvoices set status = @status where invoiceno = @invoiceno", new { status, invoiceno }, tx);
                return "Submitted " + invoiceno;
            });
        }

        // General invoices with names and the balance still to pay (payments not returned or rejected).
        private const string GeneralInvoiceRows =
            @"select g.invoiceno, g.invoiceno as id, g.costcentertype, g.costcentersubtype, g.costcenter, c.cc_name as ccname, g.dcacode, d.dcaname, g.creditsubdca, g.debitsubdca,
                     g.name, g.remarks, g.invoiceamount, to_char(g.invoicedate, 'YYYY-MM-DD') as invoicedate, g.status, 1310 as moid,
                     g.invoiceamount - coalesce((select sum(p.paidamount) from generalinvoicepayments p where p.invoiceno = g.invoiceno and p.status not in ('Returned', 'Rejected')), 0) as balance
              from generalinvoices g join costcenters c on c.cc_code = g.costcenter left join dcas d on d.dcacode = g.dcacode";

        public List<GeneralInvoiceCreation> GetVerificationGeneralInvoice(int roleId)
        {
            return Db.Query<GeneralInvoiceCreation>(GeneralInvoiceRows +
                " join pendingapprovals p on p.moid = 1310 and p.recordid = g.invoiceno::text and p.roleid = @roleId order by g.invoiceno", new { roleId });
        }

        public GeneralInvoiceCreation GetGeneralInvoicebyNo(long invno)
        {
            return Db.Single<GeneralInvoiceCreation>(GeneralInvoiceRows.Replace(", 1310 as moid", ", 1310 as moid, " + Trail("1310", "g.invoiceno::text") + " as approvalnote")
                + " where g.invoiceno = @invno", new { invno });
        }

        public string ApproveGeneralInvoice(GeneralInvoiceCreation g)
        {
            return Decide(GeneralInvoiceOperation, "generalinvoices", "invoiceno", g.InvoiceNo.ToString(), g.RoleId, g.Action, g.ApprovalNote, g.Createdby);
        }

        /// <summary>The approved invoices of a cost centre with something left to pay.</summary>
        public List<GeneralInvoiceCreation> GetGeneralInvoice(string ccCode)
        {
            // The subquery lets the outer where clause use the computed balance. An amount of 1000
            // with a pending payment of 400 and a rejected one of 300 gives a balance of 600, so
            // the invoice is listed: pending payments already count against it.
            return Db.Query<GeneralInvoiceCreation>("select * from (" + GeneralInvoiceRows + " where g.costcenter = @ccCode and g.status = 'Active') i where balance > 0 order by invoiceno",
                new { ccCode });
        }

        /// <summary>A CC-bound role pays general invoices in cash from its cost centres; another role pays by bank, for any active cost centre.</summary>
        public InvPaymentAccess GetGeneralInvPayAccess(int roleId, int userId)
        {
            // Only the exact answer "Yes" from CheckCCForRole gives cash, and the two flags are
            // always opposite. UserCCList comes from AccountantCCs bound to uid, joined back to
            // costcenters for cc_id.
            bool cash = CheckCCForRole(roleId) == "Yes";
            return new InvPaymentAccess
            {
                CashAccess = cash,
                BankAccess = !cash,
                UserCCList = Db.Query<CostCenter>("select c.cc_id, a.cc_code, a.cc_name from (" + AccountantCCs + ") a join costcenters c on c.cc_code = a.cc_code", new { uid = userId })
            };
        }

        public string SaveGenInvCashPayment(GeneralInvoicePayment p)
        {
            // Both payment kinds share SaveGenInvPayment; the type string picks the columns and
            // the operation number.
            return SaveGenInvPayment(p, "Cash", GenInvCashPayment);
        }

        public string SaveGenInvBankPayment(GeneralInvoicePayment p)
        {
            return SaveGenInvPayment(p, "Bank", GenInvBankPayment);
        }

        private static string SaveGenInvPayment(GeneralInvoicePayment p, string type, int moid)
        {
            return Db.InTransaction(tx =>
            {
                // Cash takes CashDCACode and CashSubDca, and bank takes DCACode and SubDca; a
                // BankId of 0 is stored as null. The date falls back from PaidDate to
                // TransactionDate to today. The amount is PaidAmount unless that is 0: PaidAmount
                // 0 with TransactionAmount 250 stores 250.
                int refno = (int)Db.Scalar(
                    @"insert into generalinvoicepayments (invoiceno, transactiontype, debittype, selfcc, othercc, dcacode, subdca, bankid, modeofpay, transactionno, paiddate,
                                                          paidamount, name, remarks, status, createdby)
                      values (@InvoiceNo, @type, @DebitType, @SelfCC, @OtherCC, @dca, @sdca, @bank, @Modeofpay, @TransactionNo, @date, @amount, @Name, @Remarks, '0', @Createdby)
                      returning transactionrefno",
                    new
                    {
                        p.InvoiceNo, type, p.DebitType, p.SelfCC, p.OtherCC, dca = type == "Cash" ? p.CashDCACode : p.DCACode, sdca = type == "Cash" ? p.CashSubDca : p.SubDca,
                        bank = p.BankId == 0 ? (int?)null : p.BankId, p.Modeofpay, p.TransactionNo,
                        date = DateTime.Parse(string.IsNullOrEmpty(p.PaidDate) ? (string.IsNullOrEmpty(p.TransactionDate) ? DateTime.Today.ToString("yyyy-MM-dd") : p.TransactionDate) : p.PaidDate),
                        amount = p.PaidAmount != 0 ? p.PaidAmount : p.TransactionAmount, p.Name, p.Remarks, p.Createdby
                    }, tx);
                string status = Approvals.Start(moid, refno.ToString(), p.Createdby, tx);
                Db.Execute("update generalinvoicepayments set status = @status where transactionrefno = @refno", new { status, refno }, tx);
                return "Submitted " + refno;
            });
        }

        /// <summary>
        /// Several columns repeat under the names the cash and bank forms use. moid follows
        /// transactiontype, so any type other than 'Cash' counts as a bank payment (1314).
        /// </summary>
        private const string GenInvPaymentRows =
            @"select p.transactionrefno::text as transactionrefno, p.transactionrefno as id, p.invoiceno, g.invoiceamount, to_char(g.invoicedate, 'YYYY-MM-DD') as invoicedate,
                     p.transactiontype, p.transactiontype as transactionmode, p.debittype, p.selfcc, p.othercc, p.dcacode, p.dcacode as cashdcacode, p.subdca, p.subdca as cashsubdca,
                     d.dcaname, coalesce(p.bankid, 0) as bankid, b.bankname as bank, p.modeofpay, p.transactionno, to_char(p.paiddate, 'YYYY-MM-DD') as paiddate,
                     to_char(p.paiddate, 'YYYY-MM-DD') as transactiondate, p.paidamount, p.paidamount as transactionamount, coalesce(p.name, g.name) as name, p.status,
                     case when p.transactiontype = 'Cash' then 1312 else 1314 end as moid
              from generalinvoicepayments p join generalinvoices g on g.invoiceno = p.invoiceno left join dcas d on d.dcacode = p.dcacode
                   left join bankdetails b on b.bankid = p.bankid";

        public List<GeneralInvoicePayment> GetVerificationGenInvPay(int rignId)
        {
            // The join repeats the moid case, so a payment is listed only under its own
            // operation's pending row.
            return Db.Query<GeneralInvoicePayment>(GenInvPaymentRows +
                @" join pendingapprovals pa on pa.moid = case when p.transactiontype = 'Cash' then 1312 else 1314 end and pa.recordid = p.transactionrefno::text
                   and pa.roleid = @rignId order by p.transactionrefno", new { rignId });
        }

        /// <summary>One payment; its Remarks carry the approval trail (the screen reads them so).</summary>
        public GeneralInvoicePayment GetGenInvPayByRefno(string refno, string type)
        {
            // Replace adds the trail of both 1312 and 1314 as remarks. The stored remarks column
            // is not selected, so Remarks holds only the trail.
            return Db.Single<GeneralInvoicePayment>(GenInvPaymentRows.Replace("p.status,", "p.status, " + Trail("1312, 1314", "p.transactionrefno::text") + " as remarks,")
                + " where p.transactionrefno::text = @refno", new { refno });
        }

        public string ApproveGenInvCashPayment(GeneralInvoicePayment p)
        {
            // Cash and bank decisions differ only in the operation number; the key is the text
            // refno from the form.
            return Decide(GenInvCashPayment, "generalinvoicepayments", "transactionrefno", p.TransactionRefNo, p.RoleId, p.Action, p.ApprovalNote, p.Createdby);
        }

        public string ApproveGenInvBankPayment(GeneralInvoicePayment p)
        {
            return Decide(GenInvBankPayment, "generalinvoicepayments", "transactionrefno", p.TransactionRefNo, p.RoleId, p.Action, p.ApprovalNote, p.Createdby);
        }
    }
}
