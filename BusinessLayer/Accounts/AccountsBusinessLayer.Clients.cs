/*
 * Manages clients and their sub-clients in PostgreSQL: listing and reading them, saving new ones,
 * editing them, and handing them to approval. Client reads start from ClientColumns and sub-client
 * reads from SubClientColumns, with each caller appending its own filter, join or order clause;
 * WithGst and SubClientsWithGst then attach the matching clientgst rows through GstLines. Each
 * save or edit runs in one Db.InTransaction call, and the same tx is passed to the row write, to
 * SaveGst and to Submit. Approval decisions go to Decide with the operation number, table name and
 * key column of the record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Clients and their sub-clients, each with GST lines (clientgst, one a state). A new one waits for approval
    /// (master operations 116 Client and 176 SubClient, keyed by the code given at saving: CL-0001, SC-0001), and so
    /// does a returned one once corrected.
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>
        /// Also written as the literal 116 in ClientColumns and in the pendingapprovals join of
        /// GetVerifyClientDetails, so all three must change together.
        /// </summary>
        private const int ClientCreation = 116;
        /// <summary>
        /// Also written as the literal 176 in SubClientColumns and GetVerificationSubClient, so
        /// they must be kept in step with this value.
        /// </summary>
        private const int SubClientCreation = 176;

        /// <summary>
        /// Ends with no where or order clause so that callers can append one. The left joins keep
        /// clients whose group ids match no row, and their names come back null. The group ids are
        /// held as text in clients, which is why the joined ids are cast to text.
        /// </summary>
        private const string ClientColumns =
            @"select c.clientid, c.clientid::text as client_id, c.client_code, c.client_name, c.category, c.tinno, c.panno, c.tanno,
                     c.contact_person_name, c.person_phoneno, c.address, c.gst_applicable, c.naturegroupid, c.groupid, c.subgroupid,
                     n.naturegroupname, mg.groupname, sg.name as subgroupname,
                     c.status, c.status as clientstatus, c.createdby, c.createddate, 116 as moid
              from clients c
                   left join naturofgroups n on n.naturegroupid::text = c.naturegroupid left join mastergroups mg on mg.id::text = c.groupid
                   left join subgroups sg on sg.id::text = c.subgroupid";

        /// <summary>
        /// The inner join on client_code leaves out any sub-client whose clientcode matches no
        /// client. createddate comes back as 'YYYY-MM-DD' text, not as a timestamp.
        /// </summary>
        private const string SubClientColumns =
            @"select s.subclientid::text as subclientid, c.clientid::text as clientid, s.clientcode, c.client_name as clientname, s.subclientcode,
                     s.branch, s.sc_person_name, s.sc_phone_no, s.sc_tinno, s.sc_panno, s.sc_tanno, s.address, s.gst_applicable, s.naturegroupid, n.naturegroupname,
                     s.status, s.status as subclientstatus, s.createdby, to_char(s.createddate, 'YYYY-MM-DD') as createddate, 176 as moid
              from subclients s join clients c on c.client_code = s.clientcode
                   left join naturofgroups n on n.naturegroupid::text = s.naturegroupid";

        /// <summary>
        /// Returns clients of every status. WithGst then runs one further query per client to fill
        /// its GST lines.
        /// </summary>
        public List<AddClient> GetAllClientDetails()
        {
            return WithGst(Db.Query<AddClient>(ClientColumns + " order by c.client_code"));
        }

        /// <summary>
        /// Returns only clients with status 'Active'. client_code is aliased to clientcode to fit
        /// the Client type.
        /// </summary>
        public List<Client> GetAllClients()
        {
            return Db.Query<Client>("select clientid, client_code as clientcode from clients where status = 'Active' order by client_code");
        }

        /// <summary>
        /// Returns an empty list when no client has the code.
        /// </summary>
        public List<AddClient> GetClientDetailsbyCode(string clientcode)
        {
            return WithGst(Db.Query<AddClient>(ClientColumns + " where c.client_code = @clientcode", new { clientcode }));
        }

        /// <summary>
        /// The subclientcode is null test keeps the client's own lines and leaves out its
        /// sub-clients' lines. The inner join drops any line whose stateid has no states row.
        /// </summary>
        public List<ClientTax> GetTaxesForClient(string clientcode)
        {
            return Db.Query<ClientTax>(
                @"select g.clientcode, g.subclientcode, g.stateid, s.state_name as state, g.gstno, g.status
                  from clientgst g join states s on s.state_id = g.stateid where g.clientcode = @clientcode and g.subclientcode is null order by s.state_name",
                new { clientcode });
        }

        /// <summary>Saves a new client (code CL-nnnn) with its GST lines; it waits for approval (116).</summary>
        public string SaveNewClientDetails(AddClient client)
        {
            // The lambda's result, which is Submit's return value, is the method's result.
            return Db.InTransaction(tx =>
            {
                // The CTE draws the next clientid once, so the id and the code share the same
                // number. For example, id 7 is stored as clientid 7 and client_code 'CL-0007'. The
                // row starts with Approvals.Pending as its status, and the generated code is
                // returned for the next steps.
                string code = (string)Db.Scalar(
                    @"with n as (select nextval(pg_get_serial_sequence('clients', 'clientid')) as id)
                      insert into clients (clientid, client_code, client_name, category, tinno, panno, tanno, contact_person_name, person_phoneno,
                                           address, gst_applicable, naturegroupid, groupid, subgroupid, status, createdby)
                      select id, 'CL-' || lpad(id::text, 4, '0'), @Client_Name, @Category, @TINNo, @PANNo, @TANNo, @Contact_Person_Name, @Person_PhoneNo,
                             @Address, @GST_Applicable, @NatureGroupId, @GroupId, @SubGroupId, @Pending, @Createdby from n
                      returning client_code",
                    new
                    {
                        client.Client_Name, client.Category, client.TINNo, client.PANNo, client.TANNo, client.Contact_Person_Name, client.Person_PhoneNo,
                        client.Address, client.GST_Applicable, client.NatureGroupId, client.GroupId, client.SubGroupId, Pending = Approvals.Pending, client.Createdby
                    }, tx);
                // A null sub-client code makes these client-level lines. A new client has no lines
                // to delete, so no delete list is passed.
                SaveGst(code, null, client.GSTStatesList, client.GSTNoList, null, client.Createdby, tx);
                // The new code is the record key given to approval under operation 116.
                return Submit(ClientCreation, "clients", "client_code", code, client.Createdby, tx);
            });
        }

        /// <summary>Edits a client and its GST lines (DelGSTStatesList: states whose line goes); a returned one waits for approval again.</summary>
        public string UpdateClient(AddClient client)
        {
            return Db.InTransaction(tx =>
            {
                // The status is read before the update, so the resubmit check below uses the value
                // from before the edit. A null result, whether from a missing row or from a null
                // status, stops with "Not found" before anything is written.
                string current = (string)Db.Scalar("select status from clients where client_code = @Client_Code", new { client.Client_Code }, tx);
                if (current == null)
                {
                    return "Not found";
                }
                // coalesce keeps the stored category and group ids when null is passed. Every
                // other listed column is overwritten, even with null. The status is left
                // unchanged.
                Db.Execute(
                    @"update clients set client_name = @Client_Name, category = coalesce(@Category, category), tinno = @TINNo, panno = @PANNo, tanno = @TANNo,
                             contact_person_name = @Contact_Person_Name, person_phoneno = @Person_PhoneNo, address = @Address, gst_applicable = @GST_Applicable,
                             naturegroupid = coalesce(@NatureGroupId, naturegroupid), groupid = coalesce(@GroupId, groupid),
                             subgroupid = coalesce(@SubGroupId, subgroupid), modifiedby = @Createdby, modifieddate = now()
                      where client_code = @Client_Code",
                    new
                    {
                        client.Client_Name, client.Category, client.TINNo, client.PANNo, client.TANNo, client.Contact_Person_Name, client.Person_PhoneNo,
                        client.Address, client.GST_Applicable, client.NatureGroupId, client.GroupId, client.SubGroupId, client.Createdby, client.Client_Code
                    }, tx);
                // SaveGst runs the removals in DelGSTStatesList before it sets the numbers in
                // GSTStatesList.
                SaveGst(client.Client_Code, null, client.GSTStatesList, client.GSTNoList, client.DelGSTStatesList, client.Createdby, tx);
                // Only a record that was Returned goes back to approval. Any other status returns
                // "Updated", with no approval step.
                return current == Approvals.Returned ? Submit(ClientCreation, "clients", "client_code", client.Client_Code, client.Createdby, tx) : "Updated";
            });
        }

        /// <summary>Removes the client's GST line of one state (State: its id).</summary>
        public bool DeleteClientGST(AddClient newSubClient)
        {
            // State is compared with stateid as text, and only the client's own line matches. The
            // method returns true when at least one row was deleted.
            return Db.Execute("delete from clientgst where clientcode = @Client_Code and subclientcode is null and stateid::text = @State",
                new { newSubClient.Client_Code, newSubClient.State }) > 0;
        }

        public List<SubClient> GetSubClientbyClientCode(string clientCode)
        {
            // subclientcodename joins the code and the branch with a space, for example 'SC-0003 '
            // followed by the branch.
            return Db.Query<SubClient>(
                @"select subclientid, subclientcode, subclientcode || ' ' || branch as subclientcodename from subclients
                  where clientcode = @clientCode and status not in ('Rejected', 'Closed') order by subclientcode", new { clientCode });
        }

        /// <summary>One row per sub-client of the client (none: it has none).</summary>
        public List<Check> CheckSubClientbyClientCode(string clientCode)
        {
            // Counts sub-clients of every status, including Rejected and Closed.
            return Db.Query<Check>("select subclientcode from subclients where clientcode = @clientCode", new { clientCode });
        }

        /// <summary>WFExist: levels of the sub-client approval hierarchy (176); SubClientCExist: the client's sub-clients.</summary>
        public List<CheckSubClient> CheckSubClientbyClientCodebyRoleid(string clientCode, int roleid)
        {
            // wfexist is worked out in C# by Approvals.LevelCount and passed in as a parameter.
            // The query always returns exactly one row, with the count cast to int.
            return Db.Query<CheckSubClient>(
                "select @wfexist as wfexist, (select count(*) from subclients where clientcode = @clientCode)::int as subclientcexist",
                new { wfexist = Approvals.LevelCount(SubClientCreation), clientCode });
        }

        public List<AddSubClient> GetSubClientDtails(string clientCode, string subclient)
        {
            // Both the client code and the sub-client code must match.
            return SubClientsWithGst(Db.Query<AddSubClient>(SubClientColumns + " where s.clientcode = @clientCode and s.subclientcode = @subclient",
                new { clientCode, subclient }));
        }

        /// <summary>Saves a new sub-client (code SC-nnnn) of a client with its GST lines; it waits for approval (176).</summary>
        public string SaveNewSubClient(AddSubClient newSubClient)
        {
            return Db.InTransaction(tx =>
            {
                // Uses the same single-sequence pattern as clients: id 12 gives subclientid 12 and
                // subclientcode 'SC-0012'. The parent link is the client code, not the client id.
                string code = (string)Db.Scalar(
                    @"with n as (select nextval(pg_get_serial_sequence('subclients', 'subclientid')) as id)
                      insert into subclients (subclientid, subclientcode, clientcode, branch, sc_person_name, sc_phone_no, sc_tinno, sc_panno, sc_tanno,
                                              address, gst_applicable, naturegroupid, status, createdby)
                      select id, 'SC-' || lpad(id::text, 4, '0'), @ClientCode, @Branch, @SC_Person_Name, @SC_Phone_No, @SC_TINNo, @SC_PANNo, @SC_TANNo,
                             @Address, @GST_Applicable, @NatureGroupId, @Pending, @Createdby from n
                      returning subclientcode",
                    new
                    {
                        newSubClient.ClientCode, newSubClient.Branch, newSubClient.SC_Person_Name, newSubClient.SC_Phone_No, newSubClient.SC_TINNo,
                        newSubClient.SC_PANNo, newSubClient.SC_TANNo, newSubClient.Address, newSubClient.GST_Applicable, newSubClient.NatureGroupId,
                        Pending = Approvals.Pending, newSubClient.Createdby
                    }, tx);
                // These lines are keyed by the parent client code together with the new sub-client
                // code.
                SaveGst(newSubClient.ClientCode, code, newSubClient.GSTStatesList, newSubClient.GSTNoList, null, newSubClient.Createdby, tx);
                return Submit(SubClientCreation, "subclients", "subclientcode", code, newSubClient.Createdby, tx);
            });
        }

        /// <summary>Edits a sub-client and its GST lines; a returned one waits for approval again.</summary>
        public string UpdateSubClientDetails(AddSubClient newSubClient)
        {
            return Db.InTransaction(tx =>
            {
                // As in UpdateClient, a null status stops the edit before any write.
                string current = (string)Db.Scalar("select status from subclients where subclientcode = @SubClientCode", new { newSubClient.SubClientCode }, tx);
                if (current == null)
                {
                    return "Not found";
                }
                // Only naturegroupid keeps its stored value when null is passed. The parent
                // clientcode and the status are not changed.
                Db.Execute(
                    @"update subclients set branch = @Branch, sc_person_name = @SC_Person_Name, sc_phone_no = @SC_Phone_No, sc_tinno = @SC_TINNo,
                             sc_panno = @SC_PANNo, sc_tanno = @SC_TANNo, address = @Address, gst_applicable = @GST_Applicable,
                             naturegroupid = coalesce(@NatureGroupId, naturegroupid), modifiedby = @Createdby, modifieddate = now()
                      where subclientcode = @SubClientCode",
                    new
                    {
                        newSubClient.Branch, newSubClient.SC_Person_Name, newSubClient.SC_Phone_No, newSubClient.SC_TINNo, newSubClient.SC_PANNo,
                        newSubClient.SC_TANNo, newSubClient.Address, newSubClient.GST_Applicable, newSubClient.NatureGroupId, newSubClient.Createdby,
                        newSubClient.SubClientCode
                    }, tx);
                // The parent code is read from the stored row instead of the incoming object,
                // because the GST lines are keyed by it.
                string clientCode = (string)Db.Scalar("select clientcode from subclients where subclientcode = @SubClientCode", new { newSubClient.SubClientCode }, tx);
                SaveGst(clientCode, newSubClient.SubClientCode, newSubClient.GSTStatesList, newSubClient.GSTNoList, newSubClient.DelGSTStatesList, newSubClient.Createdby, tx);
                // As with clients, only a Returned sub-client is resubmitted.
                return current == Approvals.Returned
                    ? Submit(SubClientCreation, "subclients", "subclientcode", newSubClient.SubClientCode, newSubClient.Createdby, tx)
                    : "Updated";
            });
        }

        /// <summary>The clients waiting for the role's approval.</summary>
        public List<AddClient> GetVerifyClientDetails(string roleid)
        {
            // Convert.ToInt32 turns a null roleid into 0 and throws FormatException on non-numeric
            // text. Only clients with a pendingapprovals row for operation 116 and this role are
            // listed. gstDetails is not filled here.
            return Db.Query<AddClient>(ClientColumns + " join pendingapprovals p on p.moid = 116 and p.recordid = c.client_code where p.roleid = @roleid order by c.client_code",
                new { roleid = Convert.ToInt32(roleid) });
        }

        public AddClient GetVerifyClientDetailsbyCode(string clientcode)
        {
            // Returns the first match with its GST lines, or null when no client has the code.
            return GetClientDetailsbyCode(clientcode).FirstOrDefault();
        }

        /// <summary>The client's GST lines as taxes (TaxType GST, TaxNo the GST number).</summary>
        public List<CreateTaxes> GetVerifyClientTaxes(string clientCode)
        {
            // Returns the same client-level lines as GetTaxesForClient, shaped as taxes: taxid is
            // the clientgst row id, and taxfor is the client code.
            return Db.Query<CreateTaxes>(
                @"select g.clientgstid as taxid, g.clientcode as taxfor, 'GST' as taxtype, g.stateid, s.state_name as state, g.gstno as taxno, g.status, g.createdby
                  from clientgst g join states s on s.state_id = g.stateid where g.clientcode = @clientCode and g.subclientcode is null order by s.state_name",
                new { clientCode });
        }

        /// <summary>The approver's decision (VerificationType) on a client: "Verified"/"Approved", "Returned", "Rejected"; null when not waiting for the role.</summary>
        public string ApproveClient(AddClient apprclient)
        {
            // The client's approval state and the value returned are decided by Decide, for
            // operation 116 on clients.client_code.
            return Decide(ClientCreation, "clients", "client_code", apprclient.Client_Code, apprclient.RoleId, apprclient.VerificationType,
                apprclient.ApprovalNote, apprclient.Createdby);
        }

        /// <summary>The sub-clients waiting for the role's approval.</summary>
        public List<AddSubClient> GetVerificationSubClient(string roleid)
        {
            // Matches pendingapprovals on operation 176 and the sub-client code. As with clients,
            // GST lines are not attached.
            return Db.Query<AddSubClient>(
                SubClientColumns + " join pendingapprovals p on p.moid = 176 and p.recordid = s.subclientcode where p.roleid = @roleid order by s.subclientcode",
                new { roleid = Convert.ToInt32(roleid) });
        }

        public AddSubClient GetVerificationSubClientbycode(string subclientcode)
        {
            // The lookup is by sub-client code alone. It returns null when there is no match.
            return SubClientsWithGst(Db.Query<AddSubClient>(SubClientColumns + " where s.subclientcode = @subclientcode", new { subclientcode })).FirstOrDefault();
        }

        /// <summary>The approver's decision (Verificationtype) on a sub-client, as ApproveClient.</summary>
        public string ApproveSubClient(AddSubClient apprsubbclient)
        {
            // Goes through the same Decide path as ApproveClient, for operation 176 on
            // subclients.subclientcode.
            return Decide(SubClientCreation, "subclients", "subclientcode", apprsubbclient.SubClientCode, apprsubbclient.RoleId, apprsubbclient.Verificationtype,
                apprsubbclient.ApprovalNote, apprsubbclient.Createdby);
        }

        /// <summary>Removes the lines of the states in delStates, then sets the GST number of each state in states (CSV aligned with numbers).</summary>
        private static void SaveGst(string clientCode, string subClientCode, string states, string numbers, string delStates, string createdBy, NpgsqlTransaction tx)
        {
            // Deletions run first, so a state that is in both lists is deleted and then written
            // again with its new number. "is not distinct from" lets a null subClientCode match
            // the client-level lines, where plain = would match nothing.
            foreach (string state in Csv(delStates))
            {
                Db.Execute("delete from clientgst where clientcode = @clientCode and subclientcode is not distinct from @subClientCode and stateid::text = @state",
                    new { clientCode, subClientCode, state }, tx);
            }
            // The two lists pair by position after Csv drops blank entries. For example, states
            // "3,7" with numbers "X" sets only state 3, and state 7 is skipped because the loop
            // stops at the shorter list.
            List<string> stateIds = Csv(states), gstNos = Csv(numbers);
            for (int i = 0; i < stateIds.Count && i < gstNos.Count; i++)
            {
                // A state id that is not numeric throws, which stops the transaction's work.
                int stateid = Convert.ToInt32(stateIds[i]);
                string gstno = gstNos[i];
                // This is an update-then-insert: a zero row count means the state has no line yet
                // for this client or sub-client. createdby is written only when a line is
                // inserted.
                if (Db.Execute("update clientgst set gstno = @gstno where clientcode = @clientCode and subclientcode is not distinct from @subClientCode and stateid = @stateid",
                        new { gstno, clientCode, subClientCode, stateid }, tx) == 0)
                {
                    Db.Execute("insert into clientgst (clientcode, subclientcode, stateid, gstno, createdby) values (@clientCode, @subClientCode, @stateid, @gstno, @createdBy)",
                        new { clientCode, subClientCode, stateid, gstno, createdBy }, tx);
                }
            }
        }

        /// <summary>
        /// A null input gives an empty list. Entries are trimmed and blank ones dropped, so " 3, ,7
        /// " gives ["3","7"].
        /// </summary>
        private static List<string> Csv(string text)
        {
            return (text ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
        }

        private static List<GSTDetails> GstLines(string clientCode, string subClientCode)
        {
            // Returns the lines for exactly this client and sub-client pair, ordered by state id.
            // A null subClientCode returns the client's own lines.
            return Db.Query<GSTDetails>(
                "select stateid as state, gstno, status from clientgst where clientcode = @clientCode and subclientcode is not distinct from @subClientCode order by stateid",
                new { clientCode, subClientCode });
        }

        private static List<AddClient> WithGst(List<AddClient> clients)
        {
            // Runs one query per client and passes no transaction. A null sub-client code limits
            // each result to client-level lines.
            clients.ForEach(c => c.gstDetails = GstLines(c.Client_Code, null));
            return clients;
        }

        private static List<AddSubClient> SubClientsWithGst(List<AddSubClient> subClients)
        {
            // Each sub-client's lines are looked up by its own client code and sub-client code
            // pair.
            subClients.ForEach(s => s.gstDetails = GstLines(s.ClientCode, s.SubClientCode));
            return subClients;
        }
    }
}
