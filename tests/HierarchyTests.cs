/*
 * Tests the approval hierarchy screens against fresh master operations. Each test makes its own
 * operation, saves or updates the ordered roles for it through Home endpoints, and checks which
 * role sees a record waiting at which level. Arrange writes the approvals row directly, so a
 * record can be placed at any level without a decision being made. Each test signs in with a new
 * user of its own.
 */
namespace LanroMex.Tests;

/// <summary>The approval hierarchy screens (Home): workflowlevels per master operation, as Approvals reads them.</summary>
public class HierarchyTests
{
    private readonly Site _site = new();

    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own site and signed-in
    /// user.
    /// </summary>
    public HierarchyTests()
    {
        Db.EnsureFirm();
        _site.RoleSignIn(Db.NewUser(), "pass123");
    }

    /// <summary>A master operation of the test's own, without a hierarchy.</summary>
    private static (string Id, string Name) NewOperation()
    {
        string code = Guid.NewGuid().ToString("N")[..8], name = "Test op " + code;
        // New ids start above 100000: greatest ignores a null max, so an empty table gives 100001,
        // and a max of 140 also gives 100001, keeping test operations clear of lower ids.
        var id = Db.Scalar(
            @"insert into masteroperations (moid, operationcode, operationdescription)
              select greatest(max(moid), 100000) + 1, @c, @n from masteroperations returning moid", ("c", code), ("n", name));
        return (id.ToString(), name);
    }

    /// <summary>
    /// RoleIds is a comma list in level order; LevelIds may be left empty.
    /// </summary>
    private string Save(string moid, string roles, string levels = "") =>
        _site.Json("/Home/SaveApprovalHierarchy", ("MasterIds", moid), ("RoleIds", roles), ("LevelIds", levels)).GetProperty("Status").GetString();

    private string Update(string moid, string roles, string levels = "") =>
        _site.Json("/Home/UpdateApprovalHierarchy", ("MasterID", moid), ("RoleIds", roles), ("LevelIds", levels)).GetProperty("Status").GetString();

    /// <summary>
    /// Joins the role ids in the order returned, for example "104,102".
    /// </summary>
    private string Roles(string moid) => string.Join(",",
        _site.Json("/Home/GetRoleOperationRoles", ("Masterid", moid)).GetProperty("WorlkFlowData").EnumerateArray().Select(r => r.GetProperty("RoleID").GetInt32()));

    private string Waiting(string role, string moid, string level) => string.Join(",",
        _site.Json("/Home/GetVerificationPendingForRole", ("Roleid", role), ("Masterid", moid), ("Levelno", level)).EnumerateArray().Select(p => p.GetProperty("RecordID").GetString()));

    /// <summary>A record of the operation waiting at a level, as Approvals.Start (level 1) and Decide (next levels) leave it.</summary>
    private static void Arrange(string moid, string record, int level) => Db.Execute(
        @"insert into approvals (moid, recordid, workflowlevelid, status) values (@m, @r, @l, '0')
          on conflict (moid, recordid) do update set workflowlevelid = @l, status = '0'", ("m", int.Parse(moid)), ("r", record), ("l", level));

    [Fact]
    public void SavedHierarchyShowsOnTheScreensAndIsTheOneRecordsWaitIn()
    {
        var op = NewOperation();
        Assert.Contains("Add a hierarchy", _site.Page("/Home/BusinessInfoApprovalHierarchy"));
        Assert.Contains(op.Name, _site.Page("/Home/AddNewHierarchy"));

        // Roles 104 then 102 become levels 1 and 2, which the grid shows as SalesManager and
        // ChiefDirector.
        Assert.Equal("Submitted", Save(op.Id, "104,102"));
        Assert.Contains("1: SalesManager, 2: ChiefDirector", _site.Page("/Home/ViewWorkFlowLevelGrid"));
        Assert.Equal("104,102", Roles(op.Id));
        Assert.DoesNotContain(op.Name, _site.Page("/Home/AddNewHierarchy"));
        // count(*) returns a bigint, hence the long in the comparison.
        Assert.Equal(2L, Db.Scalar("select count(*) from workflowlevels where moid = @m", ("m", int.Parse(op.Id))));

        Arrange(op.Id, "R1", 1);
        Assert.Equal("R1", Waiting("104", op.Id, "1"));
        // Only the role at the record's current level sees the record.
        Assert.Equal("", Waiting("102", op.Id, "1"));
        Arrange(op.Id, "R1", 2);
        Assert.Equal("", Waiting("104", op.Id, "1"));
        Assert.Equal("R1", Waiting("102", op.Id, "2"));
        var all = _site.Json("/Home/GetVerificationPendingForMasterid", ("Masterid", op.Id));
        Assert.Equal(2, all.EnumerateArray().Single().GetProperty("WorkFlowLevelID").GetInt32());
    }

    [Fact]
    public void UpdateChangesTheHierarchyInLevelOrder()
    {
        var op = NewOperation();
        Save(op.Id, "104,102");
        Arrange(op.Id, "R1", 1);
        Assert.Contains(op.Name, _site.Page("/Home/UpdateHierarchy?MasterOperationID=" + op.Id + "&MasterOperationDescription=" + Uri.EscapeDataString(op.Name)));
        // Splits after the operation's name and cuts at the end of that row, so the Yes cell is
        // looked for in this operation's row only.
        Assert.Contains("<td>Yes</td>", _site.Page("/Home/ViewWorkFlowLevelGrid").Split(op.Name)[1].Split("</tr>")[0]);

        // Each role pairs with the level at the same position, giving 106 at level 2 and 104 at
        // level 1; the level order then reads 104,106, and R1 at level 1 still waits for 104.
        Assert.Equal("Updated", Update(op.Id, "106,104", "2,1"));
        Assert.Equal("104,106", Roles(op.Id));
        Assert.Equal("R1", Waiting("104", op.Id, "1"));
    }

    [Fact]
    public void MasterOperationStatusSwitchesOffAndOn()
    {
        var op = NewOperation();
        string Status() => (string)Db.Scalar("select status from masteroperations where moid = @m", ("m", int.Parse(op.Id)));
        // The first toggle answers true and turns the new operation Inactive; the second turns it
        // back to Active.
        Assert.True(_site.Json("/Home/UpdateMasterOperaionStatus", ("MasterID", op.Id)).GetProperty("Status").GetBoolean());
        Assert.Equal("Inactive", Status());
        _site.Json("/Home/UpdateMasterOperaionStatus", ("MasterID", op.Id));
        Assert.Equal("Active", Status());
        // An unknown operation id answers false.
        Assert.False(_site.Json("/Home/UpdateMasterOperaionStatus", ("MasterID", "999999")).GetProperty("Status").GetBoolean());
    }

    [Fact]
    public void RolePickersLeaveOutTheRolesAlreadyChosen()
    {
        foreach (string view in new[] { "ShowMultiselectView", "ShowUpdateHierachyDDLView" })
        {
            // iddata lists the roles already chosen; both pickers must leave out 100 and 104 and
            // still offer 102.
            string html = _site.Page("/Home/" + view + "?iddata=100,104");
            Assert.Contains("value=\"102\"", html);
            Assert.DoesNotContain("value=\"104\"", html);
            Assert.DoesNotContain("value=\"100\"", html);
        }
        var roles = _site.Json("/Home/GetAllUserRoles").EnumerateArray().Select(r => r.GetProperty("RoleCode").GetString());
        Assert.Contains("SuperAdmin", roles);
    }
}
