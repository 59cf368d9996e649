/*
 * Handles login lookups, password changes and the home-page and report budget reads.
 * GetValidEmployee and GetValidUser match an active row by username and password and fall back to
 * a new UserInformation, so callers always get an object. GetValidUser also folds the user's cost
 * centres into comma lists. Three methods choose their table from loginType: "Role" selects users
 * and any other value selects employees. The chart and report queries read only 'Active' budget
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.Reports;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class AccountsBusinessLayer
    {
        public UserInformation GetValidEmployee(string empUsername, string empPassword)
        {
            // isvaliduser is true only on a matched row; the fallback object carries the type's
            // default values.
            return Db.Single<UserInformation>(
                "select true as isvaliduser, isfirsttimelogin from employees where username = @empUsername and password = @empPassword and status = 'Active'",
                new { empUsername, empPassword }) ?? new UserInformation();
        }

        public UserInformation GetValidUser(string username, string password)
        {
            // Grouping by user folds the left-joined cost centres into lists sorted by code, so
            // "C2" and "C1" give "C1,C2". With no cost centres, cccodes is '' through coalesce and
            // cccodeswithnames is null. isfirmexist is true when firminfo has any row.
            UserInformation user = Db.Single<UserInformation>(
                @"select true as isvaliduser, u.isfirsttimelogin, u.uid, r.roleid as userroleid, r.rolecode as userrolecode,
                         exists(select 1 from firminfo) as isfirmexist,
                         coalesce(string_agg(c.cc_code, ',' order by c.cc_code), '') as cccodes,
                         string_agg(c.cc_code || '-' || c.cc_name, ',' order by c.cc_code) as cccodeswithnames
                  from users u join userroles r on r.roleid = u.roleid
                  left join usercostcenters uc on uc.uid = u.uid left join costcenters c on c.cc_code = uc.cc_code
                  where u.username = @username and u.password = @password and u.status = 'Active'
                  group by u.uid, r.roleid", new { username, password });
            return user ?? new UserInformation();
        }

        public NewUsers GetEmployeeDetailsbyUser(string username)
        {
            // departmentid is cast to text to match e.department. Role, rolename and department
            // come back null when the employee has no users row.
            NewUsers user = Db.Single<NewUsers>(
                @"select e.*, u.roleid, r.rolename as userrole, r.applicableforcc, d.departmentname from employees e
                  left join users u on u.username = e.username left join userroles r on r.roleid = u.roleid
                  left join departments d on d.departmentid::text = e.department
                  where e.username = @username", new { username });
            if (user != null)
            {
                // Cost centres are loaded only for a found employee, and SelectedCCCode keeps
                // their codes in the same order.
                user.SelectedCCDetails = Db.Query<CostCenter>(
                    @"select c.cc_id, c.cc_code, c.cc_name from usercostcenters uc join users u on u.uid = uc.uid join costcenters c on c.cc_code = uc.cc_code
                      where u.username = @username order by c.cc_code", new { username });
                user.SelectedCCCode = user.SelectedCCDetails.Select(c => c.CC_Code).ToList();
            }
            return user;
        }

        public NewUsers GetUserbyUsername(string username, string loginType)
        {
            // The join to employees means a users row with no employee of the same username
            // returns nothing.
            string table = loginType == "Role" ? "users" : "employees";
            return Db.Single<NewUsers>(
                "select t.username, t.password, e.workemail from " + table + " t join employees e on e.username = t.username where t.username = @username",
                new { username });
        }

        public string CheckUserbyUsername(string username, string loginType)
        {
            string table = loginType == "Role" ? "users" : "employees";
            // The count comes back as text, such as "0" or "1".
            return Db.Scalar("select count(*) from " + table + " where username = @username", new { username }).ToString();
        }

        public string UpdatePassword(Users user)
        {
            string table = user.LoginType == "Role" ? "users" : "employees";
            // The first-login flag is cleared together with the password, and the message is
            // chosen by the number of rows changed.
            int count = Db.Execute("update " + table + " set password = @Password, isfirsttimelogin = false where username = @Username",
                new { user.Password, user.Username });
            return count > 0 ? "Password Updated" : "User not found";
        }

        public HomeChartData GetDataForChart(int roleId)
        {
            // Sums the active budgets of each cost centre of one cc_type, cast to float8.
            Func<string, List<ChartCostCenter>> budgetsOfType = ccType => Db.Query<ChartCostCenter>(
                @"select c.cc_code as cccode, c.cc_name, sum(b.budgetvalue)::float8 as budgetvalue
                  from costcenters c join ccbudgets b on b.cc_code = c.cc_code
                  where c.cc_type = @ccType and b.status = 'Active' group by c.cc_code, c.cc_name order by c.cc_code", new { ccType });
            // lstCostCenter holds every cost centre with any active budget, whatever its type; the
            // two charts split them into "Performing" and "Non Performing".
            return new HomeChartData
            {
                lstCostCenter = Db.Query<CostCenter>(
                    "select c.cc_id, c.cc_code, c.cc_name from costcenters c where exists(select 1 from ccbudgets b where b.cc_code = c.cc_code and b.status = 'Active') order by c.cc_code"),
                ChartCostCenter1 = budgetsOfType("Performing"),
                ChartCostCenter2 = budgetsOfType("Non Performing")
            };
        }

        public List<DCABudgetDetails> GetDCABudgetDetailsForReport(string ccCode, string fyYear)
        {
            // The left join keeps budgets whose DCA code has no dcas row, with dcaname null.
            return Db.Query<DCABudgetDetails>(
                @"select b.dcabudgetid, b.dcacode, d.dcaname, b.cccode, b.fyyear, b.dcabudgetvalue, b.dcabudgetbalance, b.consumedbudget
                  from dcabudgets b left join dcas d on d.dcacode = b.dcacode
                  where b.cccode = @ccCode and b.fyyear = @fyYear and b.status = 'Active' order by b.dcacode", new { ccCode, fyYear });
        }

        public List<CCDetails> GetCCBudgetDetailsByCodeForReport(string ccCode, string fyYear)
        {
            // The "where" is appended with no leading space, so BudgetCCColumns must end with
            // whitespace.
            return Db.Query<CCDetails>(BudgetCCColumns + "where b.cc_code = @ccCode and b.fyyear = @fyYear and b.status = 'Active'", new { ccCode, fyYear });
        }
    }
}
