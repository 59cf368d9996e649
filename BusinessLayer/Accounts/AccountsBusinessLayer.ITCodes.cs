using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// IT codes (itcodes) that account heads name; a new one waits for approval (master operation 114, keyed by itid),
    /// and so does a returned one once corrected.
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        private const int ITCodeCreation = 114;

        private const string ITCodeColumns =
            @"select i.itid, i.itcode, i.itname, i.date, i.createdby, i.naturegroupid, i.groupid, i.subgroupid, n.naturegroupname, mg.groupname, sg.name as subgroupname, i.status, i.status as itstatus,
                     i.status as itaprstatus, 114 as moid
              from itcodes i
                   left join naturofgroups n on n.naturegroupid::text = i.naturegroupid left join mastergroups mg on mg.id::text = i.groupid
                   left join subgroups sg on sg.id::text = i.subgroupid";

        /// <summary>Saves a new IT code; it waits for approval (114). "Exist" when the code is taken.</summary>
        public string SaveITCode(ITCode newItcode)
        {
            return Db.InTransaction(tx =>
            {
                object id = Db.Scalar(
                    @"insert into itcodes (itcode, itname, naturegroupid, groupid, subgroupid, status, createdby)
                      values (@ItCode, @ItName, @NatureGroupId, @GroupId, @SubGroupId, @Pending, @CreatedBy) on conflict (itcode) do nothing returning itid",
                    new { newItcode.ItCode, newItcode.ItName, newItcode.NatureGroupId, newItcode.GroupId, newItcode.SubGroupId, Pending = Approvals.Pending, newItcode.CreatedBy },
                    tx);
                return id == null ? "Exist" : Submit(ITCodeCreation, "itcodes", "itid", id.ToString(), newItcode.CreatedBy, tx);
            });
        }

        public List<ITCode> GetAllItCodeDetails()
        {
            return Db.Query<ITCode>(ITCodeColumns + " order by i.itcode");
        }

        /// <summary>The IT code with the code (any status); none when the code is free.</summary>
        public List<ITCode> CheckITCodeExist(string itcode)
        {
            return Db.Query<ITCode>(ITCodeColumns + " where upper(i.itcode) = upper(@itcode)", new { itcode });
        }

        /// <summary>Edits an IT code's name and groups; a returned one waits for approval again.</summary>
        public string EditITCode(ITCode newItcode)
        {
            return Db.InTransaction(tx =>
            {
                string current = (string)Db.Scalar("select status from itcodes where itid = @Itid", new { newItcode.Itid }, tx);
                if (current == null)
                {
                    return "Not found";
                }
                Db.Execute(
                    @"update itcodes set itname = @ItName, naturegroupid = coalesce(@NatureGroupId, naturegroupid), groupid = coalesce(@GroupId, groupid),
                             subgroupid = coalesce(@SubGroupId, subgroupid), modifiedby = @CreatedBy, modifieddate = now()
                      where itid = @Itid",
                    new { newItcode.ItName, newItcode.NatureGroupId, newItcode.GroupId, newItcode.SubGroupId, newItcode.CreatedBy, newItcode.Itid }, tx);
                return current == Approvals.Returned ? Submit(ITCodeCreation, "itcodes", "itid", newItcode.Itid.ToString(), newItcode.CreatedBy, tx) : "Updated";
            });
        }

        /// <summary>The IT codes waiting for the role's approval.</summary>
        public List<ITCode> GetApprovalItCodes(string roleid)
        {
            return Db.Query<ITCode>(ITCodeColumns + " join pendingapprovals p on p.moid = 114 and p.recordid = i.itid::text where p.roleid = @roleid order by i.itcode",
                new { roleid = Convert.ToInt32(roleid) });
        }

        public ITCode GetApprovalItCodeDetailsbyId(int id)
        {
            return Db.Single<ITCode>(ITCodeColumns + " where i.itid = @id", new { id });
        }

        /// <summary>The approver's decision (Action) on an IT code: "Verified"/"Approved", "Returned", "Rejected"; null when not waiting for the role.</summary>
        public string ApproveITCode(ITCode approval)
        {
            return Decide(ITCodeCreation, "itcodes", "itid", approval.Itid.ToString(), approval.RoleId, approval.Action, approval.RemarksNote, approval.CreatedBy);
        }
    }
}
