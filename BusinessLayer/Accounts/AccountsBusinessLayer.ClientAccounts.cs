/*
 * Reads and writes the client-side accounting tables in PostgreSQL and routes every new or
 * corrected record through an approval hierarchy. A save opens one transaction. It inserts the
 * main row with a placeholder status, stores any tax or deduction lines sent as comma-separated
 * lists, then calls CaSubmit. CaSubmit stores the status the hierarchy returns and, if the record
 * is active at once, applies its effect on other tables. Approve methods pass the same effect to
 * Decide, and correction methods touch only rows whose status is Returned. Listing queries are
 * built from shared column strings whose subqueries need @moid, and for waiting lists also @role,
 * among the parameters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Client side of accounts: client POs (124) and their amendments (122), client invoices (1102), receipts against
    /// them (1104), client advances (1106) and the release of retention (1108) and hold (1110) money. Each record waits
    /// in the approval hierarchy of its operation; a returned one is corrected and submitted again, and what a record
    /// does to others (an amendment to its PO, a receipt or release to its invoice's balances) happens when it is approved.
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        private const int ClientPONew = 124, ClientPOAmendment = 122, ClientInvoiceOp = 1102, ClientRecievableOp = 1104,
            ClientAdvanceOp = 1106, RetentionOp = 1108, HoldOp = 1110;

        // ---- Lookups
        public List<SubClient> GetSubClientsbyClientID(string clientcode)
        {
            // Only Active sub-clients of the given client code are listed, sorted by sub-client
            // code.
            return Db.Query<SubClient>(CaSubClientColumns + " where s.status = 'Active' and s.clientcode = @clientcode order by s.subclientcode", new { clientcode });
        }

        public List<CostCenter> GetAllCostCentersclient()
        {
            return GetAllCostCenters();
        }

        public List<CostCenter> GetAmendCostCenters()
        {
            // Lists only cost centres that hold at least one PO with status Active, so an
            // amendment can be raised only against a PO that has finished approval.
            return Db.Query<CostCenter>(CaCostCentersWhere + " exists(select 1 from clientpos p where p.costcenter = c.cc_code and p.status = 'Active') order by c.cc_code");
        }

        public List<ClientPO> GetPobyCC(string ccCode)
        {
            // Aliases pono to ponumber so the rows fill the PONumber field of ClientPO.
            return Db.Query<ClientPO>("select clientpoid, pono as ponumber from clientpos where status = 'Active' and costcenter = @ccCode order by pono", new { ccCode });
        }

        public List<PaymentTypes> GetPaymentTypes()
        {
            return Db.Query<PaymentTypes>("select paytypeid, paymenttype from paymenttypes order by paytypeid");
        }

        /// <summary>Invoice types: the sub-types of the cost centres a client is invoiced from.</summary>
        public List<CCInvoiceType> GetClientInvType()
        {
            // The sub-type is returned as both the value and the display name.
            return Db.Query<CCInvoiceType>("select cc_subtype as invoicetype, cc_subtype as invoicetypename from ccsubtypes order by cc_subtype");
        }

        public List<CostCenter> GetCostCenterbySubType(string subType)
        {
            return Db.Query<CostCenter>(CaCostCentersWhere + " c.status = 'Active' and c.cc_subtype = @subType order by c.cc_code", new { subType });
        }

        public List<Client> GetClientbyCostCenter(string invType, string cc)
        {
            // A client is listed when it holds an Active PO in the cost centre. The ordering "2"
            // sorts by the second column, the client code.
            return Db.Query<Client>(
                "select c.clientid, c.client_code as clientcode from clients c where exists(select 1 from clientpos p where p.clientid = c.client_code and p.costcenter = @cc and p.status = 'Active') order by 2",
                new { cc });
        }

        public List<SubClient> GetSubClientsbyClient(string invType, string cc, string client)
        {
            // Sub-clients come from Active POs of this client in this cost centre, not from the
            // sub-client table's own status.
            return Db.Query<SubClient>(CaSubClientColumns + " where exists(select 1 from clientpos p where p.subclientid = s.subclientcode and p.costcenter = @cc and p.clientid = @client and p.status = 'Active') order by s.subclientcode",
                new { cc, client });
        }

        public List<ClientPO> GetSubClientPOForInvoice(string subClient, string cc, string client)
        {
            // Both sides are coalesced to an empty string, so a null sub-client selects the
            // client's POs that have no sub-client.
            return Db.Query<ClientPO>(
                "select clientpoid, pono as ponumber from clientpos where status = 'Active' and costcenter = @cc and clientid = @client and coalesce(subclientid, '') = coalesce(@subClient, '') order by pono",
                new { subClient, cc, client });
        }

        /// <summary>The account heads of the taxes of the type in force on the invoice date.</summary>
        public List<DCA> GetClientInvTaxDCACodes(string cc, string taxType, string invdate)
        {
            // A tax qualifies when it is Active, of the given type, and has no start date or one
            // on or before the invoice date. If BankDate gives null, today's date is used.
            // distinct keeps one row per account head when several taxes share it.
            return Db.Query<DCA>(
                @"select distinct d.dcaid, d.dcacode, d.dcaid::text as dcaidstr from taxes t join dcas d on d.dcaid = t.dcaid
                  where t.status = 'Active' and t.taxtype = @taxType and (t.applicablefrom is null or t.applicablefrom <= coalesce(@date, current_date)) order by d.dcacode",
                new { taxType, date = BankDate(invdate) });
        }

        public List<TaxNo> GetClientInvTaxNos(string dca, string taxType)
        {
            // Tax numbers are found through the account head's code rather than its id.
            return Db.Query<TaxNo>(
                "select t.taxid as taxnoid, t.taxno as taxnoname from taxes t join dcas d on d.dcaid = t.dcaid where t.status = 'Active' and d.dcacode = @dca and t.taxtype = @taxType order by t.taxno",
                new { dca, taxType });
        }

        public List<SubDCA> GetSubDCAbyDCA(string dcaCode)
        {
            return Db.Query<SubDCA>(CaSubDcaColumns + " where s.status = 'Active' and d.dcacode = @dcaCode order by s.subdcacode", new { dcaCode });
        }

        public List<SubDCA> GetSubDCAForCleintInvDeduction(string dcaid)
        {
            // The id arrives as a string, so it is compared against dcaid cast to text.
            return Db.Query<SubDCA>(CaSubDcaColumns + " where s.status = 'Active' and s.dcaid::text = @dcaid order by s.subdcacode", new { dcaid });
        }

        public List<SubDCA> GetSubDCAForCleintInvDeductionbycode(string dcaCode)
        {
            return GetSubDCAbyDCA(dcaCode);
        }

        /// <summary>The TCS account heads: the general taxes named TCS, with their sub-account head.</summary>
        public List<ClientInvoiceCreation> GetTCSDCASDCAS()
        {
            // Only Active taxes named exactly 'TCS' count, and each pairs its account head code
            // with the sub-account head stored on the tax.
            return Db.Query<ClientInvoiceCreation>(
                "select d.dcacode as tcsdca, t.subdca as tcssdca from taxes t join dcas d on d.dcaid = t.dcaid where t.status = 'Active' and t.taxname = 'TCS' order by 1, 2");
        }

        /// <summary>Active cost centres of the type or sub-type (all of them for none).</summary>
        public List<CostCenter> GetCostCenterbyInvType(string invType)
        {
            // Null becomes an empty string, which makes the first test true and returns every
            // Active cost centre. Any other value matches either the cost centre's type or its
            // sub-type.
            return Db.Query<CostCenter>(CaCostCentersWhere + " c.status = 'Active' and (@invType = '' or c.cc_type = @invType or c.cc_subtype = @invType) order by c.cc_code",
                new { invType = invType ?? "" });
        }

        public List<ClientPO> GetClientInvPObyCC(string cc)
        {
            // Only POs with at least one Active invoice in this cost centre are listed, which is
            // what invoice-based screens can pick from.
            return Db.Query<ClientPO>(
                "select p.clientpoid, p.pono as ponumber from clientpos p where exists(select 1 from clientinvoices i where i.ponumber = p.pono and i.cccode = @cc and i.status = 'Active') order by p.pono",
                new { cc });
        }

        public List<ClientInvoice> GetClientInvNobyCCPO(string cc, string po)
        {
            return Db.Query<ClientInvoice>(
                "select clientinvoiceid, clientinvoiceno from clientinvoices where status = 'Active' and cccode = @cc and ponumber = @po order by clientinvoiceno", new { cc, po });
        }

        public List<ClientInvoiceCreation> GetClientInvDetailsbyId(int invid)
        {
            // moid is supplied because CaInvoiceColumns reads the latest approval remark with
            // @moid.
            return Db.Query<ClientInvoiceCreation>(CaInvoiceColumns + " where i.clientinvoiceid = @invid", new { invid, moid = ClientInvoiceOp });
        }

        public List<ClientTaxes> GetClientInvTaxDetails(int invid)
        {
            // Tax rows of one invoice, in the order they were inserted.
            return Db.Query<ClientTaxes>(CaTaxColumns + " where i.clientinvoiceid = @invid order by t.clienttaxid", new { invid });
        }

        public List<CostCenter> GetCCForCleintInvDeduction(string ccCode)
        {
            return GetAllCostCentersclient();
        }

        public List<DCA> GetDCAForCleintInvDeduction(string ccCode)
        {
            return GetAllDcaForSubDca();
        }

        public List<viewcostcenter> GetCCDetailsbyCcCode(string ccCode)
        {
            // Columns are renamed to the property names of viewcostcenter. The result is empty
            // when the code does not exist.
            return Db.Query<viewcostcenter>(
                @"select cc_code, cc_name, cc_type, cc_subtype, zenletrofinalofferno as final_offerno, finalofferdate as final_offerdate, clientacceptancereferenceno as ref_no,
                         clientacceptancedate as ref_date, phoneno as cc_phoneno, ccinchargename as cc_inchargename, siteaddress as address, inchargephno as cc_incharge_phno
                  from costcenters where cc_code = @ccCode", new { ccCode });
        }

        /// <summary>Deductions of a receipt or an advance (by its transaction ref no) or of an invoice (by its number).</summary>
        public List<ClientDeductions> GetClientDeductions(string bankTransactionRefNo)
        {
            // A receipt stores its deductions under both "CR<id>" and its invoice number. Passing
            // an invoice number therefore returns the deductions of every receipt against that
            // invoice. An advance's deductions carry no invoice number and are found only by
            // "CA<id>".
            return Db.Query<ClientDeductions>(
                @"select d.clientdeducationsid, d.clientinvoiceno, d.cccode, d.dcacode, d.subdcacode, d.deducationvalue::text as deducationvalue, a.dcaname, s.subdcaname
                  from clientdeductions d left join dcas a on a.dcacode = d.dcacode left join subdcas s on s.subdcacode = d.subdcacode
                  where d.refno = @no or d.clientinvoiceno = @no order by d.clientdeducationsid", new { no = bankTransactionRefNo });
        }

        // ---- Client PO (124)
        public bool AddNewPO(ClientNewAndAmendPO po)
        {
            return Db.InTransaction(tx =>
            {
                // The duplicate check runs inside the same transaction as the insert. A PO number
                // already used in any status returns false with nothing written.
                if (Db.Scalar("select 1 from clientpos where pono = @pono", new { po.pono }, tx) != null)
                {
                    return false;
                }
                // Status '0' only fills the column until CaSubmit, later in this transaction,
                // overwrites it with the hierarchy's status.
                Db.Execute(
                    @"insert into clientpos (pono, costcenter, clientid, subclientid, postartdate, pocompletiondate, povalue, gst, total, mobilizeadvance,
                                             rabill, rabilldues, advancesettelment, status, roleid, createdby)
                      values (@pono, @CostCenter, @clientid, @subclientid, @start, @end, @povalue, @gst, @total, @Mobilizeadvance,
                              @rabill, @rabilldues, @advancesettelment, '0', @RoleId, @Createdby)",
                    new
                    {
                        po.pono, po.CostCenter, po.clientid, subclientid = Chosen(po.subclientid), start = BankDate(po.postartdate), end = BankDate(po.pocompletiondate),
                        po.povalue, po.gst, po.total, po.Mobilizeadvance, po.rabill, po.rabilldues, po.advancesettelment, po.RoleId, po.Createdby
                    }, tx);
                // No effect is passed because approving a PO changes no other record.
                CaSubmit(ClientPONew, "clientpos", "pono", po.pono, po.Createdby, tx, null);
                return true;
            });
        }

        public List<ClientNewAndAmendPO> GetVerificationClientPO(string roleId)
        {
            // CaWaiting needs both @role and @moid. Convert.ToInt32 turns a null role into 0 and
            // throws FormatException on text that is not a number.
            return Db.Query<ClientNewAndAmendPO>(CaPoColumns + CaWaiting("p", "pono") + " order by p.clientpoid", new { role = Convert.ToInt32(roleId), moid = ClientPONew });
        }

        public ClientNewAndAmendPO GetVerificationClientPObyNo(string poNumber)
        {
            return Db.Single<ClientNewAndAmendPO>(CaPoColumns + " where p.pono = @poNumber", new { poNumber, moid = ClientPONew });
        }

        public string ApproveClientPO(ClientNewAndAmendPO clientPO)
        {
            // Decide is keyed by PO number under operation 124. Its result string is returned as
            // it is.
            return Decide(ClientPONew, "clientpos", "pono", clientPO.pono, clientPO.RoleId, clientPO.Action, clientPO.ApprovalNote, clientPO.Createdby);
        }

        /// <summary>A returned PO corrected and submitted again.</summary>
        public bool UpdateClientPO(ClientNewAndAmendPO po)
        {
            return Db.InTransaction(tx =>
            {
                // Only a Returned row is changed. Null dates and optional amounts keep their
                // stored values through coalesce, while povalue, gst and total are always
                // overwritten. Cost centre, client and sub-client cannot be changed here.
                int count = Db.Execute(
                    @"update clientpos set postartdate = coalesce(@start, postartdate), pocompletiondate = coalesce(@end, pocompletiondate), povalue = @povalue, gst = @gst,
                             total = @total, mobilizeadvance = coalesce(@Mobilizeadvance, mobilizeadvance), rabill = coalesce(@rabill, rabill), rabilldues = coalesce(@rabilldues, rabilldues),
                             advancesettelment = coalesce(@advancesettelment, advancesettelment)
                      where pono = @pono and status = 'Returned'",
                    new
                    {
                        start = BankDate(po.postartdate), end = BankDate(po.pocompletiondate), po.povalue, po.gst, po.total, po.Mobilizeadvance,
                        po.rabill, po.rabilldues, po.advancesettelment, po.pono
                    }, tx);
                // Zero rows means no PO with this number is in Returned status, whether it is
                // missing or still in approval. Nothing is resubmitted.
                if (count == 0)
                {
                    return false;
                }
                // Resubmitting starts the record in the hierarchy again.
                CaSubmit(ClientPONew, "clientpos", "pono", po.pono, po.Createdby, tx, null);
                return true;
            });
        }

        // ---- Client PO amendment (122): approved, it adds its values to the PO and moves its completion date.
        public string SaveAmendPO(ClientNewAndAmendPO amend)
        {
            return Db.InTransaction(tx =>
            {
                // The insert copies the PO's number, cost centre and current value (as
                // presentpovalue) from clientpos. When no PO has oldPONO, the select yields no row
                // and no amendment is inserted.
                Db.Execute(
                    @"insert into clientpoamends (amendpono, oldpono, amendcostcenter, amendpocompletiondate, presentpovalue, amendpovalue, amendegst, amendtotalvalue, status, roleid, createdby)
                      select @Amendpono, pono, costcenter, @date, povalue, @Amendpovalue, @Amendegst, @Amendtotalvalue, '0', @RoleId, @Createdby from clientpos where pono = @oldPONO",
                    new { amend.Amendpono, date = BankDate(amend.amendpocompletiondate), amend.Amendpovalue, amend.Amendegst, amend.Amendtotalvalue, amend.RoleId, amend.Createdby, amend.oldPONO }, tx);
                // If the hierarchy makes the amendment active at once, its values are added to the
                // PO within this transaction.
                CaSubmit(ClientPOAmendment, "clientpoamends", "amendpono", amend.Amendpono, amend.Createdby, tx, t => CaApplyAmendment(amend.Amendpono, t));
                return "Submitted";
            });
        }

        public List<ClientNewAndAmendPO> GetVerificationClientPOAmend(string roleId)
        {
            // Waiting amendments are listed in rowid order.
            return Db.Query<ClientNewAndAmendPO>(CaAmendColumns + CaWaiting("a", "amendpono") + " order by a.rowid", new { role = Convert.ToInt32(roleId), moid = ClientPOAmendment });
        }

        public ClientNewAndAmendPO GetVerificationClientPOAmendbyno(string amendPoNumber)
        {
            return Db.Single<ClientNewAndAmendPO>(CaAmendColumns + " where a.amendpono = @amendPoNumber", new { amendPoNumber, moid = ClientPOAmendment });
        }

        public string ApproveClientPOAmend(ClientNewAndAmendPO clientPO)
        {
            // Gives Decide the same effect as submission: adding the amendment to its PO.
            return Decide(ClientPOAmendment, "clientpoamends", "amendpono", clientPO.Amendpono, clientPO.RoleId, clientPO.Action, clientPO.ApprovalNote, clientPO.Createdby,
                t => CaApplyAmendment(clientPO.Amendpono, t));
        }

        public string UpdateAmendPO(ClientNewAndAmendPO amend)
        {
            return Db.InTransaction(tx =>
            {
                // Only a Returned amendment is changed. The old PO number and cost centre stay as
                // first recorded.
                int count = Db.Execute(
                    @"update clientpoamends set amendpocompletiondate = coalesce(@date, amendpocompletiondate), amendpovalue = @Amendpovalue, amendegst = @Amendegst,
                             amendtotalvalue = @Amendtotalvalue where amendpono = @Amendpono and status = 'Returned'",
                    new { date = BankDate(amend.amendpocompletiondate), amend.Amendpovalue, amend.Amendegst, amend.Amendtotalvalue, amend.Amendpono }, tx);
                if (count == 0)
                {
                    // Returned as text rather than false, matching the string results of
                    // SaveAmendPO.
                    return "Not returned";
                }
                CaSubmit(ClientPOAmendment, "clientpoamends", "amendpono", amend.Amendpono, amend.Createdby, tx, t => CaApplyAmendment(amend.Amendpono, t));
                return "Submitted";
            });
        }

        private static void CaApplyAmendment(string amendpono, NpgsqlTransaction tx)
        {
            // Adds rather than sets, so it must run once per amendment. Example: povalue 500000
            // with amendpovalue 75000 becomes 575000, and gst and total grow the same way. The
            // completion date is replaced only when the amendment carries one.
            Db.Execute(
                @"update clientpos p set povalue = p.povalue + a.amendpovalue, gst = p.gst + a.amendegst, total = p.total + a.amendtotalvalue,
                         pocompletiondate = coalesce(a.amendpocompletiondate, p.pocompletiondate)
                  from clientpoamends a where a.amendpono = @amendpono and p.pono = a.oldpono", new { amendpono }, tx);
        }

        // ---- Client invoice (1102)
        public bool SaveClientInvoiceCreation(ClientInvoiceCreation inv)
        {
            return Db.InTransaction(tx =>
            {
                // An invoice number already used in any status returns false before anything is
                // written.
                if (Db.Scalar("select 1 from clientinvoices where clientinvoiceno = @ClientInvoiceNo", new { inv.ClientInvoiceNo }, tx) != null)
                {
                    return false;
                }
                // The parameters come from CaInvoiceValues, shared with the correction update.
                Db.Execute(
                    @"insert into clientinvoices (clientinvoiceno, invoicetype, invoicesubtype, cccode, clientcode, subclientcode, ponumber, rano, invoicedate, invoicemakingdate,
                                                  basicvalue, total, invoiceremarks, isgstapplicable, companygst, clientgst, gsttype, istcsapplicable, tcsdca, tcssdca, tcsamount,
                                                  status, roleid, createdby)
                      values (@ClientInvoiceNo, @InvoiceType, @InvoiceSubType, @CCCode, @Clientcode, @sub, @PONumber, @RANO, @date, @making,
                              @BasicValue, @Total, @InvoiceRemarks, @IsGstApplicable, @CompanyGST, @ClientGST, @GSTType, @IsTCSApplicable, @TCSDCA, @TCSSDCA, @TCSAmount,
                              '0', @Roleid, @CreatedBy)", CaInvoiceValues(inv), tx);
                // Tax lines are keyed by the invoice number in refno, which is how CaTaxColumns
                // joins them back.
                CaSaveTaxes(inv.ClientInvoiceNo, inv.CCCode, inv.Taxtypes, inv.Taxdcas, inv.Taxsdcas, inv.Taxnos, inv.Taxamounts, tx);
                CaSubmit(ClientInvoiceOp, "clientinvoices", "clientinvoiceno", inv.ClientInvoiceNo, inv.CreatedBy, tx, null);
                return true;
            });
        }

        public List<ClientInvoiceCreation> GetVerificationClientInvoice(string roleId)
        {
            return Db.Query<ClientInvoiceCreation>(CaInvoiceColumns + CaWaiting("i", "clientinvoiceno") + " order by i.clientinvoiceid",
                new { role = Convert.ToInt32(roleId), moid = ClientInvoiceOp });
        }

        public ClientInvoiceCreation GetVerificationClientInvoicebyNo(string invNo)
        {
            return Db.Single<ClientInvoiceCreation>(CaInvoiceColumns + " where i.clientinvoiceno = @invNo", new { invNo, moid = ClientInvoiceOp });
        }

        public List<ClientTaxes> GetClientInvTaxDetailsbyInvno(string invNo)
        {
            return Db.Query<ClientTaxes>(CaTaxColumns + " where i.clientinvoiceno = @invNo order by t.clienttaxid", new { invNo });
        }

        public string ApproveClientInvoice(ClientInvoiceCreation invoice)
        {
            return Decide(ClientInvoiceOp, "clientinvoices", "clientinvoiceno", invoice.ClientInvoiceNo, invoice.Roleid, invoice.Action, invoice.ApprovalNote, invoice.CreatedBy);
        }

        public bool UpdateClientInvoiceCreation(ClientInvoiceCreation inv)
        {
            return Db.InTransaction(tx =>
            {
                // A correction can change only the RA number, dates, values, remarks and TCS
                // amount. Type, cost centre, client, PO and GST/TCS settings stay as first saved.
                int count = Db.Execute(
                    @"update clientinvoices set rano = coalesce(@RANO, rano), invoicedate = coalesce(@date, invoicedate), invoicemakingdate = coalesce(@making, invoicemakingdate),
                             basicvalue = @BasicValue, total = @Total, invoiceremarks = coalesce(@InvoiceRemarks, invoiceremarks), tcsamount = @TCSAmount
                      where clientinvoiceno = @ClientInvoiceNo and status = 'Returned'", CaInvoiceValues(inv), tx);
                if (count == 0)
                {
                    return false;
                }
                // Null Taxtypes leaves the stored tax lines alone. Any non-null value deletes them
                // and writes the new list, so an empty string removes every tax line, because
                // CaCsv gives an empty array.
                if (inv.Taxtypes != null)
                {
                    Db.Execute("delete from clienttaxes where refno = @ClientInvoiceNo", new { inv.ClientInvoiceNo }, tx);
                    CaSaveTaxes(inv.ClientInvoiceNo, inv.CCCode, inv.Taxtypes, inv.Taxdcas, inv.Taxsdcas, inv.Taxnos, inv.Taxamounts, tx);
                }
                CaSubmit(ClientInvoiceOp, "clientinvoices", "clientinvoiceno", inv.ClientInvoiceNo, inv.CreatedBy, tx, null);
                return true;
            });
        }

        /// <summary>
        /// One parameter object serves both the insert and the update. The sub-client goes through
        /// Chosen and both dates through BankDate.
        /// </summary>
        private static object CaInvoiceValues(ClientInvoiceCreation inv)
        {
            return new
            {
                inv.ClientInvoiceNo, inv.InvoiceType, inv.InvoiceSubType, inv.CCCode, inv.Clientcode, sub = Chosen(inv.SubClientcode), inv.PONumber, inv.RANO,
                date = BankDate(inv.InvoiceDate), making = BankDate(inv.InvoiceMakingDate), inv.BasicValue, inv.Total, inv.InvoiceRemarks, inv.IsGstApplicable,
                inv.CompanyGST, inv.ClientGST, inv.GSTType, inv.IsTCSApplicable, inv.TCSDCA, inv.TCSSDCA, inv.TCSAmount, inv.Roleid, inv.CreatedBy
            };
        }

        private static void CaSaveTaxes(string refno, string cc, string types, string dcas, string sdcas, string nos, string amounts, NpgsqlTransaction tx)
        {
            // Five parallel lists are split by position, so the nth entry of each describes the
            // nth tax.
            string[] type = CaCsv(types), dca = CaCsv(dcas), sdca = CaCsv(sdcas), no = CaCsv(nos), amount = CaCsv(amounts);
            // The type list decides how many positions are read, and extra entries in the other
            // lists are ignored. Example: types "A,,C" with dcas "D1,D2,D3" gives rows for
            // positions 0 and 2, with D1 and D3.
            for (int i = 0; i < type.Length; i++)
            {
                if (type[i] == "")
                {
                    continue;
                }
                // A position missing or blank in any other list is passed as null through CaAt.
                Db.Execute("insert into clienttaxes (refno, typesoftaxname, cccode, dcacode, subdcacode, taxno, taxvalue) values (@refno, @t, @cc, @d, @s, @n, @v)",
                    new { refno, t = type[i], cc, d = CaAt(dca, i), s = CaAt(sdca, i), n = CaAt(no, i), v = BankAmount(CaAt(amount, i)) }, tx);
            }
        }

        // ---- Client receivable (1104): approved, what the client kept back as retention and hold adds to the invoice's balances.
        public string SaveClientInvoiceRecievable(ClientRecievables rec)
        {
            return Db.InTransaction(tx =>
            {
                // The insert-select takes cost centre, client, sub-client and PO from the stored
                // invoice, not from the caller, and returns the generated banktransactionid.
                int id = (int)Db.Scalar(
                    @"insert into clientrecievables (invoicecategory, paytypeid, cccode, client, subclient, pono, invoiceno, advance, rentention, hold, bankid,
                                                     transactiondate, number, amount, remarks, status, roleid, createdby)
                      select @InvoiceCategory, @PaytypeId, i.cccode, i.clientcode, i.subclientcode, i.ponumber, i.clientinvoiceno, @Advance, @Rentention, @Hold, @BankId,
                             @date, @Number, @Amount, @Remarks, '0', @Roleid, @Createdby
                      from clientinvoices i where i.clientinvoiceno = @InvoiceNo returning banktransactionid", CaRecievableValues(rec), tx);
                // The reference number is built from the new key, e.g. 57 gives "CR57". It needs a
                // second statement because the key is known only after the insert.
                string refno = "CR" + id;
                Db.Execute("update clientrecievables set banktransactionrefno = @refno where banktransactionid = @id", new { refno, id }, tx);
                // Deductions are saved under both the reference number and the receipt's invoice
                // number.
                CaSaveDeductions(refno, rec.InvoiceNo, rec.DedCcs, rec.DedDcas, rec.DedSubdcas, rec.DedAmounts, tx);
                // When active at once, the receipt's retention and hold are added to its invoice's
                // balances in this transaction.
                CaSubmit(ClientRecievableOp, "clientrecievables", "banktransactionid", id.ToString(), rec.Createdby, tx, t => CaApplyRecievable(id, t));
                return "Submitted";
            });
        }

        public List<ClientRecievables> GetVerificationClientRecievable(string roleId)
        {
            return Db.Query<ClientRecievables>(CaRecievableColumns + CaWaiting("r", "banktransactionid") + " order by r.banktransactionid",
                new { role = Convert.ToInt32(roleId), moid = ClientRecievableOp });
        }

        public List<ClientRecievables> GetVerificationClientRecievablebyTransId(int transId)
        {
            return Db.Query<ClientRecievables>(CaRecievableColumns + " where r.banktransactionid = @transId", new { transId, moid = ClientRecievableOp });
        }

        public ClientRecievables GetClientRecievablebyId(int transId)
        {
            // Gives the first matching row, or null when there is none.
            return GetVerificationClientRecievablebyTransId(transId).FirstOrDefault();
        }

        public string ApproveClientRecievable(ClientRecievables rec)
        {
            // Gives Decide the same balance effect as on submission.
            return Decide(ClientRecievableOp, "clientrecievables", "banktransactionid", rec.BankTransactionId.ToString(), rec.Roleid, rec.Action, rec.ApprovalNote, rec.Createdby,
                t => CaApplyRecievable(rec.BankTransactionId, t));
        }

        public string UpdateClientInvoiceRecievable(ClientRecievables rec)
        {
            return Db.InTransaction(tx =>
            {
                // A PaytypeId of 0 keeps the stored one through nullif, and a BankId of 0 was made
                // null by CaRecievableValues and is kept too. Advance, retention, hold and amount
                // are always overwritten.
                int count = Db.Execute(
                    @"update clientrecievables set paytypeid = coalesce(nullif(@PaytypeId, 0), paytypeid), advance = @Advance, rentention = @Rentention, hold = @Hold, bankid = coalesce(@BankId, bankid),
                             transactiondate = coalesce(@date, transactiondate), number = coalesce(@Number, number), amount = @Amount, remarks = coalesce(@Remarks, remarks)
                      where banktransactionid = @BankTransactionId and status = 'Returned'", CaRecievableValues(rec), tx);
                if (count == 0)
                {
                    return "Not returned";
                }
                // Null DedAmounts leaves the stored deductions. Otherwise they are all replaced.
                if (rec.DedAmounts != null)
                {
                    // Rebuilds the same "CR<id>" reference the receipt got at creation, so the
                    // delete finds its old deductions.
                    string refno = "CR" + rec.BankTransactionId;
                    Db.Execute("delete from clientdeductions where refno = @refno", new { refno }, tx);
                    // The invoice number is read from the stored receipt, so the rewritten
                    // deductions stay linked to the invoice the receipt was made against.
                    CaSaveDeductions(refno, (string)Db.Scalar("select invoiceno from clientrecievables where banktransactionid = @BankTransactionId", new { rec.BankTransactionId }, tx),
                        rec.DedCcs, rec.DedDcas, rec.DedSubdcas, rec.DedAmounts, tx);
                }
                CaSubmit(ClientRecievableOp, "clientrecievables", "banktransactionid", rec.BankTransactionId.ToString(), rec.Createdby, tx, t => CaApplyRecievable(rec.BankTransactionId, t));
                return "Submitted";
            });
        }

        private static object CaRecievableValues(ClientRecievables rec)
        {
            // An unset DateTime (its default value) is sent as null, so the correction's coalesce
            // keeps the stored transaction date.
            DateTime? date = rec.TransactionDate == default(DateTime) ? (DateTime?)null : rec.TransactionDate;
            // A BankId of 0 is sent as null, meaning no bank chosen.
            return new
            {
                rec.InvoiceCategory, rec.PaytypeId, rec.InvoiceNo, rec.Advance, rec.Rentention, rec.Hold, BankId = rec.BankId == 0 ? (int?)null : rec.BankId,
                date, rec.Number, rec.Amount, rec.Remarks, rec.Roleid, rec.Createdby, rec.BankTransactionId
            };
        }

        private static void CaApplyRecievable(int id, NpgsqlTransaction tx)
        {
            // Adds rather than sets. Example: retentionbalance 10000 and a receipt with rentention
            // 2500 give 12500. A later retention release subtracts from the same balance.
            Db.Execute(
                @"update clientinvoices i set retentionbalance = i.retentionbalance + r.rentention, holdbalance = i.holdbalance + r.hold
                  from clientrecievables r where r.banktransactionid = @id and i.clientinvoiceno = r.invoiceno", new { id }, tx);
        }

        private static void CaSaveDeductions(string refno, string invoiceNo, string ccs, string dcas, string sdcas, string amounts, NpgsqlTransaction tx)
        {
            // Four parallel lists, read by position.
            string[] cc = CaCsv(ccs), dca = CaCsv(dcas), sdca = CaCsv(sdcas), amount = CaCsv(amounts);
            // The amount list decides how many positions are read.
            for (int i = 0; i < amount.Length; i++)
            {
                // A blank amount skips the whole position, even when the other lists have entries
                // there.
                if (amount[i] == "")
                {
                    continue;
                }
                // Missing or blank cost centre and account heads are stored as null. invoiceNo is
                // null for advances.
                Db.Execute("insert into clientdeductions (refno, clientinvoiceno, cccode, dcacode, subdcacode, deducationvalue) values (@refno, @invoiceNo, @c, @d, @s, @v)",
                    new { refno, invoiceNo, c = CaAt(cc, i), d = CaAt(dca, i), s = CaAt(sdca, i), v = BankAmount(amount[i]) }, tx);
            }
        }

        // ---- Client advance (1106): money a client pays ahead against a PO.
        public List<Client> GetAdvPayPOClients()
        {
            // Clients that hold at least one Active PO, sorted by client code.
            return Db.Query<Client>("select c.clientid, c.client_code as clientcode from clients c where exists(select 1 from clientpos p where p.clientid = c.client_code and p.status = 'Active') order by 2");
        }

        public List<SubClient> GetAdvPayPOSubClients(string client)
        {
            return Db.Query<SubClient>(CaSubClientColumns + " where exists(select 1 from clientpos p where p.subclientid = s.subclientcode and p.clientid = @client and p.status = 'Active') order by s.subclientcode",
                new { client });
        }

        public List<CostCenter> GetAdvPayPOCC(string subClient)
        {
            // Here a null sub-client on either side compares as '0', so a null argument matches
            // POs with no sub-client.
            return Db.Query<CostCenter>(CaCostCentersWhere + " exists(select 1 from clientpos p where p.costcenter = c.cc_code and coalesce(p.subclientid, '0') = coalesce(@subClient, '0') and p.status = 'Active') order by c.cc_code",
                new { subClient });
        }

        public List<ClientPO> GetAdvPayPO(string client, string subClient, string cc)
        {
            // The sub-client passes through Chosen before the shared PO lookup used for invoices.
            return GetSubClientPOForInvoice(Chosen(subClient), cc, client);
        }

        /// <summary>A new advance, or (BankTransactionId given) the correction of a returned one.</summary>
        public string SaveClientAdvancePayment(AdvancePayment pay)
        {
            // A nonzero BankTransactionId goes to the correction path. Zero inserts a new advance.
            return pay.BankTransactionId != 0 ? UpdateClientAdvancePayment(pay) : Db.InTransaction(tx =>
            {
                // Returns the generated banktransactionid of the new advance.
                int id = (int)Db.Scalar(
                    @"insert into advancepayments (client, subclient, cccode, pono, requestdate, rano, basicvalue, invtotalvalue, paytypeid, bankid, transactiondate, number,
                                                   amount, remarks, status, roleid, createdby)
                      values (@Client, @SubClient, @CCCode, @PONo, @request, @RANo, @BasicValue, @InvTotalValue, @PaytypeId, @BankId, @date, @Number,
                              @Amount, @Remarks, '0', @Roleid, @Createdby) returning banktransactionid", CaAdvanceValues(pay), tx);
                // The reference is built from the new key, e.g. 12 gives "CA12". Taxes and
                // deductions are filed under it.
                string refno = "CA" + id;
                Db.Execute("update advancepayments set banktransactionrefno = @refno where banktransactionid = @id", new { refno, id }, tx);
                // These tax lines carry "CA<id>" in refno. CaTaxColumns joins tax lines to
                // invoices by number, so the invoice tax queries do not return them.
                CaSaveTaxes(refno, pay.CCCode, pay.Taxtypes, pay.Taxdcas, pay.Taxsdcas, pay.Taxnos, pay.Taxamounts, tx);
                // No invoice number is stored, so these deductions are found only by the "CA<id>"
                // reference.
                CaSaveDeductions(refno, null, pay.DedCcs, pay.DedDcas, pay.DedSubdcas, pay.DedAmounts, tx);
                // No effect is passed because approving an advance changes no other record.
                CaSubmit(ClientAdvanceOp, "advancepayments", "banktransactionid", id.ToString(), pay.Createdby, tx, null);
                return "Submitted";
            });
        }

        public AdvancePayment GetAdvancePaybyId(int transactionid)
        {
            // Gives the first matching row, or null when there is none.
            return GetVerificationAdvancePaybyId(transactionid).FirstOrDefault();
        }

        public List<AdvancePayment> GetVerificationAdvancePaybyId(int transactionId)
        {
            return Db.Query<AdvancePayment>(CaAdvanceColumns + " where a.banktransactionid = @transactionId", new { transactionId, moid = ClientAdvanceOp });
        }

        public List<AdvancePayment> GetVerificationAdvancePeyments(string roleId)
        {
            return Db.Query<AdvancePayment>(CaAdvanceColumns + CaWaiting("a", "banktransactionid") + " order by a.banktransactionid",
                new { role = Convert.ToInt32(roleId), moid = ClientAdvanceOp });
        }

        public string ApproveAdvancePayment(AdvancePayment pay)
        {
            // Decide is keyed by the advance's id as text.
            return Decide(ClientAdvanceOp, "advancepayments", "banktransactionid", pay.BankTransactionId.ToString(), pay.Roleid, pay.Action, pay.ApprovalNote, pay.Createdby);
        }

        public string UpdateClientAdvancePayment(AdvancePayment pay)
        {
            return Db.InTransaction(tx =>
            {
                // Only a Returned advance is changed. PO, client, sub-client and cost centre stay
                // as first saved.
                int count = Db.Execute(
                    @"update advancepayments set requestdate = coalesce(@request, requestdate), rano = coalesce(@RANo, rano), basicvalue = @BasicValue, invtotalvalue = @InvTotalValue,
                             paytypeid = coalesce(@PaytypeId, paytypeid), bankid = coalesce(@BankId, bankid), transactiondate = coalesce(@date, transactiondate),
                             number = coalesce(@Number, number), amount = @Amount, remarks = coalesce(@Remarks, remarks)
                      where banktransactionid = @BankTransactionId and status = 'Returned'", CaAdvanceValues(pay), tx);
                if (count == 0)
                {
                    return "Not returned";
                }
                // Null DedAmounts leaves deductions alone. The tax lines saved at creation are not
                // touched by a correction.
                if (pay.DedAmounts != null)
                {
                    // Rebuilds the "CA<id>" reference given at creation.
                    string refno = "CA" + pay.BankTransactionId;
                    Db.Execute("delete from clientdeductions where refno = @refno", new { refno }, tx);
                    CaSaveDeductions(refno, null, pay.DedCcs, pay.DedDcas, pay.DedSubdcas, pay.DedAmounts, tx);
                }
                CaSubmit(ClientAdvanceOp, "advancepayments", "banktransactionid", pay.BankTransactionId.ToString(), pay.Createdby, tx, null);
                return "Submitted";
            });
        }

        private static object CaAdvanceValues(AdvancePayment pay)
        {
            // A PaytypeId or BankId of 0 is sent as null, so the insert stores null and the update
            // keeps the stored value. CaAdvanceColumns coalesces null back to 0 when reading, so
            // the form sees 0 again.
            return new
            {
                pay.Client, SubClient = Chosen(pay.SubClient), pay.CCCode, pay.PONo, request = BankDate(pay.RequestDate), pay.RANo, pay.BasicValue, pay.InvTotalValue,
                PaytypeId = pay.PaytypeId == 0 ? (int?)null : pay.PaytypeId, BankId = pay.BankId == 0 ? (int?)null : pay.BankId, date = BankDate(pay.TransactionDate),
                pay.Number, pay.Amount, pay.Remarks, pay.Roleid, pay.Createdby, pay.BankTransactionId
            };
        }

        // ---- Retention (1108) and hold (1110) release: approved, the amounts paid come off the invoices' balances.
        public List<Client> GetRetentPayInvClients() { return CaReleaseClients("retentionbalance"); }
        /// <summary>
        /// Each retention lookup and its hold twin below differ only in the balance column.
        /// Together they narrow client, sub-client, cost centre, PO and then invoices, and list
        /// only Active invoices whose balance is above zero.
        /// </summary>
        public List<SubClient> GetRetentPayInvSubClients(string clientCode) { return CaReleaseSubClients("retentionbalance", clientCode); }
        public List<CostCenter> GetRetentPayInvCCbyClients(string client, string subClient) { return CaReleaseCostCenters("retentionbalance", client, subClient); }
        public List<ClientPO> GetRetentPayInvPO(string client, string subClient, string cc) { return CaReleasePOs("retentionbalance", client, subClient, cc); }
        public List<ClientInvoiceCreation> GetRetentPayInvDetails(string client, string subClient, string cc, string po) { return CaReleaseInvoices("retentionbalance", client, subClient, cc, po); }

        /// <summary>
        /// Same chain as the retention lookups, over holdbalance.
        /// </summary>
        public List<Client> GetHoldPayInvClients() { return CaReleaseClients("holdbalance"); }
        public List<SubClient> GetHoldPayInvSubClients(string clientCode) { return CaReleaseSubClients("holdbalance", clientCode); }
        public List<CostCenter> GetHoldPayInvCCbyClients(string client, string subClient) { return CaReleaseCostCenters("holdbalance", client, subClient); }
        public List<ClientPO> GetHoldPayInvPO(string client, string subClient, string cc) { return CaReleasePOs("holdbalance", client, subClient, cc); }
        public List<ClientInvoiceCreation> GetHoldPayInvDetails(string client, string subClient, string cc, string po) { return CaReleaseInvoices("holdbalance", client, subClient, cc, po); }

        public string SaveClientRetentionPayment(RetentionPayment pay)
        {
            // A correction is taken only when Action is "Update". CaId uses the text reference
            // number when it parses ("42" gives 42) and falls back to BankTransactionId. Otherwise
            // the id is 0 and a new release is inserted.
            int id = pay.Action == "Update" ? CaId(pay.BankTransactionRefNo, pay.BankTransactionId) : 0;
            // The paid amounts go in as Paid, and ReleaseId is the key the correction's where
            // clause uses.
            return CaSaveRelease(RetentionOp, "retentionpayments", "retentionbalance", id, pay.Createdby,
                new { pay.ClientCode, pay.SubClientCode, pay.CCCode, pay.PO, pay.BankID, pay.ModeOfPay, pay.No, PaymentDate = BankDate(pay.PaymentDate), pay.PaymentAmount,
                      pay.Remarks, pay.InvoiceNos, Paid = pay.PaidRetAmounts, pay.Roleid, pay.Createdby, ReleaseId = id });
        }

        public RetentionPayment GetVerificationRetentionDetailsbyRefno(string transRefno)
        {
            // A release's reference number is its id as text (see CaReleaseColumns), so the match
            // is on banktransactionid cast to text.
            RetentionPayment pay = Db.Single<RetentionPayment>(CaReleaseColumns("retentionpayments") + " where r.banktransactionid::text = @transRefno", new { transRefno, moid = RetentionOp });
            if (pay != null)
            {
                // Shows each invoice listed in the release with its current retention balance,
                // aliased retbalance.
                pay.RetInvDetailsList = Db.Query<RetInvoiceDetails>(CaReleaseInvoiceLines("retentionbalance as retbalance"), new { nos = CaCsv(pay.InvoiceNos) });
            }
            return pay;
        }

        public List<RetentionPayment> GetVerificationRetentionPeyments(string roleId)
        {
            return Db.Query<RetentionPayment>(CaReleaseColumns("retentionpayments") + CaWaiting("r", "banktransactionid") + " order by r.banktransactionid",
                new { role = Convert.ToInt32(roleId), moid = RetentionOp });
        }

        public string ApproveRetentionPayment(RetentionPayment pay)
        {
            // The reference number is preferred when it parses as an integer, otherwise the id is
            // used.
            int id = CaId(pay.BankTransactionRefNo, pay.BankTransactionId);
            // Approval subtracts the paid amounts from the listed invoices' retention balances.
            return Decide(RetentionOp, "retentionpayments", "banktransactionid", id.ToString(), pay.Roleid, pay.Action, pay.ApprovalNote, pay.Createdby,
                t => CaApplyRelease("retentionpayments", "retentionbalance", id, t));
        }

        public string UpdateClientRetentionPayment(RetentionPayment pay)
        {
            // Sets Action on the caller's object, so the save below takes the correction path.
            pay.Action = "Update";
            return SaveClientRetentionPayment(pay);
        }

        public string SaveClientHoldPayment(HoldPayment pay)
        {
            // Here the reference number is already an integer, and a nonzero one is used in
            // preference to BankTransactionId.
            int id = pay.Action == "Update" ? (pay.BankTransactionRefNo != 0 ? pay.BankTransactionRefNo : pay.BankTransactionId) : 0;
            return CaSaveRelease(HoldOp, "holdpayments", "holdbalance", id, pay.Createdby,
                new { pay.ClientCode, pay.SubClientCode, pay.CCCode, pay.PO, pay.BankID, pay.ModeOfPay, pay.No, PaymentDate = BankDate(pay.PaymentDate), pay.PaymentAmount,
                      pay.Remarks, pay.InvoiceNos, Paid = pay.PaidHoldAmounts, pay.Roleid, pay.Createdby, ReleaseId = id });
        }

        public HoldPayment GetVerificationHoldDetailsbyRefno(string transRefno)
        {
            HoldPayment pay = Db.Single<HoldPayment>(CaReleaseColumns("holdpayments") + " where r.banktransactionid::text = @transRefno", new { transRefno, moid = HoldOp });
            if (pay != null)
            {
                // The hold balance keeps its own column name.
                pay.HoldInvoiceList = Db.Query<HoldInvoiceDetails>(CaReleaseInvoiceLines("holdbalance"), new { nos = CaCsv(pay.InvoiceNos) });
            }
            return pay;
        }

        public List<HoldPayment> GetVerificationholdPeyments(string roleId)
        {
            return Db.Query<HoldPayment>(CaReleaseColumns("holdpayments") + CaWaiting("r", "banktransactionid") + " order by r.banktransactionid",
                new { role = Convert.ToInt32(roleId), moid = HoldOp });
        }

        public string ApproveHoldPayment(HoldPayment pay)
        {
            // Same choice of id as SaveClientHoldPayment's correction path.
            int id = pay.BankTransactionRefNo != 0 ? pay.BankTransactionRefNo : pay.BankTransactionId;
            return Decide(HoldOp, "holdpayments", "banktransactionid", id.ToString(), pay.Roleid, pay.Action, pay.ApprovalNote, pay.Createdby,
                t => CaApplyRelease("holdpayments", "holdbalance", id, t));
        }

        public string UpdateClientHoldPayment(HoldPayment pay)
        {
            // Sets Action on the caller's object so the save takes the correction path.
            pay.Action = "Update";
            return SaveClientHoldPayment(pay);
        }

        /// <summary>A new release (id 0) or the correction of a returned one.</summary>
        private static string CaSaveRelease(int moid, string table, string balance, int id, string createdBy, object values)
        {
            return Db.InTransaction(tx =>
            {
                // For a new release, id is reassigned to the generated key. The effect lambda
                // below captures the variable, so it uses that new key.
                if (id == 0)
                {
                    // A BankID of 0 is stored as null through nullif.
                    id = (int)Db.Scalar(
                        $@"insert into {table} (clientcode, subclientcode, cccode, po, bankid, modeofpay, no, paymentdate, paymentamount, remarks, invoicenos, paidamounts,
                                               status, roleid, createdby)
                           values (@ClientCode, @SubClientCode, @CCCode, @PO, nullif(@BankID, 0), @ModeOfPay, @No, @PaymentDate, @PaymentAmount, @Remarks, @InvoiceNos, @Paid,
                                   '0', @Roleid, @Createdby) returning banktransactionid", values, tx);
                }
                else if (Db.Execute(
                    $@"update {table} set bankid = coalesce(nullif(@BankID, 0), bankid), modeofpay = coalesce(@ModeOfPay, modeofpay), no = coalesce(@No, no),
                              paymentdate = coalesce(@PaymentDate, paymentdate), paymentamount = @PaymentAmount, remarks = coalesce(@Remarks, remarks),
                              invoicenos = coalesce(@InvoiceNos, invoicenos), paidamounts = coalesce(@Paid, paidamounts)
                       where banktransactionid = @ReleaseId and status = 'Returned'", values, tx) == 0)
                {
                    // No Returned release with ReleaseId exists, so nothing is resubmitted.
                    return "Not returned";
                }
                // Keys the hierarchy by the release id as text. If active at once, the amounts
                // paid come off the invoices' balances now.
                CaSubmit(moid, table, "banktransactionid", id.ToString(), createdBy, tx, t => CaApplyRelease(table, balance, id, t));
                return "Submitted";
            });
        }

        private static void CaApplyRelease(string table, string balance, int id, NpgsqlTransaction tx)
        {
            // Reads the stored lists, not the caller's, so the balances move by what was saved and
            // submitted.
            var row = Db.Single<CaReleaseRow>($"select invoicenos, paidamounts from {table} where banktransactionid = @id", new { id }, tx);
            // Invoice numbers and paid amounts pair up by position.
            string[] nos = CaCsv(row.InvoiceNos), paid = CaCsv(row.PaidAmounts);
            // The invoice list decides the count. Example: invoicenos "A1,A2" with paidamounts
            // "3000,1500" lowers A1's balance by 3000 and A2's by 1500. It subtracts, so it must
            // run once per release.
            for (int i = 0; i < nos.Length; i++)
            {
                // The balance column name is put into the SQL text, so it must be one of the
                // column names the callers pass.
                Db.Execute($"update clientinvoices set {balance} = {balance} - @amount where clientinvoiceno = @no", new { amount = BankAmount(CaAt(paid, i)), no = nos[i] }, tx);
            }
        }

        /// <summary>
        /// Row shape for reading just the two stored lists of a release.
        /// </summary>
        private class CaReleaseRow
        {
            public string InvoiceNos { get; set; }
            public string PaidAmounts { get; set; }
        }

        private static List<Client> CaReleaseClients(string balance)
        {
            // Clients with at least one Active invoice whose chosen balance is above zero.
            return Db.Query<Client>($"select c.clientid, c.client_code as clientcode from clients c where exists(select 1 from clientinvoices i where i.clientcode = c.client_code and i.status = 'Active' and i.{balance} > 0) order by 2");
        }

        private static List<SubClient> CaReleaseSubClients(string balance, string client)
        {
            // Sub-clients of the client that have an Active invoice with a positive balance.
            return Db.Query<SubClient>(CaSubClientColumns + $" where exists(select 1 from clientinvoices i where i.subclientcode = s.subclientcode and i.clientcode = @client and i.status = 'Active' and i.{balance} > 0) order by s.subclientcode",
                new { client });
        }

        private static List<CostCenter> CaReleaseCostCenters(string balance, string client, string subClient)
        {
            // A null sub-client on either side compares as an empty string, so invoices with no
            // sub-client match when none is chosen.
            return Db.Query<CostCenter>(CaCostCentersWhere + $" exists(select 1 from clientinvoices i where i.cccode = c.cc_code and i.clientcode = @client and coalesce(i.subclientcode, '') = coalesce(@sub, '') and i.status = 'Active' and i.{balance} > 0) order by c.cc_code",
                new { client, sub = Chosen(subClient) });
        }

        private static List<ClientPO> CaReleasePOs(string balance, string client, string subClient, string cc)
        {
            // POs are listed when an Active invoice on them, for this client, sub-client and cost
            // centre, still has a positive balance.
            return Db.Query<ClientPO>(
                $"select p.clientpoid, p.pono as ponumber from clientpos p where exists(select 1 from clientinvoices i where i.ponumber = p.pono and i.clientcode = @client and coalesce(i.subclientcode, '') = coalesce(@sub, '') and i.cccode = @cc and i.status = 'Active' and i.{balance} > 0) order by p.pono",
                new { client, sub = Chosen(subClient), cc });
        }

        private static List<ClientInvoiceCreation> CaReleaseInvoices(string balance, string client, string subClient, string cc, string po)
        {
            // moid is supplied for the approval-note subquery in CaInvoiceColumns.
            return Db.Query<ClientInvoiceCreation>(CaInvoiceColumns + $" where i.clientcode = @client and coalesce(i.subclientcode, '') = coalesce(@sub, '') and i.cccode = @cc and i.ponumber = @po and i.status = 'Active' and i.{balance} > 0 order by i.clientinvoiceno",
                new { client, sub = Chosen(subClient), cc, po, moid = ClientInvoiceOp });
        }

        private static string CaReleaseColumns(string table)
        {
            // paidamounts is selected under two names so the same query fills PaidRetAmounts of
            // RetentionPayment and PaidHoldAmounts of HoldPayment. The reference number is the id
            // as text. The bank join is left, so releases with no bank still appear.
            return $@"select r.banktransactionid, r.banktransactionid::text as banktransactionrefno, r.clientcode, r.subclientcode, r.cccode, r.po, r.bankid, b.bankname, b.bankname as bank,
                             r.modeofpay, r.no, r.paymentdate, r.paymentamount, r.remarks, r.invoicenos, r.paidamounts as paidretamounts, r.paidamounts as paidholdamounts, r.status,
                             r.createdby, @moid as moid, {CaLastRemarks("r.banktransactionid")} as approvalnote
                      from {table} r left join bankdetails b on b.bankid = r.bankid";
        }

        private static string CaReleaseInvoiceLines(string balance)
        {
            // balance may carry its own alias, as the retention caller's does. any(@nos) takes the
            // array from CaCsv, and an empty array returns no rows.
            return $"select clientinvoiceno, ponumber, to_char(invoicedate, 'YYYY-MM-DD') as invoicedate, {balance} from clientinvoices where clientinvoiceno = any(@nos) order by clientinvoiceno";
        }

        // ---- Shared pieces
        /// <summary>Starts (or restarts) a record in its operation's hierarchy and stores the status; runs what approval does when it is active at once.</summary>
        private static string CaSubmit(int moid, string table, string key, string id, string createdBy, NpgsqlTransaction tx, Action<NpgsqlTransaction> whenActive)
        {
            // The status string that Approvals.Start returns is what gets stored on the record.
            string status = Approvals.Start(moid, id, createdBy, tx);
            // The key is compared as text because ids arrive as strings whether the column is text
            // or an integer.
            Db.Execute($"update {table} set status = @status where {key}::text = @id", new { status, id }, tx);
            // The effect runs here only when the record is active at once. Otherwise it is left to
            // the approval path through Decide.
            if (status == Approvals.Active)
            {
                whenActive?.Invoke(tx);
            }
            return status;
        }

        /// <summary>Records waiting at the role's level, and the role's own records returned to it for correction.</summary>
        private static string CaWaiting(string alias, string key)
        {
            // Returns a whole clause starting with " where", so callers can add only an ordering
            // after it. A row qualifies when it is pending for this role under this operation, or
            // when it is Returned and carries this role id.
            return $" where exists(select 1 from pendingapprovals w where w.moid = @moid and w.recordid = {alias}.{key}::text and w.roleid = @role) or ({alias}.status = 'Returned' and {alias}.roleid = @role)";
        }

        private static string CaLastRemarks(string key)
        {
            // Takes the newest history remark by highest historyid, or null when the record has
            // none. It relies on @moid being among the query's parameters.
            return $"(select h.remarks from approvalhistory h where h.moid = @moid and h.recordid = {key}::text order by h.historyid desc limit 1)";
        }

        private const string CaSubClientColumns = "select s.subclientid, s.subclientcode, s.subclientcode as subclientcodename from subclients s";
        private const string CaSubDcaColumns =
            "select s.subdcaid, s.subdcaid as subdcacodeid, s.dcaid as dcacodeid, d.dcacode, s.subdcacode, s.subdcaname, s.subdcaid::text as subdcaidstr from subdcas s join dcas d on d.dcaid = s.dcaid";
        /// <summary>
        /// Ends with "where", so each caller appends its own condition.
        /// </summary>
        private const string CaCostCentersWhere = "select c.cc_id, c.cc_code, c.cc_name from costcenters c where";

        private static readonly string CaPoColumns =
            @"select p.pono, p.postartdate, p.pocompletiondate, p.povalue, p.gst, p.total, p.clientid, p.subclientid, p.costcenter, p.mobilizeadvance, p.rabill, p.rabilldues,
                     p.advancesettelment, p.status, p.createdby, p.createddate, p.roleid, @moid as moid, " + CaLastRemarks("p.pono") + @" as approvalnote
              from clientpos p";

        /// <summary>
        /// Amendment columns plus the latest approval remark, keyed by amendment number.
        /// </summary>
        private static readonly string CaAmendColumns =
            @"select a.rowid, a.amendpono, a.oldpono, a.amendcostcenter, a.amendpocompletiondate, a.presentpovalue, a.amendpovalue, a.amendegst, a.amendtotalvalue,
                     a.status, a.createdby, a.createddate, a.roleid, @moid as moid, " + CaLastRemarks("a.amendpono") + @" as approvalnote
              from clientpoamends a";

        /// <summary>
        /// Left joins keep invoices whose client or sub-client has no matching master row. The
        /// dates are also given as YYYY-MM-DD text for the verification screens.
        /// </summary>
        private static readonly string CaInvoiceColumns =
            @"select i.clientinvoiceid, i.clientinvoiceno, i.invoicetype, i.invoicesubtype, i.cccode, i.clientcode, i.subclientcode, i.ponumber, i.rano, i.invoicedate,
                     i.invoicemakingdate, to_char(i.invoicedate, 'YYYY-MM-DD') as verificationinvdate, to_char(i.invoicemakingdate, 'YYYY-MM-DD') as verificationmakingdate,
                     i.basicvalue, i.total, i.invoiceremarks, i.isgstapplicable, i.companygst, i.clientgst, i.gsttype, i.istcsapplicable, i.tcsdca, i.tcssdca, i.tcsamount,
                     i.retentionbalance, i.holdbalance, i.status, i.createdby, i.roleid, @moid as moid, c.client_name as clientname, s.branch as subclientname,
                     " + CaLastRemarks("i.clientinvoiceno") + @" as approvalnote
              from clientinvoices i left join clients c on c.client_code = i.clientcode left join subclients s on s.subclientcode = i.subclientcode";

        /// <summary>
        /// The inner join returns only tax lines whose refno is an invoice number.
        /// </summary>
        private const string CaTaxColumns =
            @"select t.typesoftaxname, t.cccode, t.dcacode, t.subdcacode, t.taxno, t.taxvalue::text as taxvalue, i.tcsdca, i.tcssdca, i.tcsamount::text as tcsvalue
              from clienttaxes t join clientinvoices i on i.clientinvoiceno = t.refno";

        /// <summary>
        /// The inner join lists only receipts whose invoice exists. Invoice values come from the
        /// invoice, with total given under two names.
        /// </summary>
        private static readonly string CaRecievableColumns =
            @"select r.banktransactionid, r.banktransactionrefno, r.invoicecategory, r.paytypeid, y.paymenttype, r.cccode, c.cc_name as ccname, r.client, r.subclient, r.pono,
                     r.invoiceno, i.rano, to_char(i.invoicedate, 'YYYY-MM-DD') as invoicedate, to_char(i.invoicemakingdate, 'YYYY-MM-DD') as invoicemakingdate,
                     i.basicvalue as basic_value, i.total as sub_total, i.total as invoice_value, r.remarks, r.advance, r.rentention, r.hold, r.bankid, b.bankname as bank,
                     r.transactiondate, to_char(r.transactiondate, 'YYYY-MM-DD') as returnpaydate, r.number, r.amount, r.status, r.createdby, r.roleid, @moid as moid,
                     " + CaLastRemarks("r.banktransactionid") + @" as approvalnote
              from clientrecievables r join clientinvoices i on i.clientinvoiceno = r.invoiceno left join costcenters c on c.cc_code = r.cccode
                   left join bankdetails b on b.bankid = r.bankid left join paymenttypes y on y.paytypeid = r.paytypeid";

        /// <summary>
        /// paytypeid and bankid read back as 0 when null, matching how CaAdvanceValues writes 0 as
        /// null.
        /// </summary>
        private static readonly string CaAdvanceColumns =
            @"select a.banktransactionid, a.banktransactionrefno, a.client, a.subclient, a.cccode, c.cc_name as ccname, a.pono, to_char(a.requestdate, 'YYYY-MM-DD') as requestdate,
                     a.rano, a.basicvalue, a.invtotalvalue, coalesce(a.paytypeid, 0) as paytypeid, coalesce(a.bankid, 0) as bankid, b.bankname as bank,
                     to_char(a.transactiondate, 'YYYY-MM-DD') as transactiondate, a.number, a.amount, a.remarks, a.status, a.createdby, a.roleid, @moid as moid,
                     " + CaLastRemarks("a.banktransactionid") + @" as approvalnote
              from advancepayments a left join costcenters c on c.cc_code = a.cccode left join bankdetails b on b.bankid = a.bankid";

        private static string[] CaCsv(string values)
        {
            // Null or empty input gives an empty array. Otherwise entries are split on commas and
            // trimmed, e.g. "A, B,,C" gives "A", "B", "", "C". A value containing a comma cannot
            // be carried.
            return string.IsNullOrEmpty(values) ? new string[0] : values.Split(',').Select(v => v.Trim()).ToArray();
        }

        private static string CaAt(string[] values, int i)
        {
            // An index past the end or a blank entry gives null, so shorter lists fill the
            // remaining positions with nulls.
            return i < values.Length && values[i] != "" ? values[i] : null;
        }

        private static int CaId(string refno, int id)
        {
            int parsed;
            // A null, empty or non-numeric reference falls back to the given id.
            return int.TryParse(refno, out parsed) ? parsed : id;
        }
    }
}
