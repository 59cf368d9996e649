/*
 * Maintains each master operation's approval chain: workflowlevels holds one row per operation and
 * level, naming a role, and pendingapprovals holds the records waiting at a role and level. Saves
 * take operation and role ids as comma-separated text. HierarchyOperationIds and HierarchyRoles
 * parse it, then InsertHierarchyLevels writes every operation-role pair in one statement,
 * numbering levels from 1 in role order.
 */
using System.Collections.Generic;
using System.Linq;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// The approval hierarchy screens (HomeController): per master operation the ordered roles that approve
    /// its records (workflowlevels, read by Approvals), and the records waiting in it (pendingapprovals).
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        public List<UserRoles> GetAllUserRoles()
        {
            return Db.Query<UserRoles>(
                "select roleid, rolecode, rolename as roledescription, applicableforcc, status from userroles where status = 'Active' order by roleid");
        }

        /// <summary>The operations that have no hierarchy yet (the add-hierarchy screen offers these).</summary>
        public List<MasterOperations> GetAllMasterOperations()
        {
            // An operation drops out of this list as soon as it has any workflowlevels row, so
            // changing an existing chain goes through UpdateApprovalHierarchy.
            return Db.Query<MasterOperations>(
                @"select m.moid as masteroperationid, m.operationdescription as masteroperationdescription from masteroperations m
                  where not exists(select 1 from workflowlevels w where w.moid = m.moid) order by m.moid");
        }

        public List<WorkFlowLevels> GetAllWorkFlowLevels()
        {
            List<WorkFlowLevels> operations = Db.Query<WorkFlowLevels>(
                @"select m.moid as masteroperationid, m.operationcode as masteroperationcode, m.operationdescription as masteroperationdescription,
                         exists(select 1 from pendingapprovals p where p.moid = m.moid) as verificationpendingexist
                  from masteroperations m where exists(select 1 from workflowlevels w where w.moid = m.moid) order by m.moid");
            List<FlowLevel> levels = Db.Query<FlowLevel>(
                @"select w.moid as masterid, w.levelofapproval, w.roleid as userroleid, r.rolecode as userrolecode
                  from workflowlevels w join userroles r on r.roleid = w.roleid order by w.moid, w.levelofapproval");
            // Levels are matched to operations in memory. Because they were read ordered by moid
            // and then level, each attached list stays in level order.
            operations.ForEach(o => o.lstFlowDetails = levels.Where(l => l.MasterID == o.MasterOperationID).ToList());
            return operations;
        }

        /// <summary>The roles of an operation's hierarchy in level order (LevelofVerification holds the level).</summary>
        public WorkflowDetails GetRoleOperationRoles(int masterid)
        {
            return new WorkflowDetails
            {
                WorlkFlowData = Db.Query<UserRoles>(
                    @"select r.roleid, r.rolecode, r.rolename as roledescription, w.levelofapproval::text as levelofverification, r.applicableforcc, r.status
                      from workflowlevels w join userroles r on r.roleid = w.roleid where w.moid = @masterid order by w.levelofapproval",
                    new { masterid })
            };
        }

        public List<VerificationPending> GetVerificationPendingForRole(int roleid, int masterid, int levelno)
        {
            // The inner join with approvals leaves out pending rows that have no approvals row,
            // and it supplies createdby.
            return Db.Query<VerificationPending>(
                @"select p.moid, p.recordid, p.workflowlevelid, p.roleid, a.createdby from pendingapprovals p
                  join approvals a on a.moid = p.moid and a.recordid = p.recordid
                  where p.roleid = @roleid and p.moid = @masterid and p.workflowlevelid = @levelno order by p.recordid",
                new { roleid, masterid, levelno });
        }

        public List<VerificationPending> GetVerificationPendingForMasterid(int masterid)
        {
            return Db.Query<VerificationPending>(
                @"select p.moid, p.recordid, p.workflowlevelid, p.roleid, a.createdby from pendingapprovals p
                  join approvals a on a.moid = p.moid and a.recordid = p.recordid
                  where p.moid = @masterid order by p.workflowlevelid, p.recordid",
                new { masterid });
        }

        /// <summary>Sets the same ordered roles (RoleIds, in the order of LevelIds when given) on each operation of MasterIds.</summary>
        public string SaveApprovalHierarchy(BusinessApprovalHierarchy newApprHier)
        {
            return Db.InTransaction(tx =>
            {
                // Existing levels are not removed here. UpdateApprovalHierarchy deletes them
                // first, in the same transaction as its insert.
                InsertHierarchyLevels(HierarchyOperationIds(newApprHier), HierarchyRoles(newApprHier), newApprHier.Createdby, tx);
                return "Submitted";
            });
        }

        /// <summary>Replaces the hierarchy of the operations.</summary>
        public string UpdateApprovalHierarchy(BusinessApprovalHierarchy newApprHier)
        {
            int[] moids = HierarchyOperationIds(newApprHier);
            return Db.InTransaction(tx =>
            {
                // Rows already in pendingapprovals are not touched by this delete.
                Db.Execute("delete from workflowlevels where moid = any(@moids)", new { moids }, tx);
                InsertHierarchyLevels(moids, HierarchyRoles(newApprHier), newApprHier.Createdby, tx);
                return "Updated";
            });
        }

        /// <summary>Switches the workflow status of the operations between Active and Inactive.</summary>
        public bool UpdateMasterOperaionStatus(BusinessApprovalHierarchy aLstApprovalHierachy)
        {
            int[] moids = HierarchyOperationIds(aLstApprovalHierachy);
            // This is a toggle, not a set: each call flips every listed operation, and any status
            // other than 'Active', null included, becomes 'Active'. It returns true when at least
            // one row changed.
            return Db.Execute(
                "update masteroperations set status = case when status = 'Active' then 'Inactive' else 'Active' end where moid = any(@moids)",
                new { moids }) > 0;
        }

        private static int[] HierarchyOperationIds(BusinessApprovalHierarchy hierarchy)
        {
            // MasterIds and MasterID are merged and duplicates dropped: MasterIds "126,128" with
            // MasterID 126 gives [126, 128].
            List<int> moids = HierarchyCsvIds(hierarchy.MasterIds);
            if (hierarchy.MasterID > 0)
            {
                moids.Add(hierarchy.MasterID);
            }
            return moids.Distinct().ToArray();
        }

        private static List<int> HierarchyCsvIds(string csv)
        {
            int id;
            // Null reads as empty, and blank or non-numeric items are dropped: " 3, x,,5" gives
            // [3, 5].
            return (csv ?? "").Split(',').Where(x => int.TryParse(x.Trim(), out id)).Select(x => int.Parse(x.Trim())).ToList();
        }

        /// <summary>The roles in level order.</summary>
        private static int[] HierarchyRoles(BusinessApprovalHierarchy hierarchy)
        {
            List<int> roles = HierarchyCsvIds(hierarchy.RoleIds);
            List<int> levels = HierarchyCsvIds(hierarchy.LevelIds);
            // LevelIds reorder the roles only when they parse to as many numbers as RoleIds;
            // otherwise RoleIds order stands. Roles "7,3" with levels "2,1" give [3, 7]. The level
            // numbers themselves are not stored.
            return levels.Count == roles.Count ? roles.Zip(levels, (r, l) => new { r, l }).OrderBy(x => x.l).Select(x => x.r).ToArray() : roles.ToArray();
        }

        private static void InsertHierarchyLevels(int[] moids, int[] roles, string createdby, Npgsql.NpgsqlTransaction tx)
        {
            // with ordinality numbers the roles from 1 in array order, and the cross join repeats
            // the chain for each operation. For example, moids [126, 128] with roles [3, 7] write
            // four rows, levels 1 and 2 for each. An empty array writes nothing.
            Db.Execute(
                @"insert into workflowlevels (moid, levelofapproval, roleid, createdby)
                  select m, r.ord::int, r.roleid, @createdby from unnest(@moids) m, unnest(@roles) with ordinality r(roleid, ord)",
                new { moids, roles, createdby }, tx);
        }
    }
}
