using System;
using System.Collections.Generic;
using System.Linq;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Role design: roles (userroles) with the role they report to and, when tied to cost centres, their CC types
    /// (a CSV of cctypes ids). No approval screen exists for roles, so a role is saved 'Active' at once.
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        public List<CCTypes> GetCCTypes()
        {
            return Db.Query<CCTypes>("select cctypeid, cctypename from cctypes order by cctypeid");
        }

        public List<UserRoles> GetRoleDesign()
        {
            List<UserRoles> roles = Db.Query<UserRoles>(
                @"select roleid, rolecode, rolename as roledescription, applicableforcc, status, applicablecctypes as applicableforcctype
                  from userroles order by roleid");
            List<CCTypes> ccTypes = GetCCTypes();
            foreach (UserRoles role in roles)
            {
                List<int> ids = HierarchyCsvIds(role.ApplicableForCCType);
                role.CCTypeIDs = ids;
                role.CCTypeNames = ccTypes.Where(t => ids.Contains(t.CCTypeID)).Select(t => t.CCTypeName).ToList();
            }
            return roles;
        }

        public UserRoles GetRoleCCTypes(string applicableCCTypes)
        {
            List<CCTypes> selected = Db.Query<CCTypes>("select cctypeid, cctypename from cctypes where cctypeid = any(@ids) order by cctypeid",
                new { ids = HierarchyCsvIds(applicableCCTypes).ToArray() });
            return new UserRoles
            {
                ApplicableForCCType = applicableCCTypes,
                ApplicableCCTypeslist = selected,
                CCTypeIDs = selected.Select(t => t.CCTypeID).ToList(),
                CCTypeNames = selected.Select(t => t.CCTypeName).ToList()
            };
        }

        /// <summary>"Yes" when the role is tied to cost centres.</summary>
        public string CheckCCForRole(int roleid)
        {
            return (string)Db.Scalar("select applicableforcc from userroles where roleid = @roleid", new { roleid }) ?? "No";
        }

        /// <summary>The records of any operation waiting for this role's verification.</summary>
        public List<VerificationPending> GetVerificationPendingRoleDesign(int roleid)
        {
            return Db.Query<VerificationPending>(
                @"select p.moid, m.operationdescription, p.recordid, p.workflowlevelid, p.roleid
                  from pendingapprovals p join masteroperations m on m.moid = p.moid
                  where p.roleid = @roleid order by p.moid, p.recordid", new { roleid });
        }

        /// <summary>A new role gets the next role id (the seeded roles go 100, 102, ...).</summary>
        public string SaveNewUserRole(BusinessRoles aLstRole)
        {
            Db.Execute(
                @"insert into userroles (roleid, rolecode, rolename, reportingto, applicableforcc, applicablecctypes, status, createdby)
                  select coalesce(max(roleid), 98) + 2, @RoleName, @RoleDescription, @ReportingTo, @ApplicableForCC, @CCTypes, 'Active', @Createdby
                  from userroles",
                new RoleRecord(aLstRole));
            return "Submitted";
        }

        /// <summary>An empty reporting-to keeps the stored one (the role list does not carry it to the edit screen).</summary>
        public string UpdateUserRole(BusinessRoles aLstRole)
        {
            string status = string.IsNullOrWhiteSpace(aLstRole.Status) ? "Active" : aLstRole.Status.Trim();
            var values = new RoleRecord(aLstRole) { Status = status };
            int count = Db.Execute(
                @"update userroles set rolecode = @RoleName, rolename = @RoleDescription, reportingto = coalesce(@ReportingTo, reportingto),
                         applicableforcc = @ApplicableForCC, applicablecctypes = @CCTypes, status = @Status, modifiedby = @Createdby, modifieddate = now()
                  where roleid = @UserRoleID", values);
            return count > 0 ? "Updated" : "Role Not Found";
        }

        /// <summary>A role's column values as they are stored.</summary>
        private class RoleRecord
        {
            public RoleRecord(BusinessRoles role)
            {
                bool forCC = role.ApplicableForCC == "Yes";
                UserRoleID = role.UserRoleID;
                RoleName = role.RoleName?.Trim();
                RoleDescription = string.IsNullOrWhiteSpace(role.RoleDescription) ? RoleName : role.RoleDescription.Trim();
                ReportingTo = ReportingRoleId(role.ReportingTo);
                ApplicableForCC = forCC ? "Yes" : "No";
                CCTypes = forCC ? SelectedCCTypes(role) : null;
                Createdby = role.Createdby;
            }

            public int UserRoleID { get; set; }
            public string RoleName { get; set; }
            public string RoleDescription { get; set; }
            public int? ReportingTo { get; set; }
            public string ApplicableForCC { get; set; }
            public string CCTypes { get; set; }
            public string Status { get; set; }
            public string Createdby { get; set; }
        }

        /// <summary>The role's known CC types as a CSV of ids (from the multi-select, else ApplicableCCTypes); null when none.</summary>
        private static string SelectedCCTypes(BusinessRoles role)
        {
            int[] ids = (role.CCTypeIDs != null && role.CCTypeIDs.Count > 0 ? role.CCTypeIDs : HierarchyCsvIds(role.ApplicableCCTypes)).ToArray();
            return (string)Db.Scalar("select string_agg(cctypeid::text, ',' order by cctypeid) from cctypes where cctypeid = any(@ids)", new { ids });
        }

        private static int? ReportingRoleId(string reportingTo)
        {
            int id;
            return int.TryParse(reportingTo, out id) ? id : (int?)null;
        }
    }
}
