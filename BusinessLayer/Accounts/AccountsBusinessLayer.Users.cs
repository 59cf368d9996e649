/*
 * Handles employees and their role logins: lookup lists, creating and editing employees, marking
 * leavers, assigning roles with cost centres, and approving both. An employee row (keyed by
 * userid) and a login row in users share the username, and cost-centre rows hang off the login's
 * uid. A new employee goes through Submit for operation 192. A role assignment writes the login
 * and its cost centres, then calls Approvals.Start for operation 196 and stores the returned
 * status on the login. The approval screens read pendingapprovals for both operations, and
 * ApproveUser writes the decided status to employees or to users depending on the operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Users: employees (sign-in, master operation 192 User Creation), their role logins with cost centres
    /// (master operation 196 Employee Role Assignment), departments and designations. Both operations are
    /// keyed in the approval tables by the employee's userid.
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        private const int UserCreation = 192;
        private const int EmployeeRoleAssign = 196;

        public List<DomainEntities.HR.EmpCategorys> GetAllEmpCategories()
        {
            // The self left join gives each category its report-to name. A missing report-to id or
            // role id comes back as 0.
            return Db.Query<DomainEntities.HR.EmpCategorys>(
                @"select c.categoryid, c.categorycode, c.categoryname, coalesce(c.reporttoid, 0) as reporttoid, r.categoryname as reportto, coalesce(c.roleid, 0) as roleid
                  from empcategorys c left join empcategorys r on r.categoryid = c.reporttoid order by c.categoryid");
        }

        public List<Departments> GetAllDeparments()
        {
            return Db.Query<Departments>("select departmentid, departmentname, status, createdby from departments where status = 'Active' order by departmentname");
        }

        public List<Designations> GetAllDesignations()
        {
            return Db.Query<Designations>("select designationid, designationname, status, createdby from designations where status = 'Active' order by designationname");
        }

        public string SaveDepartment(Departments newDept)
        {
            // Returns "Saved" whenever the insert does not throw.
            Db.Execute("insert into departments (departmentname, createdby) values (@DepartmentName, @CreatedBy)", new { newDept.DepartmentName, newDept.CreatedBy });
            return "Saved";
        }

        public string SaveDesignation(Designations newDesign)
        {
            Db.Execute("insert into designations (designationname, createdby) values (@DesignationName, @Createdby)", new { newDesign.DesignationName, newDesign.Createdby });
            return "Saved";
        }

        public List<CostCenter> GetAllCostCenters()
        {
            return Db.Query<CostCenter>("select cc_id, cc_code, cc_name from costcenters where status = 'Active' order by cc_code");
        }

        /// <summary>"Exist" when an active employee of some category is there to report to; the first one has none.</summary>
        public string CheckReportToForFirstUser()
        {
            // select exists always yields one boolean row, so the cast always has a value to
            // unbox.
            bool exists = (bool)Db.Scalar("select exists(select 1 from employees where status = 'Active' and category is not null)");
            return exists ? "Exist" : "NotExist";
        }

        public string SaveNewUser(NewUsers users)
        {
            // An empty Password falls back to OriginalPassword.
            string password = string.IsNullOrEmpty(users.Password) ? users.OriginalPassword : users.Password;
            return Db.InTransaction(tx =>
            {
                // The employee starts as Approvals.Pending. Chosen turns a blank or "0" report-to
                // or cost centre into null, and a DesignationId of 0 becomes null.
                int userid = (int)Db.Scalar(
                    @"insert into employees (username, password, firstname, middlename, lastname, gender, dob, mobile, workemail, category,
                                             department, designationid, reportto, joiningcostcenter, status, createdby)
                      values (@Username, @password, @Firstname, @Middlename, @Lastname, @Gender, @dob, @Mobile, @workemail, @Category,
                              @Department, @designationid, @reportto, @joiningcostcenter, @Pending, @Createdby) returning userid",
                    new
                    {
                        users.Username, password, users.Firstname, users.Middlename, users.Lastname, users.Gender,
                        dob = DateOrNull(users.Dob, users.UpDob), users.Mobile, users.workemail, users.Category, users.Department,
                        designationid = users.DesignationId == 0 ? (int?)null : users.DesignationId, reportto = Chosen(users.ReportTo),
                        joiningcostcenter = Chosen(users.JoiningCostCenter), Pending = Approvals.Pending, users.Createdby
                    }, tx);
                // The new userid is the record id Submit uses for operation 192.
                return Submit(UserCreation, "employees", "userid", userid.ToString(), users.Createdby, tx);
            });
        }

        public List<Users> GetAllEmployeeDetailsByCurrentRole(int roleId)
        {
            return Db.Query<Users>(UserColumns + " order by e.userid");
        }

        /// <summary>Edits an employee; a returned one is submitted again (back to the first level).</summary>
        public string UpdateUser(NewUsers users)
        {
            return Db.InTransaction(tx =>
            {
                // The employee is found by username; an unknown username changes nothing and
                // returns "User not found".
                object status = Db.Scalar("select status from employees where username = @Username", new { users.Username }, tx);
                if (status == null)
                {
                    return "User not found";
                }
                // dob, report-to and joining cost centre keep their stored values when null; the
                // other listed fields are overwritten. Username, category and status are not
                // changed here.
                Db.Execute(
                    @"update employees set firstname = @Firstname, middlename = @Middlename, lastname = @Lastname, gender = @Gender,
                             dob = coalesce(@dob, dob), mobile = @Mobile, workemail = @workemail, department = @Department,
                             designationid = @designationid, reportto = coalesce(@reportto, reportto),
                             joiningcostcenter = coalesce(@joiningcostcenter, joiningcostcenter)
                      where username = @Username",
                    new
                    {
                        users.Firstname, users.Middlename, users.Lastname, users.Gender, dob = DateOrNull(users.Dob, users.UpDob), users.Mobile,
                        users.workemail, users.Department, designationid = users.DesignationId == 0 ? (int?)null : users.DesignationId,
                        reportto = Chosen(users.ReportTo), joiningcostcenter = Chosen(users.JoiningCostCenter), users.Username
                    }, tx);
                // Only a returned employee is submitted again, and Submit needs the userid, so it
                // is looked up by username.
                if ((string)status == Approvals.Returned)
                {
                    int userid = (int)Db.Scalar("select userid from employees where username = @Username", new { users.Username }, tx);
                    return Submit(UserCreation, "employees", "userid", userid.ToString(), users.Createdby, tx);
                }
                return "Updated";
            });
        }

        /// <summary>The employee leaves: neither the employee nor the role sign-in works any more, and the cost centres are freed.</summary>
        public string UpdateLeftEmployee(NewUsers users)
        {
            return Db.InTransaction(tx =>
            {
                // Execute's row count shows whether the employee exists; when it is 0, nothing
                // else runs.
                int count = Db.Execute("update employees set status = 'Left' where username = @Username", new { users.Username }, tx);
                if (count == 0)
                {
                    return "User not found";
                }
                Db.Execute("update users set status = 'Left' where username = @Username", new { users.Username }, tx);
                // Deleting the login's cost-centre rows lets GetUserCC offer those centres again.
                Db.Execute("delete from usercostcenters where uid in (select uid from users where username = @Username)", new { users.Username }, tx);
                return "Updated";
            });
        }

        public List<UserRole> GetUserRoles()
        {
            return Db.Query<UserRole>("select roleid, rolecode, rolename, applicableforcc from userroles where status = 'Active' order by roleid");
        }

        /// <summary>The roles a role may hand out: any active role but Super Admin and its own.</summary>
        public List<UserRole> GetUserRolesForRoleAssgin(int roleid)
        {
            return Db.Query<UserRole>(
                "select roleid, rolecode, rolename, applicableforcc from userroles where status = 'Active' and roleid not in (100, @roleid) order by roleid",
                new { roleid });
        }

        /// <summary>The cost centres still free for a CC-bound role (not held by another login of that role); none for other roles.</summary>
        public List<CostCenter> GetUserCC(int roleID)
        {
            // The exists on userroles makes the list empty unless the role's applicableforcc is
            // 'Yes'. A centre is taken when any login of the same role that is neither 'Left' nor
            // 'Rejected' holds it, pending logins included.
            return Db.Query<CostCenter>(
                @"select c.cc_id, c.cc_code, c.cc_name from costcenters c
                  where c.status = 'Active' and exists(select 1 from userroles r where r.roleid = @roleID and r.applicableforcc = 'Yes')
                    and not exists(select 1 from usercostcenters uc join users u on u.uid = uc.uid
                                   where uc.cc_code = c.cc_code and u.roleid = @roleID and u.status not in ('Left', 'Rejected'))
                  order by c.cc_code", new { roleID });
        }

        public UserApplicableforCC GetUserCCByRoleid(int roleid)
        {
            return new UserApplicableforCC
            {
                ApplicableforCC = CheckCCForRole(roleid),
                UserCC = GetUserCC(roleid)
            };
        }

        /// <summary>Gives an active employee a role login (own password) and, for a CC-bound role, its cost centres; it waits for approval (196).</summary>
        public string SaveEmpRoleAssign(NewUsers users)
        {
            string password = string.IsNullOrEmpty(users.Password) ? users.OriginalPassword : users.Password;
            return Db.InTransaction(tx =>
            {
                // The login starts as Pending under the employee's username. SubmitRoleAssign then
                // needs an employee with that username, or unboxing the missing userid throws.
                Db.Execute("insert into users (username, password, roleid, status, createdby) values (@Username, @password, @RoleId, @Pending, @Createdby)",
                    new { users.Username, password, users.RoleId, Pending = Approvals.Pending, users.Createdby }, tx);
                SubmitRoleAssign(users, tx);
                return "Submitted";
            });
        }

        /// <summary>Changes an employee's role and cost centres (and password when given); the change goes to approval (196) again.</summary>
        public string UpdateEmpRoleAssign(NewUsers users)
        {
            return Db.InTransaction(tx =>
            {
                string password = string.IsNullOrEmpty(users.Password) ? users.OriginalPassword : users.Password;
                // An empty password becomes null, so coalesce keeps the stored one.
                Db.Execute("update users set roleid = @RoleId, password = coalesce(@password, password) where username = @Username",
                    new { users.RoleId, password = string.IsNullOrEmpty(password) ? null : password, users.Username }, tx);
                // The old cost centres are removed before SubmitRoleAssign inserts the new
                // selection, so the login ends up with exactly the chosen set.
                Db.Execute("delete from usercostcenters where uid = (select uid from users where username = @Username)", new { users.Username }, tx);
                SubmitRoleAssign(users, tx);
                return "Updated";
            });
        }

        /// <summary>
        /// Inserts cost centres only for roles whose applicableforcc is 'Yes'. Blank or "0" codes
        /// are dropped and duplicates removed, so ["C1","0","C1"] inserts C1 once. It then starts
        /// operation 196 for the employee's userid and stores the returned status on the login.
        /// </summary>
        private static void SubmitRoleAssign(NewUsers users, NpgsqlTransaction tx)
        {
            if ((string)Db.Scalar("select applicableforcc from userroles where roleid = @RoleId", new { users.RoleId }, tx) == "Yes")
            {
                foreach (string cc in (users.SelectedCCCode ?? new List<string>()).Select(Chosen).Where(c => c != null).Distinct())
                {
                    Db.Execute("insert into usercostcenters (uid, cc_code) select uid, @cc from users where username = @Username",
                        new { cc, users.Username }, tx);
                }
            }
            int userid = (int)Db.Scalar("select userid from employees where username = @Username", new { users.Username }, tx);
            string status = Approvals.Start(EmployeeRoleAssign, userid.ToString(), users.Createdby, tx);
            Db.Execute("update users set status = @status where username = @Username", new { status, users.Username }, tx);
        }

        /// <summary>The employees and role assignments waiting for the role.</summary>
        public List<Users> GetVerificationUsers(int roleid)
        {
            // Replace rewrites the e.status column of UserColumns, so a 196 row shows the login's
            // status and a 192 row the employee's. An employee waiting on both operations appears
            // twice, sorted by moid.
            return Db.Query<Users>(
                UserColumns.Replace("e.status,", "case when p.moid = 196 then u.status else e.status end as status, p.moid::text as moid, p.workflowlevelid,")
                + " join pendingapprovals p on p.recordid = e.userid::text where p.moid in (192, 196) and p.roleid = @roleid order by p.moid, e.userid",
                new { roleid });
        }

        /// <summary>One employee as the role sees it for approval: the operation waiting for the role (else the latest one) and its status.</summary>
        public Users ViewApproveUserbyid(int userid, int roleid)
        {
            // When both operations wait for the role, order by moid picks 192.
            object pending = Db.Scalar(
                "select moid from pendingapprovals where moid in (192, 196) and recordid = @userid::text and roleid = @roleid order by moid limit 1",
                new { userid, roleid });
            // With nothing pending, moid falls back to 196 when the employee has a login and to
            // 192 otherwise, and verificationpendingexist reports whether anything was pending.
            Users user = Db.Single<Users>(
                UserColumns.Replace("e.status,", "case when @moid = 196 then u.status else e.status end as status, @moid::text as moid, @exists as verificationpendingexist,")
                + " where e.userid = @userid",
                new
                {
                    userid, exists = pending != null,
                    moid = pending != null ? (int)pending
                        : (bool)Db.Scalar("select exists(select 1 from users u join employees e on e.username = u.username where e.userid = @userid)", new { userid })
                            ? EmployeeRoleAssign : UserCreation
                });
            // The cost-centre selections are copied from the fuller employee details onto the
            // returned row.
            if (user != null)
            {
                user.NewUserDetails = GetEmployeeDetailsbyUser(user.Username);
                user.SelectedCCDetails = user.NewUserDetails.SelectedCCDetails;
                user.SelectedCCCode = user.NewUserDetails.SelectedCCCode;
            }
            return user;
        }

        /// <summary>The approver's decision (Action: Verified/Approved moves on, Returned, Rejected) on an employee (MOID 192) or a role assignment (196).</summary>
        public string ApproveUser(Users appUser)
        {
            // Any MOID other than "196", null included, is handled as operation 192.
            int moid = appUser.MOID == "196" ? EmployeeRoleAssign : UserCreation;
            return Db.InTransaction(tx =>
            {
                string status = Approvals.Decide(moid, appUser.Userid.ToString(), appUser.VerificationRoleID, appUser.Action, appUser.RemarksNote, appUser.Createdby, tx);
                // A null from Decide means nothing waited for the role, so no status is written.
                if (status == null)
                {
                    return null;
                }
                Db.Execute(moid == UserCreation
                        ? "update employees set status = @status where userid = @Userid"
                        : "update users set status = @status where username = (select username from employees where userid = @Userid)",
                    new { status, appUser.Userid }, tx);
                // The stored status is turned into the decision word: Active reads as Approved and
                // Pending as Verified, while any other status is returned as it is.
                return status == Approvals.Active ? Approvals.Approved : status == Approvals.Pending ? Approvals.Verified : status;
            });
        }

        // An employee with the role login (if any) and its cost centres, as Users rows.
        private const string UserColumns =
            @"select e.userid, e.username, e.firstname, e.middlename, e.lastname, coalesce(d.departmentname, e.department) as department,
                     coalesce(e.designationid, 0) as designationid, coalesce(u.roleid, 0) as roleid, r.rolename as userrole, r.applicableforcc, e.status,
                     (select string_agg(uc.cc_code, ',' order by uc.cc_code) from usercostcenters uc where uc.uid = u.uid) as cccode
              from employees e left join users u on u.username = e.username left join userroles r on r.roleid = u.roleid
                   left join departments d on d.departmentid::text = e.department";

        /// <summary>
        /// A blank, whitespace-only or "0" value means nothing was chosen and becomes null: "0"
        /// gives null, and "CC1" stays "CC1".
        /// </summary>
        private static string Chosen(string value)
        {
            return string.IsNullOrWhiteSpace(value) || value == "0" ? null : value;
        }
    }
}
