/*
 * Checks the site's shell: static pages, the three menus and how they depend on the role sign-in,
 * pending-approval notifications, and the decision choices offered at each hierarchy level. Tests
 * sign in through the class's one Site session. They build their own roles, operations, levels and
 * approval rows directly in the database, with ids pushed above the existing ones.
 */
using System.Text.Json;

namespace LanroMex.Tests;

public class ShellTests
{
    private readonly Site _site = new();

    /// <summary>
    /// Creates the login, makes sure a firm exists, then signs in as employee and as role,
    /// asserting the landing page; _site keeps the session.
    /// </summary>
    private string SignedIn(int roleId = 100)
    {
        string user = Db.NewUser(roleId);
        Db.EnsureFirm();
        Assert.Equal("LandingPage", _site.RoleSignIn(user, "pass123"));
        return user;
    }

    /// <summary>A new role (no menu, in no hierarchy) and the id it got.</summary>
    private static int NewRole()
    {
        // The id is two above the larger of the current highest roleid and 900000, so an empty
        // table gives 900002 and a highest id of 900010 gives 900012.
        int id = Convert.ToInt32(Db.Scalar("select greatest(coalesce(max(roleid), 0), 900000) + 2 from userroles"));
        Db.Execute("insert into userroles (roleid, rolecode, rolename) values (@id, 'R' || @id, 'Role ' || @id)", ("id", id));
        return id;
    }

    /// <summary>
    /// Reads the Path of every menu entry in order, so the tests can look for expected paths.
    /// </summary>
    private static string[] Paths(JsonElement menu) => menu.EnumerateArray().Select(m => m.GetProperty("Path").GetString()).ToArray();

    private static string[] Statuses(JsonElement choices) => choices.EnumerateArray().Select(c => c.GetProperty("Status").GetString()).ToArray();

    [Fact]
    public void ShellPagesOpenForASignedInRole()
    {
        SignedIn();
        Assert.Contains("LanroMex", _site.Page("/Home/Index"));
        Assert.Contains("Your application description page.", _site.Page("/Home/About"));
        Assert.Contains("Your contact page.", _site.Page("/Home/Contact"));
        Assert.Contains("Welcome to LanroMex", _site.Page("/Home/TalvaroHome"));
        Assert.Contains("An error occurred", _site.Page("/Home/Error"));
        Assert.Contains("Waiting for your role", _site.Page("/AccountsApproval/Index"));
    }

    [Fact]
    public void SuperAdminMenusLeadToTheSetUpAndApprovalScreens()
    {
        SignedIn();
        string layout = _site.Page("/Home/Index");
        Assert.Contains("/Home/GetMenuItems", layout);
        Assert.Contains("My details", layout);

        string[] main = Paths(_site.Json("/Home/GetMenuItems"));
        Assert.Contains("Home/BasicBusinessInfoSetup", main);
        Assert.Contains("Home/AddBusinessUsers", main);
        Assert.Contains("AccountsApproval/VerifyUsers", main);
        Assert.Contains("Home/MasterViews", Paths(_site.Json("/Home/GetMenuReportItems")));
        Assert.Contains("Home/BusinessInfoApprovalHierarchy", Paths(_site.Json("/Home/GetMenuConfigurationItems")));
        Assert.Contains("/Home/GetMenuReportItems", _site.Page("/Home/MasterMenuItems"));
    }

    [Fact]
    public void MenuIsShownOnlyToASignedInRoleAndARoleWithoutItemsGetsNoDataFound()
    {
        string user = Db.NewUser(NewRole());
        Db.EnsureFirm();
        // Only the employee sign-in is done here, so the employee page must not load the menu yet.
        _site.SignIn(user, "pass123");
        Assert.DoesNotContain("GetMenuItems", _site.Page("/Login/EmployeeInformation"));

        _site.Json("/Login/SubmitRoleLogin", ("Username", user), ("Password", "pass123"));
        var main = _site.Json("/Home/GetMenuItems");
        // A role with no menu items gets a single placeholder row, the report menu an empty array,
        // and the configuration menu an empty body.
        Assert.Equal("No Data Found", main[0].GetProperty("FirmFunctionalAreaName").GetString());
        Assert.Equal(0, _site.Json("/Home/GetMenuReportItems").GetArrayLength());
        Assert.Empty(_site.Post("/Home/GetMenuConfigurationItems").Content.ReadAsStringAsync().Result);
    }

    [Fact]
    public void NotificationsCountTheRecordsWaitingForTheRoleAndTheChoicesFollowItsLevel()
    {
        int first = NewRole(), last = NewRole();
        // The operation id is two above the larger of the highest moid and 9000, so no existing
        // operation has it.
        int moid = Convert.ToInt32(Db.Scalar("select greatest(coalesce(max(moid), 0), 9000) + 2 from masteroperations"));
        Db.Execute("insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values (@m, 'Op' || @m, 'Test operation ' || @m, 'AccountsApproval/VerifyUsers')", ("m", moid));
        Db.Execute("insert into workflowlevels (moid, levelofapproval, roleid) values (@m, 1, @a), (@m, 2, @b)", ("m", moid), ("a", first), ("b", last));
        // r1 and r2 wait at level 1 with status '0', r3 waits at level 2, and r4 is already
        // Active, so the first role's notice counts 2.
        Db.Execute("insert into approvals (moid, recordid, workflowlevelid, status) values (@m, 'r1', 1, '0'), (@m, 'r2', 1, '0'), (@m, 'r3', 2, '0'), (@m, 'r4', 1, 'Active')", ("m", moid));

        SignedIn(first);
        var notice = _site.Json("/Home/GetNotificationContacts").EnumerateArray().Single(n => n.GetProperty("MOID").GetInt32() == moid);
        Assert.Equal(2, notice.GetProperty("Count").GetInt32());
        Assert.Equal("Test operation " + moid, notice.GetProperty("OperationName").GetString());
        Assert.Equal("AccountsApproval/VerifyUsers", notice.GetProperty("Path").GetString());

        // The first level is offered Verified as its forward choice and the last level Approved. A
        // role outside the hierarchy or an unknown operation code gets an empty list.
        Assert.Equal(new[] { "Verified", "Returned", "Rejected" },
            Statuses(_site.Json("/AccountsApproval/GetApprovalstatus", ("Mid", moid.ToString()), ("Rid", first.ToString()))));
        Assert.Equal(new[] { "Approved", "Returned", "Rejected" },
            Statuses(_site.Json("/Home/GetApprovalstatusother", ("Checktype", "op" + moid), ("Rid", last.ToString()), ("CCCode", ""))));
        Assert.Equal(0, _site.Json("/AccountsApproval/GetApprovalstatus", ("Mid", moid.ToString()), ("Rid", "100")).GetArrayLength());
        Assert.Equal(0, _site.Json("/Home/GetApprovalstatusother", ("Checktype", "NoSuchOperation"), ("Rid", first.ToString()), ("CCCode", "")).GetArrayLength());
    }

    [Fact]
    public void FixedOperationChoicesComeFromThatOperationsHierarchy()
    {
        int role = NewRole();
        SignedIn();
        Assert.Equal(0, _site.Json("/Home/GetApprovalstatusDCA", ("Checktype", "Verify"), ("Rid", role.ToString())).GetArrayLength());
        // The role is appended after the last level of operation 108, so it becomes the final
        // approver and is offered Approved first, shown as "Approve". The finally block removes
        // only that role's level.
        Db.Execute("insert into workflowlevels (moid, levelofapproval, roleid) select 108, coalesce(max(levelofapproval), 0) + 1, @r from workflowlevels where moid = 108", ("r", role));
        try
        {
            var choices = _site.Json("/Home/GetApprovalstatusDCA", ("Checktype", "Verify"), ("Rid", role.ToString()));
            Assert.Equal(new[] { "Approved", "Returned", "Rejected" }, Statuses(choices));
            Assert.Equal("Approve", choices[0].GetProperty("StatusText").GetString());
            // The bank choices stay empty for this role, which was added only to operation 108.
            Assert.Equal(0, _site.Json("/Home/GetApprovalstatusBANK", ("Checktype", "Verify"), ("Rid", role.ToString())).GetArrayLength());
        }
        finally
        {
            Db.Execute("delete from workflowlevels where moid = 108 and roleid = @r", ("r", role));
        }
    }
}
