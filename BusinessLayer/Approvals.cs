using System.Linq;
using Npgsql;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// The one approval mechanism: an entry save starts its record at the first level of its master
    /// operation's hierarchy (workflowlevels); each approval moves it to the next level and the last one
    /// makes it 'Active'; a return or rejection stops it. Callers update their own record's status with
    /// the status this returns, in the same transaction.
    /// </summary>
    public static class Approvals
    {
        public const string Pending = "0";
        public const string Active = "Active";
        public const string Verified = "Verified";
        public const string Approved = "Approved";
        public const string Returned = "Returned";
        public const string Rejected = "Rejected";

        public static int LevelCount(int moid, NpgsqlTransaction transaction = null)
        {
            return System.Convert.ToInt32(Db.Scalar(
                "select count(*) from workflowlevels w join masteroperations m on m.moid = w.moid where w.moid = @moid and m.status = 'Active'",
                new { moid }, transaction));
        }

        /// <summary>Starts (or, for a corrected record, restarts) a record at level 1; 'Active' at once when the operation has no hierarchy or its workflow is switched off.</summary>
        public static string Start(int moid, string recordId, string createdBy, NpgsqlTransaction transaction = null)
        {
            string status = LevelCount(moid, transaction) == 0 ? Active : Pending;
            Db.Execute(
                @"insert into approvals (moid, recordid, workflowlevelid, status, createdby) values (@moid, @recordId, 1, @status, @createdBy)
                  on conflict (moid, recordid) do update set workflowlevelid = 1, status = @status, createdby = @createdBy, createddate = now()",
                new { moid, recordId, status, createdBy }, transaction);
            return status;
        }

        /// <summary>
        /// The role's decision on a record waiting at its level: Verified/Approved moves it on (the last level
        /// makes it 'Active'), Returned or Rejected stops it. Returns the record's new status, or null when the
        /// record is not waiting for this role.
        /// </summary>
        public static string Decide(int moid, string recordId, int roleId, string action, string remarks, string createdBy, NpgsqlTransaction transaction = null)
        {
            object level = Db.Scalar("select workflowlevelid from pendingapprovals where moid = @moid and recordid = @recordId and roleid = @roleId",
                new { moid, recordId, roleId }, transaction);
            if (level == null)
            {
                return null;
            }
            int current = (int)level;
            string status = action == Returned || action == Rejected ? action
                : current < LevelCount(moid, transaction) ? Pending : Active;
            Db.Execute("update approvals set status = @status, workflowlevelid = @next where moid = @moid and recordid = @recordId",
                new { status, next = status == Pending ? current + 1 : current, moid, recordId }, transaction);
            Db.Execute(
                @"insert into approvalhistory (moid, recordid, levelofapproval, roleid, action, remarks, createdby)
                  values (@moid, @recordId, @current, @roleId, @action, @remarks, @createdBy)",
                new { moid, recordId, current, roleId, action, remarks, createdBy }, transaction);
            return status;
        }

        /// <summary>The decisions a role may take at its level of an operation: the last level approves, the others verify.</summary>
        public static string[] Choices(int moid, int roleId)
        {
            var levels = Db.Query<LevelRow>("select levelofapproval, roleid from workflowlevels where moid = @moid order by levelofapproval", new { moid });
            if (!levels.Any(l => l.RoleId == roleId))
            {
                return new string[0];
            }
            bool last = levels.Last().RoleId == roleId;
            return new[] { last ? Approved : Verified, Returned, Rejected };
        }

        private class LevelRow
        {
            public int LevelOfApproval { get; set; }
            public int RoleId { get; set; }
        }
    }
}
