/*
 * Drives the user screens end to end through HTTP pages and JSON posts, and checks the effects in
 * mail files and the database. The private helpers chain together: SaveUser creates an employee,
 * Approve finds that employee's row in an approver's grid and posts a decision, RoleSignIn signs
 * the employee in and then tries the role login, and Mail reads the message sent to an address.
 * Tests that call Levels with approvers wrap their work in try/finally and call Levels again with
 * only the id, so later tests see users active at once.
 */
using System.Text.Json;
using System.Text.RegularExpressions;

namespace LanroMex.Tests;

public class UsersTests
{
    private const string Incorrect = "Username and/or password is incorrect.";

    /// <summary>
    /// Without a name, this builds "n" plus the first 10 of the 32 hex digits of a new GUID (for
    /// example "n3f9a0c12b7"), so each run makes a unique user and Mail's Single finds exactly one
    /// message. The "Submitted" status is asserted here, so every caller starts from a saved user.
    /// </summary>
    private static string SaveUser(Site site, string name = null)
    {
        name ??= "n" + Guid.NewGuid().ToString("N")[..10];
        var saved = site.Json("/Home/SaveNewUser", ("Username", name), ("Password", "np1"), ("OriginalPassword", "np1"), ("Firstname", "First " + name),
            ("Gender", "Male"), ("Dob", "1990-05-06"), ("workemail", name + "@lanromex.local"), ("Category", "2"), ("Department", "1"),
            ("DesignationId", "1"), ("JoiningCostCenter", "CC-02"), ("ReportTo", "0"));
        Assert.Equal("Submitted", saved.GetProperty("Status").GetString());
        return name;
    }

    private static string Approve(Site approver, string name, string action, string moid = "192")
    {
        // The lazy (?:.|\n)*? crosses line breaks from the user's name cell to the first following
        // href that carries userid=digits. Group 1 is the whole link and group 2 is the numeric id
        // posted as Userid below.
        var link = Regex.Match(approver.Page("/AccountsApproval/VerifyUsersGrid"), @"<td>" + name + @"</td>(?:.|\n)*?href=""([^""]*userid=(\d+)[^""]*)""");
        // The href is HTML-encoded, so &amp; is turned back into & before the link is opened. The
        // decision page must show "Decision" before the post is made.
        Assert.Contains("Decision", approver.Page(link.Groups[1].Value.Replace("&amp;", "&")));
        return approver.Json("/AccountsApproval/ApproveUser", ("Userid", link.Groups[2].Value), ("MOID", moid), ("Action", action), ("RemarksNote", "ok"))
            .GetProperty("Data").GetString();
    }

    /// <summary>The employee (password np1) signs in, then to the role with its own password.</summary>
    private static string RoleSignIn(Site site, string name, string password)
    {
        Assert.NotNull(site.SignIn(name, "np1"));
        // The employee sign-in must succeed first. The role login's Message, such as "FirstTime",
        // "LandingPage" or the incorrect-credentials text, is what callers assert on.
        return site.Json("/Login/SubmitRoleLogin", ("Username", name), ("Password", password)).GetProperty("Message").GetString();
    }

    private static string Mail(string email) =>
        Directory.GetFiles(Environment.GetEnvironmentVariable("LANROMEX_MAIL"), "*.eml").Select(File.ReadAllText).Single(m => m.Contains("<" + email + ">"));

    [Fact]
    public void NewUserIsMailedWaitsAtEachLevelAndSignsInWhenApproved()
    {
        var admin = SignedIn(100);
        Assert.Contains("/Home/CreateUser", admin.Page("/Home/AddBusinessUsers"));
        string form = admin.Page("/Home/AddNewUser");
        Assert.Contains("<option value=\"CC-02\">Site North</option>", form);
        Assert.Contains(">Administration</option>", form);
        Assert.Contains(">Staff</option>", form);
        // The approvers are configured in order 102 then 108, and they decide in that order below.
        Levels(192, 102, 108);
        try
        {
            string name = SaveUser(admin);
            Assert.Contains("User id  :  " + name, Mail(name + "@lanromex.local"));
            Assert.Contains("password : np1", Mail(name + "@lanromex.local"));
            Assert.Null(new Site().SignIn(name, "np1"));
            // Both pages are joined, so the name may appear in either list.
            Assert.Contains("<td>" + name + "</td>", admin.Page("/Home/CreateUser") + admin.Page("/Home/ViewUsersGrid"));

            var chief = SignedIn(102);
            var hr = SignedIn(108);
            // The second-level approver sees nothing until the first level has acted.
            Assert.DoesNotContain(name, hr.Page("/AccountsApproval/VerifyUsersGrid"));
            Assert.Contains("Users waiting for approval", chief.Page("/AccountsApproval/VerifyUsers"));
            Assert.Equal("Verified", Approve(chief, name, "Verified"));
            Assert.DoesNotContain(name, chief.Page("/AccountsApproval/VerifyUsersGrid"));
            // Verification by the first level alone is not enough for the employee to sign in.
            Assert.Null(new Site().SignIn(name, "np1"));
            Assert.Equal("Approved", Approve(hr, name, "Approved"));
            // Only after the last level approves does sign-in succeed, and it lands on the
            // first-time password change.
            Assert.EndsWith("/Login/ChangePasswordForFirstTime", new Site().SignIn(name, "np1"));
        }
        finally
        {
            Levels(192);
        }
    }

    [Fact]
    public void ReturnedUserIsCorrectedAndWaitsAgainRejectedStaysOutWithoutHierarchyActiveAtOnce()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        Levels(192, 102);
        try
        {
            string returned = SaveUser(admin), rejected = SaveUser(admin);
            string grid = chief.Page("/AccountsApproval/VerifyUsersGrid");
            // The rejected user's id is read before any decision, so the later direct post can
            // reuse it without going through Approve.
            string userid = Regex.Match(grid, @"<td>" + rejected + @"</td>(?:.|\n)*?userid=(\d+)").Groups[1].Value;

            Assert.Equal("Returned", Approve(chief, returned, "Returned"));
            Assert.Contains("Edit user " + returned + " (Returned)", admin.Page("/Home/EditUserModal?Username=" + returned));
            // Updating a returned user puts it back to "Submitted", so the same approver can
            // decide on it again.
            Assert.Equal("Submitted", admin.Json("/Home/UpdateUser", ("Username", returned), ("Firstname", "Fixed")).GetProperty("Status").GetString());
            Assert.Equal("Approved", Approve(chief, returned, "Approved"));
            Assert.NotNull(new Site().SignIn(returned, "np1"));

            Assert.Equal("Rejected", Approve(chief, rejected, "Rejected"));
            // A second decision on an already rejected user returns null Data.
            Assert.Equal(JsonValueKind.Null, chief.Json("/AccountsApproval/ApproveUser", ("Userid", userid), ("MOID", "192"), ("Action", "Approved"))
                .GetProperty("Data").ValueKind);
            Assert.Null(new Site().SignIn(rejected, "np1"));
        }
        finally
        {
            Levels(192);
        }
        // This runs after the finally block has reset the levels. With no approver configured, a
        // newly saved user can sign in straight away.
        string direct = SaveUser(admin);
        Assert.NotNull(new Site().SignIn(direct, "np1"));
    }

    [Fact]
    public void UserFormEditsAndMarksAnEmployeeAsLeft()
    {
        var admin = SignedIn(100);
        string user = Db.NewUser(106);

        Assert.Equal("Updated", admin.Json("/Home/UpdateUser", ("Username", user), ("Firstname", "Renamed"), ("Department", "2"), ("DesignationId", "2"))
            .GetProperty("Status").GetString());
        string edit = admin.Page("/Home/EditUserModal?Username=" + user);
        Assert.Contains("value=\"Renamed\"", edit);
        Assert.Contains("<option selected=\"selected\" value=\"2\">Accounts</option>", edit);

        Assert.Contains("Employee left: " + user, admin.Page("/Home/LeftEmployeeModal?Username=" + user));
        Assert.Equal("Updated", admin.Json("/Home/SubmitLeftEmployee", ("Username", user)).GetProperty("Status").GetString());
        // This is the Site method taking a name and password, not the private helper of the same
        // name. A user marked as left fails both the employee and the role login.
        Assert.Null(new Site().SignIn(user, "pass123"));
        Assert.Equal(Incorrect, new Site().RoleSignIn(user, "pass123"));

        // Before the check for CategoryId 1 runs, one user is given category '1', which the test
        // expects to report "Exist".
        Db.Execute("update employees set category = '1' where username = @u", ("u", Db.NewUser()));
        Assert.Equal("Exist", admin.Json("/Home/CheckReportToForFirstUser", ("CategoryId", "1")).GetString());
    }

    [Fact]
    public void DepartmentsAndDesignationsAreAddedAndListed()
    {
        var admin = SignedIn(100);
        // The six-hex-digit GUID suffixes keep the names unique across runs, so the list and
        // option checks match only this run's rows.
        string dept = "Dept " + Guid.NewGuid().ToString("N")[..6], design = "Design " + Guid.NewGuid().ToString("N")[..6];
        Assert.Equal("Saved", admin.Json("/Home/SaveDepartment", ("DepartmentName", dept)).GetProperty("Status").GetString());
        Assert.Contains(admin.Json("/Home/GetAllDepartments").EnumerateArray(), d => d.GetProperty("DepartmentName").GetString() == dept);

        Assert.Equal("Saved", admin.Json("/Home/SaveDesignation", ("DesignationName", design)).GetProperty("Status").GetString());
        Assert.Contains(admin.Json("/Home/GetAllDesignations").EnumerateArray(), d => d.GetProperty("DesignationName").GetString() == design);

        string form = admin.Page("/Home/AddNewUser");
        // A new department and designation appear straight away as options on the new-user form.
        Assert.Contains(">" + dept + "</option>", form);
        Assert.Contains(">" + design + "</option>", form);
    }

    [Fact]
    public void AssignedRoleWithItsCostCentresIsMailedAndSignsIn()
    {
        var admin = SignedIn(100);
        string name = SaveUser(admin);
        string cc1 = "CC" + Guid.NewGuid().ToString("N")[..6], cc2 = "CC" + Guid.NewGuid().ToString("N")[..6];
        foreach (string cc in new[] { cc1, cc2 })
            Db.Execute("insert into costcenters (cc_code, cc_name, cc_type) values (@c, 'Site ' || @c, 'Performing')", ("c", cc));

        string modal = admin.Page("/Home/EmployeeRoleAssignModal?Username=" + name);
        Assert.Contains("<option value=\"106\">Office Staff</option>", modal);
        Assert.DoesNotContain("<option value=\"100\">", modal);
        var free = admin.Json("/Home/GetUserCCByRoleid", ("Roleid", "106"));
        Assert.Equal("Yes", free.GetProperty("ApplicableforCC").GetString());
        // cc1 was inserted above with no holder, so it is listed as free for role 106.
        Assert.Contains(free.GetProperty("UserCC").EnumerateArray(), c => c.GetProperty("CC_Code").GetString() == cc1);
        Assert.Empty(admin.Json("/Home/GetUserCC", ("Roleid", "102")).EnumerateArray());

        (string, string)[] assign = { ("Username", name), ("workemail", name + "@role.local"), ("RoleId", "106"), ("Password", "rp1"), ("OriginalPassword", "rp1"),
            ("SelectedCCCode", cc1), ("SelectedCCCode", cc2) };
        Assert.Equal("Submitted", admin.Json("/Home/SaveEmpRoleAssign", assign).GetProperty("Status").GetString());
        Assert.Contains("password : rp1", Mail(name + "@role.local"));
        // Once cc1 is assigned, it drops out of role 106's free list.
        Assert.DoesNotContain(admin.Json("/Home/GetUserCC", ("Roleid", "106")).EnumerateArray(), c => c.GetProperty("CC_Code").GetString() == cc1);

        var role = new Site();
        Assert.Equal("FirstTime", RoleSignIn(role, name, "rp1"));
        // The new password is set for the role login (LoginType "Role"), after which the role
        // lands on its landing page instead of "FirstTime".
        role.Json("/Login/UpdatePassword", ("Username", name), ("Password", "rp2"), ("LoginType", "Role"));
        Assert.Equal("LandingPage", role.Json("/Login/SubmitRoleLogin", ("Username", name), ("Password", "rp2")).GetProperty("Message").GetString());
        var held = Db.Scalar("select string_agg(cc_code, ',') from usercostcenters uc join users u on u.uid = uc.uid where u.username = @u", ("u", name));
        // string_agg has no ORDER BY here, so both sides are sorted before they are compared.
        Assert.Equal(new[] { cc1, cc2 }.Order(), held.ToString().Split(',').Order());

        string update = admin.Page("/Home/UpdateEmployeeRoleAssignModal?Username=" + name);
        Assert.Contains("<option selected=\"selected\" value=\"" + cc1 + "\">", update);
        // Updating with only cc2 should leave cc2 shown in the users grid.
        Assert.Equal("Updated", admin.Json("/Home/UpdateEmpRoleAssign", ("Username", name), ("RoleId", "106"), ("SelectedCCCode", cc2)).GetProperty("Status").GetString());
        Assert.Contains("<td>" + cc2 + "</td>", admin.Page("/Home/ViewUsersGrid"));
    }

    [Fact]
    public void RoleAssignmentWaitsForItsApprovalBeforeTheRoleSignsIn()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        // The employee is saved before level 196 is configured, so only the role assignment waits
        // for approval.
        string name = SaveUser(admin);
        Levels(196, 102);
        try
        {
            Assert.Equal("Submitted", admin.Json("/Home/SaveEmpRoleAssign", ("Username", name), ("workemail", name + "@lanromex.local"), ("RoleId", "108"),
                ("Password", "rp1")).GetProperty("Status").GetString());
            // Until the chief approves under MOID 196, the role password is rejected as incorrect
            // even though the assignment returned "Submitted".
            Assert.Equal(Incorrect, RoleSignIn(new Site(), name, "rp1"));
            Assert.Contains("Employee Role Assignment", chief.Page("/AccountsApproval/VerifyUsersGrid"));
            Assert.Equal("Approved", Approve(chief, name, "Approved", "196"));
            Assert.Equal("FirstTime", RoleSignIn(new Site(), name, "rp1"));
        }
        finally
        {
            Levels(196);
        }
    }
}
