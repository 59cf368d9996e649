/*
 * Manages term-loan agencies: it lists them with their group names and latest close request, lists
 * the active codes, saves and edits an agency, and handles its approval. Save and edit each run in
 * one transaction, so the row change and the Submit call commit or roll back together. The
 * agencies waiting for a role come from pendingapprovals, joined on the agency id as text. The
 * approver's decision goes through Decide, with the same table, key column and operation id that
 * Submit received.
 */
using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Term-loan agencies (master operation 236), keyed in the approval tables by their id; the agency code
    /// (AgencyId, 'TLA-001') is given on saving.
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        private const int TermLoanAgency = 236;

        /// <summary>
        /// naturegroupid, groupid and subgroupid are stored as text, so each lookup compares its id
        /// cast to text. status is returned under three column names, and moid is the literal 236.
        /// closestatus is the status of the newest TermLoanAgency close request for the agency code
        /// (the highest closeid), or null when there is none.
        /// </summary>
        private const string AgencyColumns =
            @"select a.id, a.agencyid, a.agencyname, a.agencyaddress, a.naturegroupid, a.groupid, a.subgroupid, a.status,
                     a.status as agencystatus, a.status as agencyaprstatus, a.createdby, 236 as moid,
                     (select n.naturegroupname from naturofgroups n where n.naturegroupid::text = a.naturegroupid) as naturegroupname,
                     (select g.groupname from mastergroups g where g.id::text = a.groupid) as groupname,
                     (select s.name from subgroups s where s.id::text = a.subgroupid) as subgroupname,
                     (select c.status from closerequests c where c.closingfor = 'TermLoanAgency' and c.recordcode = a.agencyid order by c.closeid desc limit 1) as closestatus
              from termloanagencies a";

        public List<AddTermLoan> GetAllATLDetails()
        {
            return Db.Query<AddTermLoan>(AgencyColumns + " order by a.id");
        }

        public List<AgencyCode> GetAllAgencycodes()
        {
            return Db.Query<AgencyCode>("select agencyid as agencycode, agencyname from termloanagencies where status = 'Active' order by agencyid");
        }

        public string SaveAgency(AddTermLoan newagency)
        {
            return Db.InTransaction(tx =>
            {
                // The id is drawn from the table's serial sequence first, so the code can be built
                // from it in the same statement: id 7 gives "TLA-007". Because lpad cuts longer
                // text to 3 characters, id 1234 gives "TLA-123". Status starts as '0'.
                int id = (int)Db.Scalar(
                    @"insert into termloanagencies (id, agencyid, agencyname, agencyaddress, naturegroupid, groupid, subgroupid, status, createdby)
                      select n.id, 'TLA-' || lpad(n.id::text, 3, '0'), @AgencyName, @AgencyAddress, @NatureGroupId, @GroupId, @SubGroupId, '0', @Createdby
                      from (select nextval(pg_get_serial_sequence('termloanagencies', 'id'))::int as id) n returning id",
                    new { newagency.AgencyName, newagency.AgencyAddress, newagency.NatureGroupId, newagency.GroupId, newagency.SubGroupId, newagency.Createdby }, tx);
                return Submit(TermLoanAgency, "termloanagencies", "id", id.ToString(), newagency.Createdby, tx);
            });
        }

        /// <summary>Edits an agency; a returned one is submitted again (back to the first level).</summary>
        public string EditTermLoanAgency(AddTermLoan newagency)
        {
            return Db.InTransaction(tx =>
            {
                // The status is read before the update; it decides whether the agency goes back to
                // approval, and a null status means the id does not exist.
                object status = Db.Scalar("select status from termloanagencies where id = @ID", new { newagency.ID }, tx);
                if (status == null)
                {
                    return "Agency not found";
                }
                // Each field keeps its stored value when the new one is null. The agency code and
                // status are not touched here.
                Db.Execute(
                    @"update termloanagencies set agencyname = coalesce(@AgencyName, agencyname), agencyaddress = coalesce(@AgencyAddress, agencyaddress),
                             naturegroupid = coalesce(@NatureGroupId, naturegroupid), groupid = coalesce(@GroupId, groupid),
                             subgroupid = coalesce(@SubGroupId, subgroupid)
                      where id = @ID",
                    new { newagency.AgencyName, newagency.AgencyAddress, newagency.NatureGroupId, newagency.GroupId, newagency.SubGroupId, newagency.ID }, tx);
                // Only an agency whose status equals Approvals.Returned is submitted again; for
                // any other status the fields change and "Updated" is returned.
                if ((string)status != Approvals.Returned)
                {
                    return "Updated";
                }
                return Submit(TermLoanAgency, "termloanagencies", "id", newagency.ID.ToString(), newagency.Createdby, tx);
            });
        }

        public List<AddTermLoan> GetApprovalTLAgency(string roleid)
        {
            // Lists only agencies that have a pendingapprovals row for operation 236 and this
            // role, matched on the id as text.
            return Db.Query<AddTermLoan>(
                AgencyColumns + " join pendingapprovals p on p.moid = @TermLoanAgency and p.recordid = a.id::text where p.roleid = @role order by a.id",
                new { TermLoanAgency, role = Convert.ToInt32(roleid) });
        }

        /// <summary>One agency by its id (or its code).</summary>
        public AddTermLoan GetApproveTLAgencyCodebyid(string id)
        {
            // The argument matches either the numeric id as text or the agency code, so "7" and
            // "TLA-007" find the same agency.
            return Db.Single<AddTermLoan>(AgencyColumns + " where a.id::text = @id or a.agencyid = @id", new { id });
        }

        /// <summary>The approver's decision (Action) on an agency: Verified/Approved moves it on, Returned, Rejected; null when it does not wait for the role.</summary>
        public string ApproveTLAgency(AddTermLoan tl)
        {
            // The decision comes from Action and the note from RemarksNote; the id goes as text to
            // match the approval tables.
            return Decide(TermLoanAgency, "termloanagencies", "id", tl.ID.ToString(), tl.RoleId, tl.Action, tl.RemarksNote, tl.Createdby);
        }
    }
}
