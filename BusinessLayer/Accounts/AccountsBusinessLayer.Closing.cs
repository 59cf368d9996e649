/*
 * Handles requests to close master records of eight kinds through the approval workflow. The
 * Closings table maps each kind to its master operation id, its table and its code column, and
 * every public method passes a literal kind name to one of three helpers. CloseStateOf reads the
 * latest close request of one record as a role sees it, and ClosesWaiting lists the requests
 * pending at a role. SubmitClose runs in one transaction: it either creates a request and starts
 * its approval, or records the role's decision on the waiting request. When the approval ends
 * Active, CloseRecord marks the master row 'Closed' at once, except for banks, which stay approved
 * until CloseBankAccounts performs the final close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Closing master records: a submit on a record without a close waiting requests its close (closerequests, keyed
    /// in the approval tables by closeid under the master's closing operation, 900-907); a submit by the role the
    /// request waits for approves it at that level (or returns/rejects it, as Action says). The last approval closes
    /// the record; a bank account is closed afterwards by CloseBankAccounts.
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>Per master: its closing operation, its table and code column (the record's status becomes 'Closed').</summary>
        private static readonly Dictionary<string, Tuple<int, string, string>> Closings = new Dictionary<string, Tuple<int, string, string>>
        {
            { "Bank", Tuple.Create(900, "bankdetails", "bankid") },
            { "CostCenter", Tuple.Create(901, "costcenters", "cc_code") },
            { "DCA", Tuple.Create(902, "dcas", "dcacode") },
            { "SubDCA", Tuple.Create(903, "subdcas", "subdcacode") },
            { "IT", Tuple.Create(904, "itcodes", "itcode") },
            { "Client", Tuple.Create(905, "clients", "client_code") },
            { "SubClient", Tuple.Create(906, "subclients", "subclientcode") },
            { "TermLoanAgency", Tuple.Create(907, "termloanagencies", "agencyid") }
        };

        // The latest close request of a record as the role sees it: the close fields every master's entity carries.
        private const string CloseState =
            @"select case when r.status in ('0', 'Active') then 1 else 0 end as closenotificationexist, r.closingdate, r.remarks as closeremarks,
                     r.status as closestatus, @moid as moid,
                     coalesce((select min(levelofapproval) from workflowlevels w where w.moid = @moid and w.roleid = @roleId), 0) as currentrolelevel,
                     coalesce(a.workflowlevelid, 0) as closeminrolelevel,
                     (select count(*) from workflowlevels w where w.moid = @moid) as closemaxrolelevel,
                     case when r.closeid is null or r.status not in ('0', 'Active') or p.recordid is not null then 'Yes' else 'No' end as closelevelaccess
              from (select 1) x
              left join lateral (select * from closerequests c where c.closingfor = @closingFor and c.recordcode = @code order by c.closeid desc limit 1) r on true
              left join approvals a on a.moid = @moid and a.recordid = r.closeid::text
              left join pendingapprovals p on p.moid = @moid and p.recordid = r.closeid::text and p.roleid = @roleId";

        /// <summary>
        /// Fills any entity that carries the close fields from the single row CloseState yields.
        /// The dummy from (select 1) with left joins gives a row even when the record has no close
        /// request; then closenotificationexist is 0, closeminrolelevel is 0 and closelevelaccess
        /// is 'Yes'. currentrolelevel is the lowest level the role holds for the moid, or 0 when it
        /// holds none, and closemaxrolelevel counts the workflow levels of the moid.
        /// closelevelaccess is 'No' only while the latest request is '0' or 'Active' and has no
        /// pendingapprovals row for the role.
        /// </summary>
        private static T CloseStateOf<T>(string closingFor, string code, int roleId) where T : new()
        {
            // Closings[closingFor] throws KeyNotFoundException for a kind outside its keys. For a
            // bank with id 12, the query runs with moid 900, closingFor 'Bank' and code '12'.
            return Db.Single<T>(CloseState, new { moid = Closings[closingFor].Item1, closingFor, code, roleId });
        }

        /// <summary>The close requests waiting for the role, with the record's code and name under the entity's own names.</summary>
        private static List<T> ClosesWaiting<T>(string closingFor, int roleId, string codeName, string nameName) where T : new()
        {
            // The code and name aliases are spliced into the select so the rows map onto each
            // entity's own property names, e.g. 'bankid' and 'bankname' for AddBankDetails. Rows
            // come from pendingapprovals joined on moid and the closeid as text, so only requests
            // with a pending entry for the role appear, oldest closeid first. Both
            // closeminrolelevel and currentrolelevel take that entry's level.
            return Db.Query<T>(
                "select r.recordcode as " + codeName + ", r.recordname as " + nameName + @", r.closingdate, r.remarks as closeremarks, r.status as closestatus,
                        1 as closenotificationexist, r.moid, p.workflowlevelid as closeminrolelevel, p.workflowlevelid as currentrolelevel, 'Yes' as closelevelaccess
                  from closerequests r join pendingapprovals p on p.moid = r.moid and p.recordid = r.closeid::text
                  where r.closingfor = @closingFor and p.roleid = @roleId order by r.closeid",
                new { closingFor, roleId });
        }

        /// <summary>Requests the close of a record, or decides on the request waiting for the role; returns where it stands.</summary>
        private static string SubmitClose(string closingFor, string code, string name, DateTime date, string remarks, string action, int roleId, string createdBy)
        {
            int moid = Closings[closingFor].Item1;
            // The lookup, the insert or the decision, the master update and the request's status
            // update all share tx.
            return Db.InTransaction(tx =>
            {
                // A request in status '0' is the one awaiting decisions. When one exists, a second
                // submit on the same record decides on it instead of adding another request.
                object waiting = Db.Scalar("select closeid from closerequests where closingfor = @closingFor and recordcode = @code and status = '0'",
                    new { closingFor, code }, tx);
                string status;
                int closeid;
                if (waiting == null)
                {
                    // A new request stores the posted date, or today when the form left the date
                    // at default(DateTime). RETURNING gives the serial closeid, which in text form
                    // is the record id the approval tables use.
                    closeid = (int)Db.Scalar(
                        @"insert into closerequests (closingfor, moid, recordcode, recordname, closingdate, remarks, status, createdby)
                          values (@closingFor, @moid, @code, @name, @date, @remarks, '0', @createdBy) returning closeid",
                        new { closingFor, moid, code, name, date = date == default(DateTime) ? DateTime.Today : date, remarks, createdBy }, tx);
                    // The status returned by Approvals.Start goes through the same closing check
                    // below as a decision's status does.
                    status = Approvals.Start(moid, closeid.ToString(), createdBy, tx);
                }
                else
                {
                    closeid = (int)waiting;
                    // Returned and Rejected pass through as given. Any other Action becomes the
                    // first choice Approvals.Choices offers this role under the moid, or null when
                    // it offers none.
                    string decision = action == Approvals.Returned || action == Approvals.Rejected ? action : Approvals.Choices(moid, roleId).FirstOrDefault();
                    status = Approvals.Decide(moid, closeid.ToString(), roleId, decision, remarks, createdBy, tx);
                    // A null status means the request was not waiting for this role; closerequests
                    // is left untouched.
                    if (status == null)
                    {
                        return null;
                    }
                }
                // An approval that ends Active closes a non-bank master record in the same
                // transaction. A bank's request stays Active until CloseBankAccounts finishes the
                // close.
                if (status == Approvals.Active && closingFor != "Bank")
                {
                    status = "Closed";
                    CloseRecord(closingFor, code, tx);
                }
                // The request row takes the final status: for example 'Closed' after the last
                // approval of a cost centre, or Active for a fully approved bank.
                Db.Execute("update closerequests set status = @status where closeid = @closeid", new { status, closeid }, tx);
                // Pending becomes 'Submitted' when this call created the request, and
                // Approvals.Verified when it recorded a decision. Active, which by now can only be
                // a bank's, becomes Approvals.Approved. 'Closed', Returned and Rejected are
                // returned as they are.
                return status == Approvals.Pending ? (waiting == null ? "Submitted" : Approvals.Verified) : status == Approvals.Active ? Approvals.Approved : status;
            });
        }

        /// <summary>The record's status becomes 'Closed'.</summary>
        private static void CloseRecord(string closingFor, string code, NpgsqlTransaction tx)
        {
            // Table and column come from Closings, so the name must be one of its keys.
            var closing = Closings[closingFor];
            // The code column is cast to text so numeric keys such as bankid compare with the
            // string code, e.g. bankid 12 with '12'.
            Db.Execute("update " + closing.Item2 + " set status = 'Closed' where " + closing.Item3 + "::text = @code", new { code }, tx);
        }

        /// <summary>
        /// Bank ids are numeric, so the id is passed as text to match closerequests.recordcode.
        /// </summary>
        public AddBankDetails GetBankCloseVerificationPendings(int bankId, int roleId) { return CloseStateOf<AddBankDetails>("Bank", bankId.ToString(), roleId); }

        public string SaveBankCloseNotifications(AddBankDetails newBank)
        {
            // One call serves both the first request and every later decision; which one it is
            // depends on whether a '0' request exists.
            return SubmitClose("Bank", newBank.Bankid.ToString(), newBank.BankName, newBank.ClosingDate, newBank.CloseRemarks, newBank.Action, newBank.RoleId, newBank.Createdby);
        }

        /// <summary>The final close of a bank account whose close request is approved.</summary>
        public string CloseBankAccounts(AddBankDetails closeBankAcc)
        {
            // Marks a bank closed for good, but only after its close request has been fully
            // approved.
            return Db.InTransaction(tx =>
            {
                // Only a bank request in status 'Active' qualifies, which SubmitClose leaves
                // behind when the bank's last approval is given.
                int count = Db.Execute("update closerequests set status = 'Closed' where closingfor = 'Bank' and recordcode = @code and status = 'Active'",
                    new { code = closeBankAcc.Bankid.ToString() }, tx);
                // No Active request means approval is not finished or the bank is already closed,
                // and bankdetails is left as it is.
                if (count == 0)
                {
                    return "Close not approved";
                }
                // The request and the bankdetails row both become 'Closed' within the same tx.
                CloseRecord("Bank", closeBankAcc.Bankid.ToString(), tx);
                return "Closed";
            });
        }

        public List<AddBankDetails> GetCloseBankDetailsbyRoleid(int roleid, string linenofunctionality) { return ClosesWaiting<AddBankDetails>("Bank", roleid, "bankid", "bankname"); }

        public AddCostCenter GetCCCloseVerificationPendings(string ccCode, int roleId, string ccType) { return CloseStateOf<AddCostCenter>("CostCenter", ccCode, roleId); }

        public string SaveCCCloseNotifications(AddCostCenter newCClst)
        {
            return SubmitClose("CostCenter", newCClst.CCCode, newCClst.CCName, newCClst.ClosingDate, newCClst.CloseRemarks, newCClst.Action, newCClst.RoleId, newCClst.Createdby);
        }

        public List<AddCostCenter> GetCloseCCDetailsbyRoleid(int roleid, string linenofunctionality, string createdby)
        {
            return ClosesWaiting<AddCostCenter>("CostCenter", roleid, "cccode", "ccname");
        }

        /// <summary>
        /// The close request of a DCA is keyed by its code.
        /// </summary>
        public DCAdetails GetDCACloseVerificationPendings(int dcaId, string dcaCode, int roleId) { return CloseStateOf<DCAdetails>("DCA", dcaCode, roleId); }

        public string CloseDcaNotifications(BasicDCADetails newDCA)
        {
            // BasicDCADetails carries the date as CloseDate and the remarks as Remarks, unlike the
            // other entities.
            return SubmitClose("DCA", newDCA.DCACode, newDCA.DCAName, newDCA.CloseDate, newDCA.Remarks, newDCA.Action, newDCA.RoleId, newDCA.Createdby);
        }

        public List<DCAdetails> GetCloseDCADetailsbyRoleid(int roleid, string linenofunctionality)
        {
            // Runs the same pending query twice, once into DCAdetails and once into
            // BasicDCADetails, and pairs the rows by position with Zip. Both queries are ordered
            // by closeid, so each DCAdetails gets the BasicDCAInfo of the same request. Zip stops
            // at the shorter list.
            return ClosesWaiting<DCAdetails>("DCA", roleid, "dcacode", "dcaname")
                .Zip(ClosesWaiting<BasicDCADetails>("DCA", roleid, "dcacode", "dcaname"), (waiting, record) => { waiting.BasicDCAInfo = record; return waiting; }).ToList();
        }

        public SubDCA GetSubDCACloseVerificationPendings(string subDcacode, int roleId) { return CloseStateOf<SubDCA>("SubDCA", subDcacode, roleId); }

        public string CloseSubDcaNotifications(SubDCA newsubdcalst)
        {
            return SubmitClose("SubDCA", newsubdcalst.SubDCACode, newsubdcalst.SubDCAName, newsubdcalst.ClosingDate, newsubdcalst.CloseRemarks, newsubdcalst.Action,
                newsubdcalst.RoleId, newsubdcalst.Createdby);
        }

        public List<SubDCA> GetCloseSubDCADetailsbyRoleid(int roleid, string linenofunctionality) { return ClosesWaiting<SubDCA>("SubDCA", roleid, "subdcacode", "subdcaname"); }

        public ITCode GetITCloseVerificationPendings(int itId, int roleId, string itCode) { return CloseStateOf<ITCode>("IT", itCode, roleId); }

        public string CloseITNotifications(ITCode newIT)
        {
            return SubmitClose("IT", newIT.ItCode, newIT.ItName, newIT.ClosingDate, newIT.CloseRemarks, newIT.Action, newIT.RoleId, newIT.CreatedBy);
        }

        public List<ITCode> GetCloseITDetailsbyRoleid(int roleid, string linenofunctionality) { return ClosesWaiting<ITCode>("IT", roleid, "itcode", "itname"); }

        public AddClient GetClientCloseVerificationPendings(string clientCode, int roleId) { return CloseStateOf<AddClient>("Client", clientCode, roleId); }

        public string CloseClientNotifications(AddClient newCL)
        {
            // Clients carry the decision in CloseAction rather than Action.
            return SubmitClose("Client", newCL.Client_Code, newCL.Client_Name, newCL.ClosingDate, newCL.CloseRemarks, newCL.CloseAction, newCL.RoleId, newCL.Createdby);
        }

        public List<AddClient> GetCloseClientDetailsbyRoleid(int roleid, string linenofunctionality) { return ClosesWaiting<AddClient>("Client", roleid, "client_code", "client_name"); }

        public AddSubClient GetSubClientCloseVerificationPendings(string subClientCode, int roleId) { return CloseStateOf<AddSubClient>("SubClient", subClientCode, roleId); }

        public string CloseSubClientNotifications(AddSubClient closesubClient)
        {
            // The record name stored for a sub client is ClientName, and ClosesWaiting maps it
            // back to clientname.
            return SubmitClose("SubClient", closesubClient.SubClientCode, closesubClient.ClientName, closesubClient.ClosingDate, closesubClient.CloseRemarks,
                closesubClient.CloseAction, closesubClient.RoleId, closesubClient.Createdby);
        }

        public List<AddSubClient> GetCloseSubClientDetailsbyRoleid(int roleid, string linenofunctionality)
        {
            return ClosesWaiting<AddSubClient>("SubClient", roleid, "subclientcode", "clientname");
        }

        public AddTermLoan GetAgencyCloseVerificationPendings(int agencyId, int roleId, string agencyCode) { return CloseStateOf<AddTermLoan>("TermLoanAgency", agencyCode, roleId); }

        public string CloseAgencyNotifications(AddTermLoan newTL)
        {
            // AgencyId is the agency's code here and is stored as the request's recordcode.
            return SubmitClose("TermLoanAgency", newTL.AgencyId, newTL.AgencyName, newTL.ClosingDate, newTL.CloseRemarks, newTL.Action, newTL.RoleId, newTL.Createdby);
        }

        public List<AddTermLoan> GetCloseTLAgemcyDetailsbyRoleid(int roleid, string linenofunctionality)
        {
            return ClosesWaiting<AddTermLoan>("TermLoanAgency", roleid, "agencyid", "agencyname");
        }

        public List<ClosingDetailsForAll> GetClosingDetailsForAll()
        {
            // Lists every close request of every kind, newest first, with the level reached in
            // approvals, or 0 when no approvals row exists.
            return Db.Query<ClosingDetailsForAll>(
                @"select r.closingfor, r.recordcode, r.recordname, r.closingdate, r.remarks, r.status, coalesce(a.workflowlevelid, 0) as workflowlevelid, r.createdby
                  from closerequests r left join approvals a on a.moid = r.moid and a.recordid = r.closeid::text order by r.closeid desc");
        }
    }
}
