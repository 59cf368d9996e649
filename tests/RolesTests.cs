/*
 * Exercises the role screens over HTTP: creating and editing a role, signing in to a new role, and
 * listing records waiting for it. Every test first signs in through Admin on the class's one Site
 * session. Role ids are then read back from userroles by role code.
 */
namespace LanroMex.Tests;

public class RolesTests
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so each test starts with its own session
    /// and cookies.
    /// </summary>
    private readonly Site _site = new();

    private Site Admin()
    {
        Db.EnsureFirm();
        _site.RoleSignIn(Db.NewUser(), "pass123");
        return _site;
    }

    private static string NewName() => "R" + Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// The cast throws if no role has that code, because Scalar then returns null.
    /// </summary>
    private static int RoleId(string name) => (int)Db.Scalar("select roleid from userroles where rolecode = @n", ("n", name));

    /// <summary>
    /// RoleName always goes first, followed by the extra form fields, which may repeat a name as
    /// CCTypeIDs does; the reply's Status text is returned.
    /// </summary>
    private string Save(string name, params (string, string)[] more) =>
        _site.Json("/Home/SaveNewUserRole", new[] { ("RoleName", name) }.Concat(more).ToArray()).GetProperty("Status").GetString();

    [Fact]
    public void RoleDesignSavesARoleThatShowsOnTheListAndEditsIt()
    {
        Admin();
        Assert.Contains("Role design", _site.Page("/Home/BusinessInfoRolesDesign"));
        Assert.Contains("Non Performing", _site.Page("/Home/ViewAddNewRole"));
        int before = (int)Db.Scalar("select max(roleid) from userroles");
        string name = NewName();

        Assert.Equal("Submitted", Save(name, ("RoleDescription", "Site " + name), ("ReportingTo", "100"),
            ("ApplicableForCC", "Yes"), ("CCTypeIDs", "3"), ("CCTypeIDs", "1")));
        int id = RoleId(name);
        // The new role's id is two above the highest id before the save.
        Assert.Equal(before + 2, id);
        string grid = _site.Page("/Home/ViewUserRoleGrid");
        Assert.Contains("Site " + name, grid);
        // Both chosen cost centre types are listed together in the grid.
        Assert.Contains("Performing, Capital", grid);

        string edit = _site.Page($"/Home/ViewUpdateRole?UserRoleID={id}&RoleName={name}&ApplicableForCC=Yes&ApplicableCCTypes=1,3&Status=Active");
        Assert.Contains("selected=\"selected\" value=\"3\"", edit);
        Assert.Equal("Updated", _site.Json("/Home/UpdateUserRole", ("UserRoleID", id.ToString()), ("RoleName", name),
            ("RoleDescription", "Head " + name), ("ApplicableForCC", "No"), ("Status", "Active")).GetProperty("Status").GetString());
        Assert.Contains("Head " + name, _site.Page("/Home/ViewUserRoleGrid"));
        // The update posts no ReportingTo, yet the stored value stays 100.
        Assert.Equal(100, Db.Scalar("select reportingto from userroles where roleid = @id", ("id", id)));
        Assert.Equal("No", _site.Json("/Home/CheckCCForRole", ("Roleid", id.ToString())).GetProperty("Status").GetString());
    }

    [Fact]
    public void ANewRoleCanBeSignedInTo()
    {
        Admin();
        string name = NewName();
        Save(name, ("ApplicableForCC", "Yes"), ("CCTypeIDs", "2"));
        string user = Db.NewUser(RoleId(name));
        // A separate Site signs in the new user, so the admin session in _site still works for the
        // check that follows.
        Assert.Equal("LandingPage", new Site().RoleSignIn(user, "pass123"));
        Assert.Equal("Yes", _site.Json("/Home/CheckCCForRole", ("Roleid", RoleId(name).ToString())).GetProperty("Status").GetString());
    }

    [Fact]
    public void RecordsWaitingForARoleAreListedForIt()
    {
        Admin();
        string name = NewName();
        Save(name);
        // The operation id is random from 900000 to 999998. Status '0' at level 1 makes record T1
        // wait for the new role.
        int id = RoleId(name), moid = 900000 + Random.Shared.Next(99999);
        Db.Execute("insert into masteroperations (moid, operationcode, operationdescription) values (@m, @c, 'Test operation')", ("m", moid), ("c", name));
        Db.Execute("insert into workflowlevels (moid, levelofapproval, roleid) values (@m, 1, @r)", ("m", moid), ("r", id));
        Db.Execute("insert into approvals (moid, recordid, workflowlevelid, status) values (@m, 'T1', 1, '0')", ("m", moid));
        try
        {
            var pending = _site.Json("/Home/GetVerificationPendingRoleDesign", ("Roleid", id.ToString()));
            Assert.Equal("T1", pending[0].GetProperty("RecordID").GetString());
        }
        finally
        {
            // Rows are removed in the reverse order of insertion, so the operation row goes last.
            Db.Execute("delete from approvals where moid = @m", ("m", moid));
            Db.Execute("delete from workflowlevels where moid = @m", ("m", moid));
            Db.Execute("delete from masteroperations where moid = @m", ("m", moid));
        }
    }
}
