/*
 * Exercises cost-centre and IT-code master records through the site's HTTP endpoints and checks
 * their stored state directly in the database. Each class has a save helper and a Decide helper.
 * The save helper checks that the code is free, posts the create form and expects "Submitted".
 * Decide confirms the record is listed on the approver's grid and view page, then posts the
 * decision and returns the status word the endpoint reports. Tests set an approval hierarchy with
 * Levels before saving and call Levels again with only the operation id in a finally block,
 * whatever the outcome.
 */
using static LanroMex.Tests.CostCenterTests;
using System.Text.RegularExpressions;

namespace LanroMex.Tests;

/// <summary>Cost centres (Home) and their approval (AccountsApproval, master operation 106).</summary>
public class CostCenterTests
{
    /// <summary>
    /// Reads the raw status column, so tests see what approval actually stored: "0" while waiting,
    /// then words such as "Active", "Rejected" or "Closed".
    /// </summary>
    private static string Status(string code) => (string)Db.Scalar("select status from costcenters where cc_code = @c", ("c", code));

    /// <summary>Saves a new cost centre as its form does; returns its code.</summary>
    private static string SaveCC(Site site, string number = null)
    {
        // A random 8-hex-character number keeps runs from colliding; the stored code is "CC-" plus
        // it, e.g. "1a2b3c4d" becomes "CC-1a2b3c4d".
        number ??= Guid.NewGuid().ToString("N")[..8];
        // The existence check takes the bare number without the "CC-" prefix and must find nothing
        // before saving; the first test later shows the same lookup finds the saved centre.
        Assert.Empty(site.Json("/Home/CheckCCCodeExist", ("CCCode", number)).EnumerateArray());
        var saved = site.Json("/Home/SaveNewCostCenter", ("CCCode", "CC-" + number), ("CCName", "Site " + number), ("CCType", "Performing"),
            ("SubType", "Plant"), ("StateID", "3"), ("VoucherLimit", "5000"), ("DayLimit", "20000"), ("StoreType", "SiteStore"), ("FinalOfferDate", "2026-03-01"));
        Assert.Equal("Submitted", saved.GetProperty("Status").GetString());
        return "CC-" + number;
    }

    /// <summary>
    /// The approver must see the code in the pending grid and get a view page offering a Decision
    /// before posting. The returned status is "Verified" at a middle level and "Approved" at the
    /// last.
    /// </summary>
    private static string Decide(Site approver, string code, string action)
    {
        Assert.Contains("<td>" + code + "</td>", approver.Page("/AccountsApproval/ViewApproveCostCenterGrid"));
        Assert.Contains("Decision", approver.Page("/AccountsApproval/ViewApproveCostCenter?CCCode=" + code));
        return approver.Json("/AccountsApproval/SaveApproveCostCenter", ("CCCode", code), ("Action", action), ("RemarksNote", "ok")).GetProperty("status").GetString();
    }

    [Fact]
    public void NewCostCentreWaitsAtEachLevelAndIsActiveWhenApproved()
    {
        var admin = SignedIn(100);
        Assert.Contains(admin.Json("/Home/GetMenuItems").EnumerateArray(), m => m.GetProperty("Path").GetString() == "Home/CostCenter");
        Assert.Contains("New cost centre", admin.Page("/Home/CostCenter"));
        string form = admin.Page("/Home/AddCostCenter");
        // The form must offer types, subtypes and states but not the CentralStore store type.
        Assert.Contains(">Non Performing</option>", form);
        Assert.Contains(">Plant</option>", form);
        Assert.Contains(">Karnataka</option>", form);
        Assert.DoesNotContain("CentralStore", form);
        // Operation 106 is given levels for roles 102 then 108, so the new centre needs a
        // verification by 102 and an approval by 108.
        Levels(106, 102, 108);
        try
        {
            string code = SaveCC(admin);
            // The save response says "Submitted", but the stored status of a waiting centre is
            // "0".
            Assert.Equal("0", Status(code));
            Assert.Contains("<td>" + code + "</td>", admin.Page("/Home/ViewCostCentersGrid"));
            // code[3..] strips "CC-", matching the bare-number form the check endpoint takes.
            Assert.NotEmpty(admin.Json("/Home/CheckCCCodeExist", ("CCCode", code[3..])).EnumerateArray());

            var chief = SignedIn(102);
            var hr = SignedIn(108);
            // Role 108 is the second level, so the centre must not reach its grid until 102 has
            // verified it.
            Assert.DoesNotContain(code, hr.Page("/AccountsApproval/ViewApproveCostCenterGrid"));
            Assert.Contains("Cost centres waiting for approval", chief.Page("/AccountsApproval/ApproveCostCenter"));
            Assert.Equal("Verified", Decide(chief, code, "Verified"));
            // Once verified, the centre leaves the chief's grid and moves to the next level.
            Assert.DoesNotContain(code, chief.Page("/AccountsApproval/ViewApproveCostCenterGrid"));
            Assert.Equal("Approved", Decide(hr, code, "Approved"));
            Assert.Equal("Active", Status(code));
            // Only an approved, active centre appears among the centres returned for role 106.
            Assert.Contains(admin.Json("/Home/GetUserCC", ("Roleid", "106")).EnumerateArray(), c => c.GetProperty("CC_Code").GetString() == code);
        }
        finally
        {
            Levels(106);
        }
    }

    [Fact]
    public void ReturnedCostCentreIsCorrectedAndWaitsAgainRejectedStaysOutDuplicateRefused()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        // With one level, the chief's decision is final: "Approved" makes the centre Active and
        // "Rejected" ends it.
        Levels(106, 102);
        try
        {
            string returned = SaveCC(admin), rejected = SaveCC(admin);
            // Saving an existing code is refused with "Exist". Here the full "CC-" code is sent,
            // unlike the check endpoint.
            Assert.Equal("Exist", admin.Json("/Home/SaveNewCostCenter", ("CCCode", rejected), ("CCName", "Again"), ("CCType", "Capital")).GetProperty("Status").GetString());

            Assert.Equal("Returned", Decide(chief, returned, "Returned"));
            // A returned centre gets a link to its correction form on the creator's grid.
            Assert.Contains("UpdateApprovalCostCenter?CCCode=" + returned, admin.Page("/Home/ViewCostCentersGrid"));
            string correct = admin.Page("/Home/UpdateApprovalCostCenter?CCCode=" + returned);
            Assert.Contains("value=\"000\"", correct);
            // The correction form carries status "000" and the centre's numeric id in a hidden
            // CC_Id field; the regex pulls out that id so the update can post it back.
            string id = Regex.Match(correct, @"name=""CC_Id"" type=""hidden"" value=""(\d+)""").Groups[1].Value;
            // Posting status "000" resubmits the correction into approval ("Submitted"), whereas
            // an edit of an active centre answers "Updated".
            Assert.Equal("Submitted", admin.Json("/Home/UpdateCostCenter", ("CC_Id", id), ("CCName", "Fixed"), ("CCType", "Performing"), ("status", "000"),
                ("UpFinalOfferDate", "2026-04-02")).GetProperty("Status").GetString());
            Assert.Equal("Approved", Decide(chief, returned, "Approved"));
            Assert.Equal("Active", Status(returned));

            Assert.Equal("Rejected", Decide(chief, rejected, "Rejected"));
            Assert.Equal("Rejected", Status(rejected));
            // A second decision on a rejected centre yields a JSON null status instead of a status
            // word.
            Assert.Equal(System.Text.Json.JsonValueKind.Null, chief.Json("/AccountsApproval/SaveApproveCostCenter", ("CCCode", rejected), ("Action", "Approved"))
                .GetProperty("status").ValueKind);
        }
        finally
        {
            Levels(106);
        }
    }

    [Fact]
    public void CostCentreIsEditedItsStateChangedAndClosed()
    {
        var admin = SignedIn(100);
        // With no roles given for operation 106, a newly saved centre is expected to be Active at
        // once. This test has no finally block.
        Levels(106);
        string code = SaveCC(admin);
        Assert.Equal("Active", Status(code));
        // The edit and status endpoints take the numeric cc_id, so it is read from the database.
        int id = (int)Db.Scalar("select cc_id from costcenters where cc_code = @c", ("c", code));

        // Editing an already active centre answers "Updated", not "Submitted".
        Assert.Equal("Updated", admin.Json("/Home/UpdateCostCenter", ("CC_Id", id.ToString()), ("CCName", "Renamed"), ("CCType", "Capital"), ("StateID", "5"),
            ("UpFinalOfferDate", "2026-05-06"), ("VoucherLimit", "100")).GetProperty("Status").GetString());
        string edit = admin.Page("/Home/EditCostCenter?CCid=" + id);
        Assert.Contains("value=\"Renamed\"", edit);
        Assert.Contains("value=\"2026-05-06\"", edit);
        var details = admin.Json("/Home/GetCCDetailsForGridbyId", ("CCid", id.ToString()));
        Assert.Equal("Capital", details.GetProperty("CCType").GetString());
        // Asking for extra details under the new "Capital" type returns exactly one row, so the
        // type change was stored.
        Assert.Single(admin.Json("/Home/GetCCExtraDetailsbyId", ("CCid", id.ToString()), ("cctype", "Capital")).EnumerateArray());

        // Hold is a status set directly on the centre and shown on the grid; closing afterwards
        // sets the stored status to "Closed".
        Assert.Equal("Updated", admin.Json("/Home/UpdateCCStatus", ("CC_Id", id.ToString()), ("CC_Status", "Hold")).GetProperty("Status").GetString());
        Assert.Contains("<td>Hold</td>", admin.Page("/Home/ViewCostCentersGrid"));
        Assert.Equal("Closed", admin.Json("/Home/CloseStatusForCostCenter", ("CC_Id", id.ToString()), ("CloseRemarks", "done")).GetProperty("Status").GetString());
        Assert.Equal("Closed", Status(code));
        // A closed centre is no longer offered among role 106's centres.
        Assert.DoesNotContain(admin.Json("/Home/GetUserCC", ("Roleid", "106")).EnumerateArray(), c => c.GetProperty("CC_Code").GetString() == code);
    }
}

/// <summary>IT codes (Home) and their approval (AccountsApproval, master operation 114).</summary>
public class ITCodeTests
{
    private static string Status(string code) => (string)Db.Scalar("select status from itcodes where itcode = @c", ("c", code));

    /// <summary>
    /// The id is looked up on each call and turned into a string, because every form field is
    /// posted as text.
    /// </summary>
    private static string Id(string code) => Db.Scalar("select itid from itcodes where itcode = @c", ("c", code)).ToString();

    private static string SaveIT(Site site)
    {
        // "IT" plus 8 random hex characters; the fields use the "itcode." prefix the form posts.
        string code = "IT" + Guid.NewGuid().ToString("N")[..8];
        Assert.Empty(site.Json("/Home/CheckITCodeExist", ("Itcode", code)).EnumerateArray());
        Assert.Equal("Submitted", site.Json("/Home/SaveITCode", ("itcode.ItCode", code), ("itcode.ItName", "Name " + code)).GetProperty("Status").GetString());
        return code;
    }

    /// <summary>
    /// Unlike cost centres, the view page is addressed by numeric id, and the decision must post
    /// back the RoleId that the view embeds in a hidden input, which the regex extracts.
    /// </summary>
    private static string Decide(Site approver, string code, string action)
    {
        Assert.Contains("<td>" + code + "</td>", approver.Page("/AccountsApproval/ViewApproveITCodeGrid"));
        string view = approver.Page("/AccountsApproval/ViewApproveITCodebyid?id=" + Id(code));
        Assert.Contains("Decision", view);
        string role = Regex.Match(view, @"name=""RoleId"" value=""(\d+)""").Groups[1].Value;
        return approver.Json("/AccountsApproval/ApproveITCode", ("Itid", Id(code)), ("RoleId", role), ("Action", action), ("RemarksNote", "ok"))
            .GetProperty("status").GetString();
    }

    [Fact]
    public void NewITCodeWaitsAtEachLevelAndIsActiveWhenApprovedDuplicateRefused()
    {
        var admin = SignedIn(100);
        Assert.Contains("IT codes", admin.Page("/Home/AddNewITCode"));
        Levels(114, 102, 108);
        try
        {
            string code = SaveIT(admin);
            Assert.Equal("0", Status(code));
            Assert.Contains("<td>" + code + "</td>", admin.Page("/Home/ViewITCodesGrid"));
            // The lookup with a lower-cased code still finds exactly one row, so the existence
            // check ignores case.
            Assert.Single(admin.Json("/Home/CheckITCodeExist", ("Itcode", code.ToLower())).EnumerateArray());
            Assert.Equal("Exist", admin.Json("/Home/SaveITCode", ("itcode.ItCode", code), ("itcode.ItName", "Again")).GetProperty("Status").GetString());

            var chief = SignedIn(102);
            var hr = SignedIn(108);
            // HR is the second level and must not see the code before the chief verifies it.
            Assert.DoesNotContain(code, hr.Page("/AccountsApproval/ViewApproveITCodeGrid"));
            Assert.Contains("IT codes waiting for approval", chief.Page("/AccountsApproval/ApproveIT"));
            Assert.Equal("Verified", Decide(chief, code, "Verified"));
            Assert.Equal("Approved", Decide(hr, code, "Approved"));
            Assert.Equal("Active", Status(code));
        }
        finally
        {
            Levels(114);
        }
    }

    [Fact]
    public void ReturnedITCodeIsEditedAndWaitsAgainRejectedStaysOut()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        Levels(114, 102);
        try
        {
            string returned = SaveIT(admin), rejected = SaveIT(admin);
            Assert.Equal("Returned", Decide(chief, returned, "Returned"));
            // Editing a returned code answers "Submitted", putting it back into the queue.
            Assert.Equal("Submitted", admin.Json("/Home/EditITCode", ("itcode.Itid", Id(returned)), ("itcode.ItName", "Fixed")).GetProperty("Status").GetString());
            Assert.Equal("Approved", Decide(chief, returned, "Approved"));
            // The same edit endpoint on an approved code answers "Updated".
            Assert.Equal("Updated", admin.Json("/Home/EditITCode", ("itcode.Itid", Id(returned)), ("itcode.ItName", "D'Souza's")).GetProperty("Status").GetString());
            Assert.Contains("'D\\u0027Souza\\u0027s')\">Edit", admin.Page("/Home/ViewITCodesGrid"));

            Assert.Equal("Rejected", Decide(chief, rejected, "Rejected"));
            Assert.Equal("Rejected", Status(rejected));
        }
        finally
        {
            Levels(114);
        }
    }
}
