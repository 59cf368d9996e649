/*
 * Runs general and GST taxes and term loan agencies through save, approval and edit on the running
 * site. Each test sets an operation's hierarchy with Levels and saves records as role 100 under
 * unique names. Approvers then decide through Decide or DecideAgency, which find a row by its
 * exact name cell in the approval grid, open its link and post the decision. Grid rows are matched
 * as exact runs of cells to check the stored values and status, and finally clears the hierarchy.
 */
using System.Text.Json;
using System.Text.RegularExpressions;

namespace LanroMex.Tests;

public class TaxTests
{
    /// <summary>
    /// A prefix plus eight hex characters of a new GUID keeps names from repeating across runs.
    /// </summary>
    internal static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    private static int NewDca()
    {
        string code = Unique("D");
        Db.Execute("insert into dcas (dcacode, dcaname) values (@c, 'Tax head ' || @c)", ("c", code));
        // Returns the numeric dcaid of the head just inserted, read back by its code.
        return Convert.ToInt32(Db.Scalar("select dcaid from dcas where dcacode = @c", ("c", code)));
    }

    /// <summary>
    /// Kind picks the endpoint, SaveGeneralTax or SaveGstTax. Only GST posts a real state id, the
    /// other kinds post 0, and the reply's data text is returned.
    /// </summary>
    private static string SaveTax(Site site, string kind, string name, int dcaid) =>
        site.Json("/Accounts/Save" + kind + "Tax", ("DcaId", dcaid.ToString()), ("SubDCA", "S-1"), ("TaxName", name), ("TaxNo", "NO-" + name),
            ("StateId", kind == "Gst" ? State().Id : "0"), ("AppFrom", "2026-04-01"), ("Remarks", "r")).GetProperty("data").GetString();

    /// <summary>
    /// Both queries take the row with the lowest state_id, so the id and name returned belong to
    /// the same state.
    /// </summary>
    private static (string Id, string Name) State() =>
        (Db.Scalar("select min(state_id) from states").ToString(), (string)Db.Scalar("select state_name from states order by state_id limit 1"));

    /// <summary>The approver opens the tax from its grid and decides; returns the decision's result.</summary>
    private static string Decide(Site approver, string kind, string name, string action)
    {
        string grid = approver.Page("/AccountsApproval/VerifyTax" + kind + "Grid");
        // The lazy match runs from the cell holding exactly the name to the first href after it,
        // across line breaks.
        string link = Regex.Match(grid, @"<td>" + name + @"</td>(?:.|\n)*?href=""([^""]*)""").Groups[1].Value;
        Assert.Contains("Decision", approver.Page(link));
        // The id is the text after the first '=', so a link like "...?TaxId=42" yields "42".
        string taxid = link.Split('=')[1];
        var data = approver.Json("/AccountsApproval/ApproveTax" + kind, ("TaxId", taxid), ("Action", action), ("ApprovalNote", "ok")).GetProperty("data");
        // A JSON null in data, as for a second decision on a rejected tax, comes back as null.
        return data.ValueKind == JsonValueKind.Null ? null : data.GetString();
    }

    [Fact]
    public void GeneralTaxWaitsAtEachLevelAndIsActiveWhenApproved()
    {
        var admin = SignedIn(100);
        int dca = NewDca();
        // Operation 118 gets roles 102 then 108. Before approval the grid's status cell reads 0
        // and after it Active, and a general tax never shows in the GST grid.
        Levels(118, 102, 108);
        try
        {
            Assert.Contains("GeneralTax", admin.Page("/Accounts/CreateTaxes"));
            Assert.Contains($"<option value=\"{dca}\">", admin.Page("/Accounts/AddNewGeneralTax"));
            string name = Unique("T");
            Assert.Equal("Submitted", SaveTax(admin, "General", name, dca));
            Assert.Contains(name + "</td><td>NO-" + name + "</td><td></td><td>2026-04-01</td><td>r</td><td>0</td>", admin.Page("/Accounts/ViewGeneralTaxesGrid"));

            var chief = SignedIn(102);
            var hr = SignedIn(108);
            Assert.Contains("General taxes waiting", chief.Page("/AccountsApproval/VerifyTaxGeneral"));
            Assert.DoesNotContain(name, hr.Page("/AccountsApproval/VerifyTaxGeneralGrid"));
            Assert.Equal("Verified", Decide(chief, "General", name, "Verified"));
            Assert.Equal("Approved", Decide(hr, "General", name, "Approved"));
            Assert.Contains(name + "</td><td>NO-" + name + "</td><td></td><td>2026-04-01</td><td>r</td><td>Active</td>", admin.Page("/Accounts/ViewGeneralTaxesGrid"));
            Assert.DoesNotContain(name, admin.Page("/Accounts/ViewGstTaxesGrid"));
        }
        finally
        {
            Levels(118);
        }
    }

    [Fact]
    public void ReturnedGstTaxIsCorrectedRejectedStaysOutWithoutHierarchyActiveAtOnce()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        int dca = NewDca();
        // Operation 120 has only role 102's level, so one approval activates a GST tax.
        Levels(120, 102);
        try
        {
            string state = State().Name;
            Assert.Contains(">" + state + "</option>", admin.Page("/Accounts/AddNewGstTax"));
            string returned = Unique("G"), rejected = Unique("G");
            SaveTax(admin, "Gst", returned, dca);
            SaveTax(admin, "Gst", rejected, dca);
            Assert.Contains("<td>" + state + "</td>", chief.Page("/AccountsApproval/VerifyTaxGSTGrid"));

            // The approval grid and the decision endpoint spell the kind "GST", while the save and
            // edit endpoints use "Gst".
            Assert.Equal("Returned", Decide(chief, "GST", returned, "Returned"));
            string id = Db.Scalar("select taxid from taxes where taxname = @n", ("n", returned)).ToString();
            // Updating a returned tax resubmits it, and the chief's approval then shows it Active
            // with the new number. A later update of the active tax only answers "Updated".
            Assert.Equal("Submitted", admin.Json("/Accounts/UpdateGstTax", ("TaxId", id), ("TaxName", returned), ("TaxNo", "FIXED")).GetProperty("data").GetString());
            Assert.Equal("Approved", Decide(chief, "GST", returned, "Approved"));
            Assert.Contains(returned + "</td><td>FIXED</td><td>" + state + "</td><td>2026-04-01</td><td></td><td>Active</td>", admin.Page("/Accounts/ViewGstTaxesGrid"));
            Assert.Equal("Updated", admin.Json("/Accounts/UpdateGstTax", ("TaxId", id), ("TaxName", returned), ("TaxNo", "AGAIN")).GetProperty("data").GetString());

            string rejectedId = Db.Scalar("select taxid from taxes where taxname = @n", ("n", rejected)).ToString();
            Assert.Equal("Rejected", Decide(chief, "GST", rejected, "Rejected"));
            // A second decision on the rejected tax gets null data.
            Assert.Equal(JsonValueKind.Null, chief.Json("/AccountsApproval/ApproveTaxGST", ("TaxId", rejectedId), ("Action", "Approved")).GetProperty("data").ValueKind);
        }
        finally
        {
            Levels(120);
        }
        // This runs after finally has cleared the hierarchy, so a GST tax saved with no levels is
        // Active at once.
        string direct = Unique("G");
        SaveTax(admin, "Gst", direct, dca);
        Assert.Equal("Active", Db.Scalar("select status from taxes where taxname = @n", ("n", direct)));
    }

    private static string SaveAgency(Site site, string name) =>
        site.Json("/Home/SaveAgency", ("AgencyName", name), ("AgencyAddress", "Main St 1"), ("NatureGroupId", "2"), ("GroupId", ""), ("SubGroupId", ""))
            .GetProperty("Status").GetString();

    private static string DecideAgency(Site approver, string name, string action)
    {
        // Group 1 is the whole link and group 2 its trailing digits, which are the agency id
        // posted as ID.
        var link = Regex.Match(approver.Page("/AccountsApproval/VerifyTermLoanAgencyGrid"), @"<td>" + name + @"</td>(?:.|\n)*?href=""([^""]*/(\d+))""");
        // The view shows the nature name followed by the empty group and subgroup, each separated
        // by " / ".
        Assert.Contains("<td>Liabilities /  / </td>", approver.Page(link.Groups[1].Value));
        var data = approver.Json("/AccountsApproval/ApproveTLAgency", ("ID", link.Groups[2].Value), ("Action", action), ("RemarksNote", "ok")).GetProperty("responsedata");
        return data.ValueKind == JsonValueKind.Null ? null : data.GetString();
    }

    [Fact]
    public void TermLoanAgencyGetsItsCodeWaitsAtEachLevelAndIsActiveWhenApproved()
    {
        var admin = SignedIn(100);
        Levels(236, 102, 108);
        try
        {
            Assert.Contains("Nature of group", admin.Page("/Home/TermLoanAgency"));
            string name = Unique("A");
            Assert.Equal("Submitted", SaveAgency(admin, name));
            // The agency gets a code of "TLA-" and digits and status 0 until approval; the
            // captured code is reused to find the same row afterwards.
            var row = Regex.Match(admin.Page("/Home/ViewTLAgencyGrid"), @"<td>(TLA-\d+)</td><td>" + name + "</td><td>Main St 1</td><td>0</td>");
            Assert.True(row.Success);
            var chief = SignedIn(102);
            var hr = SignedIn(108);
            Assert.Contains("agencies waiting", chief.Page("/AccountsApproval/VerifyTermLoanAgency"));
            Assert.DoesNotContain(name, hr.Page("/AccountsApproval/VerifyTermLoanAgencyGrid"));
            Assert.Equal("Verified", DecideAgency(chief, name, "Verified"));
            Assert.Equal("Approved", DecideAgency(hr, name, "Approved"));
            Assert.Contains(row.Groups[1].Value + "</td><td>" + name + "</td><td>Main St 1</td><td>Active</td>", admin.Page("/Home/ViewTLAgencyGrid"));
        }
        finally
        {
            Levels(236);
        }
    }

    [Fact]
    public void ReturnedAgencyIsEditedAndSubmittedAgainRejectedStaysOut()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        Levels(236, 102);
        try
        {
            string returned = Unique("A"), rejected = Unique("A");
            SaveAgency(admin, returned);
            SaveAgency(admin, rejected);
            Assert.Equal("Returned", DecideAgency(chief, returned, "Returned"));
            // The id comes from the table, because the edit is posted directly with only the name
            // and the address.
            string id = Db.Scalar("select id from termloanagencies where agencyname = @n", ("n", returned)).ToString();
            // Editing a returned agency resubmits it; after approval the row shows the new address
            // and Active. The rejected agency stays listed as Rejected with its old address.
            Assert.Equal("Submitted", admin.Json("/Home/EditTermLoanAgency", ("ID", id), ("AgencyName", returned), ("AgencyAddress", "New St 2")).GetProperty("Status").GetString());
            Assert.Equal("Approved", DecideAgency(chief, returned, "Approved"));
            Assert.Contains(returned + "</td><td>New St 2</td><td>Active</td>", admin.Page("/Home/ViewTLAgencyGrid"));
            Assert.Equal("Rejected", DecideAgency(chief, rejected, "Rejected"));
            Assert.Contains(rejected + "</td><td>Main St 1</td><td>Rejected</td>", admin.Page("/Home/ViewTLAgencyGrid"));
        }
        finally
        {
            Levels(236);
        }
    }
}
