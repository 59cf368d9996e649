/*
 * Drives the ledger masters (groups, sub groups, child groups and ledgers) through their save
 * screens and the AccountsApproval decisions. The hierarchies are set with Levels and reset in
 * finally blocks. A save answers in JsonResResult, and an approver answers with the resulting
 * status in data. Records made under a hierarchy stay out of the lookups until the last level
 * approves, while records made without one are expected to be Active at once. ActiveGroup gives a
 * test a ready group and sub group.
 */
using System.Text.Json;

namespace LanroMex.Tests;

public class LedgerTests
{
    /// <summary>
    /// Prefix plus the first eight hex digits of a new Guid, so every name the tests later look up
    /// by is unique.
    /// </summary>
    internal static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    private static string Result(JsonElement r) => r.GetProperty("JsonResResult").GetString();

    /// <summary>
    /// Gives null when data is JSON null, which is how a decision on an already rejected group
    /// answers.
    /// </summary>
    private static string Decision(JsonElement r) => r.GetProperty("data").ValueKind == JsonValueKind.Null ? null : r.GetProperty("data").GetString();

    private static int Id(string sql, string name) => Convert.ToInt32(Db.Scalar(sql, ("n", name)));

    /// <summary>A new master group of the nature; its id.</summary>
    private static int SaveGroup(Site site, string name, string nature = "1")
    {
        // Even a group that turns Active at once answers Submitted, as the direct save at the end
        // of the second test shows.
        Assert.Equal("Submitted", Result(site.Json("/Ledger/SaveUpdateMasterGroup", ("NatureGroupId", nature), ("GroupName", name),
            ("GroupDesc", "d"), ("GrossProfitCalc", "No"), ("IncomeExpenditureId", "0"))));
        // Group names are unique, so this lookup finds the group just saved.
        return Id("select id from mastergroups where groupname = @n", name);
    }

    /// <summary>An active group with an active sub group (no hierarchies for them); the two ids.</summary>
    internal static (int Group, int SubGroup) ActiveGroup(Site admin)
    {
        // Levels is called with only an operation id to leave 126 and 128 without roles, so the
        // group and sub group below need no decision before a ledger can use them.
        Levels(126);
        Levels(128);
        int group = SaveGroup(admin, Unique("G"));
        string sub = Unique("S");
        Assert.Equal("Submitted", Result(admin.Json("/Ledger/SaveSubGroup", ("GroupId", group.ToString()), ("Name", sub), ("Description", "d"))));
        return (group, Id("select id from subgroups where name = @n", sub));
    }

    [Fact]
    public void GroupWaitsAtEachLevelAndIsActiveWhenApproved()
    {
        var admin = SignedIn(100);
        Assert.Contains("<td>126</td>", admin.Page("/Ledger/GroupAndSubGroup"));
        Assert.Contains("Groups", admin.Page("/Ledger/MasterGroups"));
        Assert.Contains(">Liabilities</option>", admin.Page("/Ledger/AddNewGroup"));
        Assert.Equal(4, admin.Json("/Ledger/GetNatureOfGroups").GetArrayLength());
        Assert.Contains("Direct Income", admin.Json("/Ledger/GetIncomeExpenditureAccountHeads").ToString());
        // Two levels for groups: 102 decides first, then 108. The finally block resets 126 so that
        // later saves go straight to Active.
        Levels(126, 102, 108);
        try
        {
            string name = Unique("G");
            int id = SaveGroup(admin, name, "2");
            // A waiting group shows in the groups grid but stays out of GetGroups until it is
            // approved.
            Assert.Contains("<td>" + name + "</td>", admin.Page("/Ledger/ViewGroupsGrid"));
            Assert.DoesNotContain(name, admin.Json("/Ledger/GetGroups").ToString());

            var chief = SignedIn(102);
            var hr = SignedIn(108);
            // The level-2 role sees nothing while the group waits at level 1.
            Assert.DoesNotContain(name, hr.Page("/AccountsApproval/VerifyMasterGroupsGrid"));
            Assert.Contains("Groups waiting for approval", chief.Page("/AccountsApproval/VerifyMasterGroups"));
            Assert.Contains(name, chief.Page("/AccountsApproval/VerifyMasterGroupsGrid"));
            Assert.Contains("Liabilities", chief.Page("/AccountsApproval/VerifyMasterGroupView?GroupId=" + id));
            // The chief sends the id as Id and the last approver below sends it as GroupId, so
            // both names are expected to be read; Verified moves the group on and out of the
            // chief's grid.
            Assert.Equal("Verified", Decision(chief.Json("/AccountsApproval/ApproveMasterGroup", ("Id", id.ToString()), ("Action", "Verified"), ("ApprovalNote", "ok"))));
            Assert.DoesNotContain(name, chief.Page("/AccountsApproval/VerifyMasterGroupsGrid"));
            Assert.Equal("Approved", Decision(hr.Json("/AccountsApproval/ApproveMasterGroup", ("GroupId", id.ToString()), ("Action", "Approved"))));
            Assert.Contains(name, admin.Json("/Ledger/GetGroups").ToString());
            // Once approved, the group is listed under its own nature 2 and not under nature 1.
            Assert.Contains(name, admin.Json("/Home/GetMasterGroupbsbyNature", ("NatureGroupId", "2")).ToString());
            Assert.DoesNotContain(name, admin.Json("/Home/GetMasterGroupbsbyNature", ("NatureGroupId", "1")).ToString());
        }
        finally
        {
            Levels(126);
        }
    }

    [Fact]
    public void ReturnedGroupIsCorrectedAndWaitsAgainRejectedStaysOutWithoutHierarchyActiveAtOnce()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        // A single level with role 102, used for both groups in this test.
        Levels(126, 102);
        try
        {
            int returned = SaveGroup(admin, Unique("G")), rejected = SaveGroup(admin, Unique("G"));
            Assert.Equal("Returned", Decision(chief.Json("/AccountsApproval/ApproveMasterGroup", ("Id", returned.ToString()), ("Action", "Returned"))));
            string fixedName = Unique("F");
            // A returned group edited by its owner answers Submitted and waits for the chief again
            // under its new name.
            Assert.Equal("Submitted", Result(admin.Json("/Ledger/UpdateMasterGroup", ("Id", returned.ToString()), ("GroupName", fixedName))));
            Assert.Contains(fixedName, chief.Page("/AccountsApproval/VerifyMasterGroupsGrid"));
            Assert.Equal("Approved", Decision(chief.Json("/AccountsApproval/ApproveMasterGroup", ("Id", returned.ToString()), ("Action", "Approved"))));
            // After approval an edit answers Updated instead of Submitted, so it does not go back
            // for approval.
            Assert.Equal("Updated", Result(admin.Json("/Ledger/UpdateMasterGroup", ("Id", returned.ToString()), ("GroupName", fixedName + "x"))));

            Assert.Equal("Rejected", Decision(chief.Json("/AccountsApproval/ApproveMasterGroup", ("Id", rejected.ToString()), ("Action", "Rejected"))));
            // A decision on a rejected group gives null data and leaves its status as Rejected.
            Assert.Null(Decision(chief.Json("/AccountsApproval/ApproveMasterGroup", ("Id", rejected.ToString()), ("Action", "Approved"))));
            Assert.Equal("Rejected", Db.Scalar("select status from mastergroups where id = @i", ("i", rejected)));
        }
        finally
        {
            Levels(126);
        }
        // With 126 reset in finally, a group saves straight to Active.
        int direct = SaveGroup(admin, Unique("G"));
        Assert.Equal("Active", Db.Scalar("select status from mastergroups where id = @i", ("i", direct)));
    }

    [Fact]
    public void SubGroupAndChildGroupWaitForApprovalAndShowInTheLookupsAndTree()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        // Groups need no approval here; only sub groups (128) and child groups (130) go to role
        // 102.
        Levels(126);
        int group = SaveGroup(admin, Unique("G"));
        Levels(128, 102);
        Levels(130, 102);
        try
        {
            string sub = Unique("S"), child = Unique("C");
            Assert.Contains("Sub groups", admin.Page("/Ledger/SubGroups"));
            Assert.Equal("Submitted", Result(admin.Json("/Ledger/SaveSubGroup", ("GroupId", group.ToString()), ("Name", sub), ("Description", "d"))));
            int subId = Id("select id from subgroups where name = @n", sub);
            Assert.Contains(sub, admin.Page("/Ledger/ViewSubGroupsGrid"));
            // A waiting sub group is not yet offered as a parent for child groups.
            Assert.DoesNotContain(sub, admin.Json("/Ledger/GetSubGroupsForChildGroup").ToString());
            Assert.Contains(sub, chief.Page("/AccountsApproval/VerifySubGroupsGrid"));
            Assert.Contains("Decision", chief.Page("/AccountsApproval/VerifySubGroupsView?Id=" + subId));
            // MOID tells the shared approve endpoint whether a sub group (128) or a child group
            // (130) is being decided.
            Assert.Equal("Approved", Decision(chief.Json("/AccountsApproval/ApproveSubGroup", ("Id", subId.ToString()), ("MOID", "128"),
                ("RoleId", "102"), ("Action", "Approved"))));
            Assert.Contains(sub, admin.Json("/Home/GetAllSubGroupsbyGroupid", ("GropupId", group.ToString())).ToString());
            Assert.Contains(sub, admin.Json("/Ledger/GetSubGroup", ("GropupId", group.ToString())).ToString());

            Assert.Contains("Child groups", admin.Page("/Ledger/ChildGroups"));
            Assert.Contains(sub, admin.Json("/Ledger/BindSubGroupsForChildGroup").ToString());
            Assert.Equal("Submitted", Result(admin.Json("/Ledger/SaveChildGroup", ("ParentId", subId.ToString()), ("Name", child))));
            // Child groups are stored in the subgroups table as well, so their id is read from
            // there.
            int childId = Id("select id from subgroups where name = @n", child);
            Assert.Contains("<td>" + sub + "</td><td>" + child + "</td>", admin.Page("/Ledger/ViewChildGroupsGrid"));
            Assert.DoesNotContain(child, chief.Page("/AccountsApproval/VerifySubGroupsGrid"));
            // The two pages are joined, so the child's name may appear on either one.
            Assert.Contains(child, chief.Page("/AccountsApproval/VerifyChildGroups") + chief.Page("/AccountsApproval/VerifyChildGroupsGrid"));
            Assert.Contains(sub, chief.Page("/AccountsApproval/VerifyChildGroupView?Id=" + childId));
            Assert.Equal("Approved", Decision(chief.Json("/AccountsApproval/ApproveSubGroup", ("Id", childId.ToString()), ("MOID", "130"),
                ("RoleId", "102"), ("Action", "Approved"))));
            // Both edits after approval answer Updated, and the child's new name then shows under
            // its group.
            Assert.Equal("Updated", Result(admin.Json("/Ledger/UpdateChildGroup", ("Id", childId.ToString()), ("Name", child + "x"))));
            Assert.Equal("Updated", Result(admin.Json("/Ledger/UpdateSubGroup", ("Id", subId.ToString()), ("Name", sub + "x"))));
            Assert.Contains(child + "x", admin.Json("/Home/GetAllSubGroupsbyGroupid", ("GropupId", group.ToString())).ToString());
            Assert.Contains("Groups tree", admin.Page("/Ledger/GroupsTreeView"));
            Assert.Equal(4, admin.Json("/Home/GetNatureofGroups").GetArrayLength());
        }
        finally
        {
            Levels(128);
            Levels(130);
        }
    }

    [Fact]
    public void LedgerForAnAccountHeadWaitsForApprovalAndIsEdited()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        var (group, subGroup) = ActiveGroup(admin);
        string dca = Unique("D");
        Db.Execute("insert into dcas (dcacode, dcaname) values (@c, 'Ledger head')", ("c", dca));
        // Ledgers go to role 102 at a single level.
        Levels(132, 102);
        try
        {
            Assert.Contains("Ledger creation", admin.Page("/Ledger/Index"));
            Assert.Contains("Ledger creation", admin.Page("/Ledger/LedgerCreation"));
            Assert.Contains(">Sub DCA</option>", admin.Page("/Ledger/AddnewLedger"));
            // Ledger type 1 lists the new account head among its heads.
            Assert.Contains(dca, admin.Json("/Ledger/GetLedgerAccHeadsbyType", ("Ledgertype", "1")).ToString());
            Assert.Contains("\"GroupId\":\"" + group + "\"", admin.Json("/Ledger/GetGroupsForLedger", ("Ledgertype", "1"), ("AccHead", dca), ("AccHeadRef", dca)).ToString());
            Assert.Contains("\"Id\":" + subGroup, admin.Json("/Ledger/GetSubGroupsForLedger", ("Ledgertype", "1"), ("AccHead", dca), ("Groupid", group.ToString())).ToString());
            (string, string)[] heads = { ("Groupid", group.ToString()), ("Subgroupid", subGroup.ToString()), ("Ledgertype", "1") };
            Assert.Contains(dca, admin.Json("/Ledger/GetLedgerAccHeads", heads).ToString());

            string name = Unique("L");
            // The same save sent as a GET is expected to fail with a non-success status; only the
            // form post below saves.
            Assert.False(admin.Get("/Ledger/SaveLedger?LedgerTypeId=1&AccountHead=" + dca + "&GroupId=" + group + "&SubGroupId=" + subGroup + "&LedgerName=" + name
                + "&LedgerValueType=Debit&OpeningBalance=1&BalanceAsOnDate=2026-04-01").IsSuccessStatusCode);
            Assert.Equal("Submitted", Result(admin.Json("/Ledger/SaveLedger", ("LedgerTypeId", "1"), ("AccountHead", dca), ("AccountHeadRef", dca + " Ledger head"),
                ("GroupId", group.ToString()), ("SubGroupId", subGroup.ToString()), ("LedgerName", name), ("LedgerValueType", "Debit"),
                ("OpeningBalance", "1500.50"), ("BalanceAsOnDate", "2026-04-01"))));
            Assert.Contains("<td>" + name + "</td>", admin.Page("/Ledger/ViewLedgerDetailsGrid"));
            // Once a ledger holds the head, it is no longer offered for another ledger of this
            // group and sub group.
            Assert.DoesNotContain(dca, admin.Json("/Ledger/GetLedgerAccHeads", heads).ToString());
            int id = Id("select ledgerid from ledgers where ledgername = @n", name);

            Assert.Contains("Ledgers waiting for approval", chief.Page("/AccountsApproval/VerifyLedger"));
            Assert.Contains(name, chief.Page("/AccountsApproval/VerifyLedgerGrid"));
            // The view prints the opening balance with two decimals, followed by its as-on date.
            Assert.Contains("1500.50 as on 2026-04-01", chief.Page("/AccountsApproval/VerifyLedgerView?Id=" + id));
            Assert.Equal("Approved", Decision(chief.Json("/AccountsApproval/ApproveLedger", ("LedgerId", id.ToString()), ("Action", "Approved"), ("ApprovalNote", "ok"))));
            // After approval the edit answers Updated, and the grid then shows the renamed ledger
            // as Active.
            Assert.Equal("Updated", Result(admin.Json("/Ledger/EditLedger", ("LedgerId", id.ToString()), ("LedgerName", name + "x"), ("OpeningBalance", "10"))));
            Assert.Contains("<td>" + name + "x</td>", admin.Page("/Ledger/ViewLedgerDetailsGrid"));
            Assert.Contains("<td>Active</td>", admin.Page("/Ledger/ViewLedgerDetailsGrid"));
        }
        finally
        {
            Levels(132);
        }
    }
}
