/*
 * Covers first-run firm setup, the set-up dashboards that show which operations have an approval
 * hierarchy, and saving role permissions per operation. Pages are compared with rows read straight
 * from the database. StatusRow builds the expected dashboard cells from masteroperations and
 * workflowlevels. NewOperation inserts an operation of the test's own, so permission saves never
 * touch shared operations. Each test creates its own user with Db.NewUser, and all but the first
 * call Db.EnsureFirm before RoleSignIn.
 */
namespace LanroMex.Tests;

public class FirmTests
{
    /// <summary>
    /// xUnit creates a fresh test-class instance per test, so each test gets its own Site.
    /// </summary>
    private readonly Site _site = new();

    private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    /// <summary>The dashboard row an operation should have, from the database's hierarchy.</summary>
    private static string StatusRow(int moid) => (string)Db.Scalar(
        "select '<td>' || moid || '</td><td>' || operationcode || '</td><td>' || case when exists(select 1 from workflowlevels w where w.moid = m.moid) then 'Yes' else 'No' end || '</td>' from masteroperations m where moid = @m",
        ("m", moid));

    /// <summary>A master operation of the test's own, with a one-level hierarchy when asked.</summary>
    private static int NewOperation(bool withHierarchy)
    {
        // The new id is above every existing one and at least 50000: a maximum of 260 gives 50000,
        // and a maximum of 50003 gives 50004.
        int moid = (int)Db.Scalar("select greatest(max(moid) + 1, 50000) from masteroperations");
        string code = Unique("Op");
        // The description is the code plus " Creation", which the tests read back to find the
        // operation's row on the page.
        Db.Execute("insert into masteroperations (moid, operationcode, operationdescription) values (@m, @c, @c || ' Creation')", ("m", moid), ("c", code));
        // One level for role 102 is enough for the operation to count as having a hierarchy.
        if (withHierarchy)
            Db.Execute("insert into workflowlevels (moid, levelofapproval, roleid) values (@m, 1, 102)", ("m", moid));
        return moid;
    }

    [Fact]
    public void FirstRunFirmSetUpSavesTheFirmThenRoleSignInLandsOnTheDashboardAndAnEditUpdatesIt()
    {
        string user = Db.NewUser();
        // Emptying firminfo puts the site in its first-run state.
        Db.Execute("delete from firminfo");
        var employee = new Site();
        employee.SignIn(user, "pass123");
        foreach (string save in new[] { "/BusinessInfo/SaveFirmInfo", "/Home/SaveFirmInfo" })
            Assert.False(employee.Post(save, ("firmName", "No role signed in")).IsSuccessStatusCode);
        // count(*) comes back as a long, so the expected value is 0L.
        Assert.Equal(0L, Db.Scalar("select count(*) from firminfo"));
        // With no firm saved, role sign-in lands on BusinessInfo.
        Assert.Equal("BusinessInfo", _site.RoleSignIn(user, "pass123"));
        Assert.Contains("Human Resources", _site.Page("/BusinessInfo/BasicBusinessInfo"));

        string name = Unique("Firm ");
        // SelectedFunArea is posted twice and stored as "1,3", as the later concatenated check
        // shows.
        var saved = _site.Json("/BusinessInfo/SaveFirmInfo", ("firmName", name), ("SelectedFunArea", "1"), ("SelectedFunArea", "3"),
            ("Promoternames", "Ann,Bob"), ("AccountCapitalNoofShare", "1000"), ("AccountCapitalEachSharePrice", "10.50"));
        Assert.Equal("Saved Successfully", saved.GetProperty("data").GetString());
        // Once the firm exists, the same sign-in lands on LandingPage.
        Assert.Equal("LandingPage", _site.RoleSignIn(user, "pass123"));
        Assert.Equal(name + "|1,3|Ann,Bob|1000|10.50|" + user,
            Db.Scalar("select firmname || '|' || selectedfunarea || '|' || promoternames || '|' || accountcapitalnoofshare || '|' || accountcapitaleachshareprice || '|' || createdby from firminfo"));

        Assert.Contains("North", _site.Page("/Home/BasicBusinessInfo"));
        var edited = _site.Json("/Home/SaveFirmInfo", ("firmName", name + " Ltd"), ("Regionslist", "1,4"));
        Assert.Equal("Saved Successfully", edited.GetProperty("Status").GetString());
        // string_agg over every row appends the row count. Expecting exactly one segment ending in
        // "|1" proves that the edit updated the single firm row, recording modifiedby, rather than
        // adding one.
        Assert.Equal(name + " Ltd|1,4|" + user + "|1", Db.Scalar("select string_agg(firmname || '|' || regionslist || '|' || modifiedby || '|' || (select count(*) from firminfo), '') from firminfo"));
    }

    [Fact]
    public void SetUpDashboardsShowWhichOperationsHaveAnApprovalHierarchy()
    {
        string user = Db.NewUser();
        Db.EnsureFirm();
        _site.RoleSignIn(user, "pass123");
        // A level for 192 is added only when none exists and removed only in that case, so an
        // existing hierarchy is left untouched.
        bool added = (long)Db.Scalar("select count(*) from workflowlevels where moid = 192") == 0;
        if (added)
            Db.Execute("insert into workflowlevels (moid, levelofapproval, roleid) values (192, 1, 102)");
        try
        {
            string setup = _site.Page("/Home/BasicBusinessInfoSetup");
            Assert.Contains("<td>192</td><td>UserCreation</td><td>Yes</td>", setup);
            // The trailing "</tr>" makes the expected cells the whole row, not a prefix of a
            // longer one.
            Assert.Contains(StatusRow(102) + "</tr>", setup);
            Assert.Contains(StatusRow(196) + "</tr>", setup);

            string masters = _site.Page("/Home/MasterViews");
            // Each full row is located on the masters page. No -1 means every row is present, and
            // an ascending sequence means they appear in exactly this listed order, including 240
            // before 236.
            var rows = new[] { 106, 108, 110, 114, 116, 176, 240, 236, 260 }.Select(m => masters.IndexOf("<tr>" + StatusRow(m) + "</tr>")).ToList();
            Assert.DoesNotContain(-1, rows);
            Assert.Equal(rows.OrderBy(i => i), rows);
        }
        finally
        {
            if (added)
                Db.Execute("delete from workflowlevels where moid = 192");
        }
    }

    [Fact]
    public void RolePermissionsOfAnOperationSaveAndShowAgainAndASecondSaveReplacesThem()
    {
        string user = Db.NewUser();
        Db.EnsureFirm();
        _site.RoleSignIn(user, "pass123");
        int moid = NewOperation(withHierarchy: true);
        string description = (string)Db.Scalar("select operationdescription from masteroperations where moid = @m", ("m", moid));
        Assert.Contains(description, _site.Page("/Home/BusinessInfoRoleOperations"));

        var saved = _site.Json("/Home/SaveRoleOperaions", ("MasterOperationId", moid.ToString()), ("Createstatus", "1"), ("Createoperroleids", "100,102"),
            ("Readstatus", "1"), ("Readoperroleids", "104"));
        Assert.Equal("Saved Successfully", saved.GetProperty("Status").GetString());
        // Create lists Super Admin and Chief Director for roles 100 and 102, and Read lists Sales
        // Manager for 104.
        Assert.Contains($"<tr><td>{description}</td><td>Super Admin, Chief Director</td><td></td><td>Sales Manager</td><td></td></tr>", _site.Page("/Home/BusinessInfoRoleOperations"));

        _site.Json("/Home/SaveRoleOperaions", ("MasterOperationId", moid.ToString()), ("Deletestatus", "1"), ("Deleteoperroleids", "108"));
        // The second save sends only delete permissions and clears create and read, so a save
        // replaces the operation's permissions instead of merging with them.
        Assert.Contains($"<tr><td>{description}</td><td></td><td></td><td></td><td>HR Manager</td></tr>", _site.Page("/Home/BusinessInfoRoleOperations"));
        var listed = _site.Json("/Home/GetWorkflowsforPermissions").EnumerateArray().Single(o => o.GetProperty("MasterOperationID").GetInt32() == moid);
        // The permissions list reports the delete roles as the string "108".
        Assert.Equal("108", listed.GetProperty("Deleteoperroleids").GetString());
    }

    [Fact]
    public void PermissionsListOnlyOperationsWithAHierarchy()
    {
        string user = Db.NewUser();
        Db.EnsureFirm();
        _site.RoleSignIn(user, "pass123");
        int moid = NewOperation(withHierarchy: false);
        string description = (string)Db.Scalar("select operationdescription from masteroperations where moid = @m", ("m", moid));
        // With no workflowlevels row, the operation appears neither on the page nor in the
        // permissions list.
        Assert.DoesNotContain(description, _site.Page("/Home/BusinessInfoRoleOperations"));
        Assert.DoesNotContain(_site.Json("/Home/GetWorkflowsforPermissions").EnumerateArray(), o => o.GetProperty("MasterOperationID").GetInt32() == moid);
    }
}
