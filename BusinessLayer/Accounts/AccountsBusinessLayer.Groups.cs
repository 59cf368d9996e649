using System.Collections.Generic;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Account groups: natures of groups (seeded), master groups (mastergroups, operation 126), sub groups and child groups
    /// (subgroups; a child group has a parent, operations 128 and 130). A new or corrected record waits for approval.
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        private const int GroupsMoid = 126;
        private const int SubGroupsMoid = 128;
        private const int ChildGroupsMoid = 130;

        public List<NaturOfGroups> GetNatureofGroups()
        {
            return Db.Query<NaturOfGroups>("select naturegroupid, naturegroupname from naturofgroups order by naturegroupid");
        }

        public List<IncomeExpAccountHead> GetIncomeExpenditureAccountHeads()
        {
            return Db.Query<IncomeExpAccountHead>(
                "select incomeexpenditureid, incomeexpenditure, naturegroupid from incomeexpaccountheads order by incomeexpenditureid");
        }

        public List<MasterGroup> GetMasterGroupbsbyNature(string natureGroupId)
        {
            return Db.Query<MasterGroup>(GroupColumns + " where g.status = 'Active' and g.naturegroupid::text = @natureGroupId order by g.groupname",
                new { natureGroupId });
        }

        public List<MasterGroup> GetAllMasterGroupDetials()
        {
            return Db.Query<MasterGroup>(GroupColumns + " order by g.id");
        }

        public List<MasterGroup> GetGroups()
        {
            return Db.Query<MasterGroup>(GroupColumns + " where g.status = 'Active' order by g.groupname");
        }

        /// <summary>A new group (Id 0) waits for approval; an existing one is updated.</summary>
        public string SaveUpdateMasterGroup(MasterGroup group)
        {
            if (group.Id != 0)
            {
                return UpdateMasterGroup(group);
            }
            return Db.InTransaction(tx =>
            {
                int id = (int)Db.Scalar(
                    @"insert into mastergroups (naturegroupid, groupname, groupdesc, grossprofitcalc, incomeexpenditureid, status, createdby)
                      values (cast(@NatureGroupId as int), @GroupName, @GroupDesc, @GrossProfitCalc, nullif(@IncomeExpenditureId, 0), '0', @Createdby)
                      returning id",
                    new { group.NatureGroupId, group.GroupName, group.GroupDesc, group.GrossProfitCalc, group.IncomeExpenditureId, group.Createdby }, tx);
                return Submit(GroupsMoid, "mastergroups", "id", id.ToString(), group.Createdby, tx);
            });
        }

        public string UpdateMasterGroup(MasterGroup group)
        {
            return Db.InTransaction(tx =>
            {
                Db.Execute(
                    @"update mastergroups set naturegroupid = coalesce(cast(nullif(@NatureGroupId, '') as int), naturegroupid), groupname = @GroupName,
                             groupdesc = @GroupDesc, grossprofitcalc = @GrossProfitCalc, incomeexpenditureid = nullif(@IncomeExpenditureId, 0),
                             modifiedby = @Createdby, modifieddate = now()
                      where id = @Id",
                    new { group.NatureGroupId, group.GroupName, group.GroupDesc, group.GrossProfitCalc, group.IncomeExpenditureId, group.Createdby, group.Id }, tx);
                return Resubmitted(GroupsMoid, "mastergroups", "id", group.Id, group.Createdby, tx);
            });
        }

        public List<MasterGroup> GetVerificationMasterGroups(string roleId)
        {
            return Db.Query<MasterGroup>(GroupColumns + " join pendingapprovals p on p.moid = 126 and p.recordid = g.id::text where p.roleid = cast(@roleId as int) order by g.id",
                new { roleId });
        }

        public MasterGroup GetVerificationMasterGroupsbyid(string groupId)
        {
            return Db.Single<MasterGroup>(GroupColumns + " where g.id::text = @groupId", new { groupId });
        }

        public string ApproveMasterGroup(MasterGroup mastergroup)
        {
            int id = mastergroup.Id != 0 ? mastergroup.Id : int.Parse(mastergroup.GroupId);
            return Decide(GroupsMoid, "mastergroups", "id", id.ToString(), mastergroup.RoleId, mastergroup.Action, mastergroup.ApprovalNote, mastergroup.Createdby);
        }

        // Sub groups (no parent) and child groups.

        public List<SubGroup> GetAllSubGroupsbyGroupid(string gropupId)
        {
            return Db.Query<SubGroup>(SubGroupColumns + " where s.status = 'Active' and s.groupid::text = @gropupId order by s.name", new { gropupId });
        }

        public List<SubGroup> GetSubGroup(string gropupId)
        {
            return GetAllSubGroupsbyGroupid(gropupId);
        }

        public List<SubGroup> GetAllSubGroupDetials()
        {
            return Db.Query<SubGroup>(SubGroupColumns + " where s.parentid is null order by s.id");
        }

        public List<SubGroup> GetAllChildGroupDetails()
        {
            return Db.Query<SubGroup>(SubGroupColumns + " where s.parentid is not null order by s.id");
        }

        /// <summary>The active sub groups a child group may be put under.</summary>
        public List<SubGroup> GetSubGroupsForChildGroup()
        {
            return Db.Query<SubGroup>(SubGroupColumns + " where s.status = 'Active' and s.parentid is null order by g.groupname, s.name");
        }

        /// <summary>The active sub groups and child groups a child group may be put under.</summary>
        public List<SubGroup> BindSubGroupsForChildGroup()
        {
            return Db.Query<SubGroup>(SubGroupColumns + " where s.status = 'Active' order by g.groupname, s.name");
        }

        public string SaveSubGroup(SubGroup subGroup)
        {
            return Db.InTransaction(tx =>
            {
                int id = (int)Db.Scalar(
                    @"insert into subgroups (groupid, name, description, status, createdby)
                      values (cast(coalesce(@GroupId, @MasterGroupId) as int), @Name, @Description, '0', @Createdby) returning id",
                    new { subGroup.GroupId, subGroup.MasterGroupId, subGroup.Name, subGroup.Description, subGroup.Createdby }, tx);
                return Submit(SubGroupsMoid, "subgroups", "id", id.ToString(), subGroup.Createdby, tx);
            });
        }

        /// <summary>A child group belongs to the master group of its parent.</summary>
        public string SaveChildGroup(SubGroup subGroup)
        {
            return Db.InTransaction(tx =>
            {
                int id = (int)Db.Scalar(
                    @"insert into subgroups (groupid, parentid, name, description, status, createdby)
                      select p.groupid, p.id, @Name, @Description, '0', @Createdby from subgroups p where p.id = cast(@ParentId as int) returning id",
                    new { subGroup.ParentId, subGroup.Name, subGroup.Description, subGroup.Createdby }, tx);
                return Submit(ChildGroupsMoid, "subgroups", "id", id.ToString(), subGroup.Createdby, tx);
            });
        }

        public string UpdateSubGroup(SubGroup subGroup)
        {
            return Db.InTransaction(tx =>
            {
                Db.Execute(
                    @"update subgroups set groupid = coalesce(cast(nullif(coalesce(@GroupId, @MasterGroupId), '') as int), groupid), name = @Name,
                             description = @Description, modifiedby = @Createdby, modifieddate = now()
                      where id = @Id and parentid is null",
                    new { subGroup.GroupId, subGroup.MasterGroupId, subGroup.Name, subGroup.Description, subGroup.Createdby, subGroup.Id }, tx);
                return Resubmitted(SubGroupsMoid, "subgroups", "id", subGroup.Id, subGroup.Createdby, tx);
            });
        }

        public string UpdateChildGroup(SubGroup subGroup)
        {
            return Db.InTransaction(tx =>
            {
                Db.Execute(
                    @"update subgroups c set parentid = p.id, groupid = p.groupid, name = @Name, description = @Description,
                             modifiedby = @Createdby, modifieddate = now()
                      from subgroups p
                      where c.id = @Id and c.parentid is not null and p.id = coalesce(cast(nullif(@ParentId, '') as int), c.parentid)",
                    new { subGroup.ParentId, subGroup.Name, subGroup.Description, subGroup.Createdby, subGroup.Id }, tx);
                return Resubmitted(ChildGroupsMoid, "subgroups", "id", subGroup.Id, subGroup.Createdby, tx);
            });
        }

        public List<SubGroup> GetVerificationSubGroupDetials(string roleId)
        {
            return PendingSubGroups(SubGroupsMoid, roleId);
        }

        public List<SubGroup> GetVerificationChildGroups(string roleId)
        {
            return PendingSubGroups(ChildGroupsMoid, roleId);
        }

        public SubGroup GetVerificationSubGroupbyId(int id)
        {
            return Db.Single<SubGroup>(SubGroupColumns + " where s.id = @id", new { id });
        }

        public SubGroup GetVerificationChildGroupbyId(int id)
        {
            return GetVerificationSubGroupbyId(id);
        }

        /// <summary>A decision on a sub group, or on a child group (MOID 130); the role comes with the form.</summary>
        public string ApproveSubGroup(SubGroup subgroup)
        {
            int moid = subgroup.MOID == ChildGroupsMoid ? ChildGroupsMoid : SubGroupsMoid;
            return Decide(moid, "subgroups", "id", subgroup.Id.ToString(), subgroup.RoleId, subgroup.Action, subgroup.ApprovalNote, subgroup.Createdby);
        }

        private static List<SubGroup> PendingSubGroups(int moid, string roleId)
        {
            return Db.Query<SubGroup>(
                SubGroupColumns + " join pendingapprovals pa on pa.moid = @moid and pa.recordid = s.id::text where pa.roleid = cast(@roleId as int) order by s.id",
                new { moid, roleId });
        }

        private const string GroupColumns =
            @"select g.id, g.id::text as groupid, g.naturegroupid::text as naturegroupid, n.naturegroupname, g.groupname, g.groupdesc,
                     'Group' as grouptype, g.grossprofitcalc, coalesce(g.incomeexpenditureid, 0) as incomeexpenditureid, i.incomeexpenditure,
                     g.status, g.createdby, g.createddate, 126 as moid
              from mastergroups g join naturofgroups n on n.naturegroupid = g.naturegroupid
                   left join incomeexpaccountheads i on i.incomeexpenditureid = g.incomeexpenditureid";

        private const string SubGroupColumns =
            @"select s.id, s.groupid::text as groupid, s.groupid::text as mastergroupid, g.groupname as mastergroupname,
                     g.naturegroupid::text as naturegroupid, n.naturegroupname, s.parentid::text as parentid, p.name as parentsubgroup,
                     s.name, s.description, s.status, s.createdby, s.createddate,
                     case when s.parentid is null then 'SubGroup' else 'ChildGroup' end as subgrouptype,
                     case when s.parentid is null then 128 else 130 end as moid
              from subgroups s join mastergroups g on g.id = s.groupid join naturofgroups n on n.naturegroupid = g.naturegroupid
                   left join subgroups p on p.id = s.parentid";

        // The approval steps shared by the groups, ledgers and DCA records (table and key are fixed names from this code).

        /// <summary>After an edit: a returned record is submitted again (back to the first level); others stay as they are.</summary>
        private static string Resubmitted(int moid, string table, string key, int id, string createdBy, NpgsqlTransaction tx)
        {
            string status = (string)Db.Scalar("select status from " + table + " where " + key + " = @id", new { id }, tx);
            return status == Approvals.Returned ? Submit(moid, table, key, id.ToString(), createdBy, tx) : "Updated";
        }
    }
}
