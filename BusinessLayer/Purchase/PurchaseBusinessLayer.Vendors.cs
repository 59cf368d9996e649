/*
 * Creates vendors, edits them and takes them through approval workflow 290, keyed by vendor code.
 * SaveNewVendor inserts the row, derives its code from the generated id, stores the GST pairs and
 * starts the workflow, all in one transaction. GetVerificationVendor and
 * GetVerificationVendorbyCode read through the shared VendorColumns query for approvers.
 * ApproveVendor passes the decision to Decide. UpdateVendor rewrites the same fields through
 * VendorValues, replaces the GST rows and restarts the workflow when the vendor was returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Vendors (master operation 290, keyed in the approval tables by the vendor code), their ledger group and their
    /// GST numbers per state (GSTStatesList and GSTNoList: parallel comma-separated lists).
    /// </summary>
    public partial class PurchaseBusinessLayer
    {
        private const int VendorCreation = 290;

        /// <summary>
        /// Left joins keep vendors that have no nature group, group, subgroup or approvals row.
        /// Text ids are matched with id::text, and a missing subgroup or level reads as 0.
        /// </summary>
        private const string VendorColumns =
            @"select v.vendorid, v.vendorcode, v.type, v.vendorname, v.address, v.phoneno, v.mobileno, v.panno, v.cstno, v.pfregno, v.gstapplicable,
                     v.bankname, v.accountno, v.ifscode, v.naturegroupid, v.groupid, coalesce(v.subgroupid, 0) as subgroupid, v.state, v.tdsapplicable,
                     v.tdscode, v.remarks, v.status, v.status as vendorstatus, v.createdby, to_char(v.createddate, 'DD-Mon-YYYY') as createddate,
                     n.naturegroupname, g.groupname as mastergroup, s.name as subgroup, coalesce(a.workflowlevelid, 0) as workflowlevelid
              from vendors v left join naturofgroups n on n.naturegroupid::text = v.naturegroupid
                   left join mastergroups g on g.id::text = v.groupid left join subgroups s on s.id = v.subgroupid
                   left join approvals a on a.moid = 290 and a.recordid = v.vendorcode ";

        public List<TdsCodes> GetAllTdsCodes()
        {
            return Db.Query<TdsCodes>("select tdscode, tdscode || ' - ' || tdsname as tdsname from tdscodes order by tdscode");
        }

        public List<DomainEntities.NaturOfGroups> GetNatureofGroups()
        {
            return Db.Query<DomainEntities.NaturOfGroups>("select naturegroupid, naturegroupname from naturofgroups order by naturegroupid");
        }

        public List<DomainEntities.State> GetStatesList()
        {
            return Db.Query<DomainEntities.State>("select state_id, state_name from states order by state_name");
        }

        public List<DomainEntities.MasterGroup> GetMasterGroupbsbyNature(string natureGroupId)
        {
            return Db.Query<DomainEntities.MasterGroup>(
                "select id, id::text as groupid, naturegroupid::text as naturegroupid, groupname from mastergroups where naturegroupid::text = @natureGroupId and status = 'Active' order by groupname",
                new { natureGroupId });
        }

        public List<DomainEntities.SubGroup> GetAllSubGroupsbyGroupid(string groupId)
        {
            // Only top-level subgroups, those with no parentid, are listed.
            return Db.Query<DomainEntities.SubGroup>(
                "select id, groupid::text as groupid, name from subgroups where groupid::text = @groupId and parentid is null and status = 'Active' order by name", new { groupId });
        }

        /// <summary>A new vendor (code V0001...) waiting for approval.</summary>
        public string SaveNewVendor(Vendor vendorBusinessdataForAdd)
        {
            var v = vendorBusinessdataForAdd;
            return Db.InTransaction(tx =>
            {
                // The code depends on the generated vendorid, so it is written by a second
                // statement in the same transaction. Status '0' marks the new vendor.
                int id = (int)Db.Scalar(
                    @"insert into vendors (type, vendorname, address, phoneno, mobileno, panno, cstno, pfregno, gstapplicable, bankname, accountno, ifscode,
                                           naturegroupid, groupid, subgroupid, state, tdsapplicable, tdscode, remarks, roleid, status, createdby)
                      values (@Type, @VendorName, @Address, @Phoneno, @MobileNo, @PanNo, @CstNo, @PFRegNo, @GstApplicable, @BankName, @AccountNo, @IFSCode,
                              @NatureGroupId, @GroupId, @SubGroupId, @State, @TDSApplicable, @TDSCode, @Remarks, @RoleId, '0', @CreatedBy) returning vendorid",
                    VendorValues(v), tx);
                // The "0000" format pads to at least four digits: id 7 gives "V0007", id 12345
                // gives "V12345".
                string code = "V" + id.ToString("0000");
                Db.Execute("update vendors set vendorcode = @code where vendorid = @id", new { code, id }, tx);
                SaveVendorGst(code, v, tx);
                Start(VendorCreation, "vendors", "vendorcode", code, v.CreatedBy, tx);
                return "Submitted";
            });
        }

        private static object VendorValues(Vendor v)
        {
            // Insert and update share this parameter set. A SubGroupId of 0 is stored as null,
            // which VendorColumns reads back as 0.
            return new
            {
                v.Type, v.VendorName, v.Address, v.Phoneno, v.MobileNo, v.PanNo, v.CstNo, v.PFRegNo, v.GstApplicable, v.BankName, v.AccountNo, v.IFSCode,
                v.NatureGroupId, v.GroupId, SubGroupId = v.SubGroupId == 0 ? (int?)null : v.SubGroupId, v.State, v.TDSApplicable, v.TDSCode, v.Remarks,
                v.RoleId, v.CreatedBy, v.VendorCode
            };
        }

        private static void SaveVendorGst(string code, Vendor v, Npgsql.NpgsqlTransaction tx)
        {
            // GST rows are replaced wholesale. An empty or null list therefore removes all of the
            // vendor's GST numbers.
            Db.Execute("delete from vendorgst where vendorcode = @code", new { code }, tx);
            string[] states = (v.GSTStatesList ?? "").Split(','), numbers = (v.GSTNoList ?? "").Split(',');
            // States and numbers pair by position up to the shorter list, and blank entries are
            // skipped. For example, "A,B" with "X" stores only A/X. "on conflict do nothing" drops
            // duplicate pairs.
            for (int i = 0; i < Math.Min(states.Length, numbers.Length); i++)
            {
                if (states[i].Trim() != "" && numbers[i].Trim() != "")
                {
                    Db.Execute("insert into vendorgst (vendorcode, statename, taxno) values (@code, @state, @taxno) on conflict do nothing",
                        new { code, state = states[i].Trim(), taxno = numbers[i].Trim() }, tx);
                }
            }
        }

        public List<Vendor> GetAllVendors()
        {
            return Db.Query<Vendor>(VendorColumns + "order by v.vendorid desc");
        }

        /// <summary>A vendor with its GST numbers and its approval trail ("Role:Name:Remark" entries joined by "||").</summary>
        public Vendor GetVerificationVendorbyCode(string vendorCode, int role)
        {
            // An unknown code yields an empty Vendor that is still filled with the role, the GST
            // rows and the trail, rather than null.
            Vendor vendor = Db.Single<Vendor>(VendorColumns + "where v.vendorcode = @vendorCode", new { vendorCode }) ?? new Vendor();
            vendor.RoleId = role;
            // stateid is 0 when the stored state name has no match in the states table.
            vendor.VendorGSTData = Db.Query<VendorGSTDetails>(
                "select g.statename, coalesce(s.state_id, 0) as stateid, g.taxno from vendorgst g left join states s on s.state_name = g.statename where g.vendorcode = @vendorCode",
                new { vendorCode });
            vendor.ApprovalNote = ApprovalNote(VendorCreation, vendorCode);
            return vendor;
        }

        /// <summary>The approval trail of a record: "Role:Name:Remark" entries joined by "||".</summary>
        private static string ApprovalNote(int moid, string id)
        {
            // Entries follow historyid order, e.g. "Manager:u1:ok||Head:u2:". With no history
            // rows, string_agg returns null.
            return (string)Db.Scalar(
                @"select string_agg(r.rolename || ':' || h.createdby || ':' || coalesce(h.remarks, ''), '||' order by h.historyid)
                  from approvalhistory h join userroles r on r.roleid = h.roleid where h.moid = @moid and h.recordid = @id", new { moid, id });
        }

        /// <summary>Vendors waiting at the role's level, and those returned to the role that raised them.</summary>
        public List<Vendor> GetVerificationVendor(string role)
        {
            // Returned vendors go to the role recorded on the vendor row, not to their creator.
            return Db.Query<Vendor>(VendorColumns +
                @"where v.vendorcode in (select recordid from pendingapprovals where moid = 290 and roleid = @role::int)
                     or (v.status = 'Returned' and v.roleid = @role::int) order by v.vendorid", new { role });
        }

        public string ApproveVendor(Vendor vendorBusinessdataForAdd)
        {
            var v = vendorBusinessdataForAdd;
            return Decide(VendorCreation, "vendors", "vendorcode", v.VendorCode, v.RoleId.ToString(), v.Action, v.Remarks, v.CreatedBy);
        }

        /// <summary>Edits a vendor; a returned one is submitted again.</summary>
        public string UpdateVendor(Vendor vendorBusinessdataForAdd)
        {
            var v = vendorBusinessdataForAdd;
            return Db.InTransaction(tx =>
            {
                // A null status means no vendor has this code, and nothing is changed.
                object status = Db.Scalar("select status from vendors where vendorcode = @VendorCode", new { v.VendorCode }, tx);
                if (status == null)
                {
                    return "Vendor not found";
                }
                Db.Execute(
                    @"update vendors set type = @Type, vendorname = @VendorName, address = @Address, phoneno = @Phoneno, mobileno = @MobileNo, panno = @PanNo,
                             cstno = @CstNo, pfregno = @PFRegNo, gstapplicable = @GstApplicable, bankname = @BankName, accountno = @AccountNo, ifscode = @IFSCode,
                             naturegroupid = @NatureGroupId, groupid = @GroupId, subgroupid = @SubGroupId, state = @State, tdsapplicable = @TDSApplicable,
                             tdscode = @TDSCode, remarks = @Remarks
                      where vendorcode = @VendorCode", VendorValues(v), tx);
                SaveVendorGst(v.VendorCode, v, tx);
                // Only a returned vendor is resubmitted. A vendor in any other status is edited in
                // place without a new approval.
                if ((string)status == Approvals.Returned)
                {
                    Start(VendorCreation, "vendors", "vendorcode", v.VendorCode, v.CreatedBy, tx);
                    return "Submitted";
                }
                return "Updated";
            });
        }
    }
}
