/*
 * Drives the web app over HTTP as signed-in roles and checks the account-head (DCA) flows end to
 * end: a general DCA passing several approval levels, a tax DCA that is corrected, returned,
 * resubmitted and approved beside one that is rejected, and a sub-DCA of an active DCA corrected
 * by its approver. Each test sets its level chain with Levels, and two restore Levels(108) in
 * finally so a failing assertion does not leave another chain behind. Replies are read through
 * Status for save handlers and Decision for approval handlers, and records are found by their
 * unique codes.
 */
using System.Text.Json;
using static LanroMex.Tests.LedgerTests;

namespace LanroMex.Tests;

public class DcaTests
{
    /// <summary>
    /// Save handlers answer with a Status string; GetProperty throws if the reply lacks it, which
    /// fails the test.
    /// </summary>
    private static string Status(JsonElement r) => r.GetProperty("Status").GetString();

    /// <summary>
    /// A refused decision comes back with Data null, so this returns null for Assert.Null (as for
    /// the rejected record) instead of throwing; any other Data must be a string.
    /// </summary>
    private static string Decision(JsonElement r) => r.GetProperty("Data").ValueKind == JsonValueKind.Null ? null : r.GetProperty("Data").GetString();

    /// <summary>
    /// Codes come from Unique, so the lookup by code finds just the record the test created.
    /// </summary>
    private static int DcaId(string code) => Convert.ToInt32(Db.Scalar("select dcaid from dcas where dcacode = @c", ("c", code)));

    /// <summary>
    /// CCTypeIDs is posted twice so both values bind as one list; with 1 and 2 the grid later shows
    /// "Performing, Non Performing". Extra fields are appended, so passing DCACodeID turns the save
    /// into an edit of that record.
    /// </summary>
    private static string SaveDca(Site site, string code, params (string, string)[] more) =>
        Status(site.Json("/Home/SaveDCA", new[] { ("DCACode", code), ("DCAName", "Name " + code), ("CCTypeIDs", "1"), ("CCTypeIDs", "2") }.Concat(more).ToArray()));

    [Fact]
    public void GeneralDcaWaitsAtEachLevelAndIsActiveWhenApproved()
    {
        var admin = SignedIn(100);
        string it = Unique("I");
        Db.Execute("insert into itcodes (itcode, itname) values (@c, 'IT ' || @c)", ("c", it));
        Assert.Contains("New general DCA", admin.Page("/Home/DCA"));
        Assert.Contains("Sub DCA", admin.Page("/Home/AddEditDCAView"));
        // typeOfDCA=4 is not a form of its own; the handler redirects back to the chooser page.
        Assert.EndsWith("/Home/AddEditDCAView", admin.Get("/Home/AddDCAView?typeOfDCA=4").Headers.Location.ToString());
        string form = admin.Page("/Home/AddDCAView?typeOfDCA=1");
        Assert.Contains(">Non Performing</option>", form);
        Assert.Contains(">IT " + it + "</option>", form);
        Assert.Contains("name=\"ITCheck\"", form);
        // Under this chain the test expects the chief (102) to verify first and HR (108) to give
        // the final approval.
        Levels(108, 102, 108);
        try
        {
            string code = Unique("D");
            string itId = Db.Scalar("select itid from itcodes where itcode = @c", ("c", it)).ToString();
            Assert.Equal("Submitted", SaveDca(admin, code, ("DCATypeID", "1"), ("ITCodeID", itId)));
            Assert.Contains("<td>Performing, Non Performing</td>", admin.Page("/Home/ViewDCAGrid"));
            Assert.Contains("<td>IT " + it + "</td>", admin.Page("/Home/ViewDCAGrid"));
            int id = DcaId(code);

            var chief = SignedIn(102);
            var hr = SignedIn(108);
            // While the DCA waits for the chief's verification, HR's grid must not list it.
            Assert.DoesNotContain(code, hr.Page("/AccountsApproval/VerifyDcaGrid"));
            Assert.Contains("Account heads waiting for approval", chief.Page("/AccountsApproval/VerifyDCA"));
            Assert.Contains(code, chief.Page("/AccountsApproval/VerifyDcaGrid"));
            Assert.Contains("Name " + code, chief.Page($"/AccountsApproval/VerifyDcaView?DcaId={id}&Dcatypeid=1"));
            Assert.Equal("Verified", Decision(chief.Json("/AccountsApproval/ApproveDCA", ("DCACodeID", id.ToString()), ("Action", "Verified"), ("RemarksNote", "ok"))));
            // A verified but not yet approved DCA is not offered as a parent in the sub-DCA form;
            // it appears there only after the final approval.
            Assert.DoesNotContain(">" + code + "</option>", admin.Page("/Home/AddDCAView?typeOfDCA=3"));
            Assert.Equal("Approved", Decision(hr.Json("/AccountsApproval/ApproveDCA", ("DCACodeID", id.ToString()), ("Action", "Approved"))));
            Assert.Contains("Name " + code, admin.Page($"/Home/GetEditGeneralDCA?DcaId={id}&Dcatypeid=1"));
            Assert.Contains(">" + code + "</option>", admin.Page("/Home/AddDCAView?typeOfDCA=3"));
        }
        finally
        {
            // Restores the single-level chain, under which a new DCA is Active at once, as the
            // third test relies on.
            Levels(108);
        }
    }

    [Fact]
    public void TaxDcaCorrectedByTheApproverReturnedResubmittedRejectedStaysOut()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        string form = admin.Page("/Home/AddDCAView?typeOfDCA=2");
        Assert.Contains(">Receivable</option>", form);
        Assert.Contains("name=\"ITCheck\"", form);
        // The chief is the last level here, so the chief's Approved is final.
        Levels(108, 102);
        try
        {
            // Two codes: one goes through the return cycle, the other is rejected.
            string code = Unique("T"), rejected = Unique("T");
            Assert.Equal("Submitted", SaveDca(admin, code, ("DCATypeID", "2"), ("TypeOfTax", "1"), ("NatureOfTax", "2")));
            Assert.Equal("Submitted", SaveDca(admin, rejected, ("DCATypeID", "2"), ("TypeOfTax", "2"), ("NatureOfTax", "1")));
            int id = DcaId(code);
            Assert.Contains(">GST</option>", chief.Page($"/AccountsApproval/EditTaxDCA?DcaId={id}&Dcatypeid=2"));
            Assert.Contains("Correct general DCA", chief.Page($"/AccountsApproval/EditGeneralDCA?DcaId={id}&Dcatypeid=2"));
            // The approver's corrected fields are posted with the Returned action and replace the
            // submitted values, as the grid row on the next line shows.
            Assert.Equal("Returned", Decision(chief.Json("/AccountsApproval/ApproveDCA", ("DCACodeID", id.ToString()), ("DCAName", "Corrected"),
                ("CCTypeIDs", "3"), ("TypeOfTax", "1"), ("NatureOfTax", "2"), ("Action", "Returned"))));
            Assert.Contains("<td>Corrected</td><td>Tax</td><td>Capital</td><td>GST</td>", admin.Page("/Home/ViewDCAGrid"));
            Assert.Contains("Returned", admin.Page($"/Home/GetEditTaxDCA?DcaId={id}&Dcatypeid=2"));
            // Saving a returned record again answers Submitted; the same save after approval
            // answers Updated.
            Assert.Equal("Submitted", SaveDca(admin, code, ("DCACodeID", id.ToString()), ("DCATypeID", "2"), ("TypeOfTax", "1"), ("NatureOfTax", "2")));
            Assert.Equal("Approved", Decision(chief.Json("/AccountsApproval/ApproveDCA", ("DCACodeID", id.ToString()), ("Action", "Approved"))));
            Assert.Equal("Updated", SaveDca(admin, code, ("DCACodeID", id.ToString()), ("DCATypeID", "2"), ("TypeOfTax", "1"), ("NatureOfTax", "2")));

            Assert.Equal("Rejected", Decision(chief.Json("/AccountsApproval/ApproveDCA", ("DCACodeID", DcaId(rejected).ToString()), ("Action", "Rejected"))));
            // After Rejected, a further Approved on the same record yields no decision, and the
            // record never becomes a parent option.
            Assert.Null(Decision(chief.Json("/AccountsApproval/ApproveDCA", ("DCACodeID", DcaId(rejected).ToString()), ("Action", "Approved"))));
            Assert.DoesNotContain(">" + rejected + "</option>", admin.Page("/Home/AddDCAView?typeOfDCA=3"));
        }
        finally
        {
            Levels(108);
        }
    }

    [Fact]
    public void SubDcaOfAnActiveDcaWaitsForApprovalAndIsCorrectedByTheApprover()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        string it = Unique("I");
        Db.Execute("insert into itcodes (itcode, itname) values (@c, 'IT ' || @c)", ("c", it));
        // With only level 108 the parent DCA is Active right after saving, so it can take a
        // sub-DCA at once.
        Levels(108);
        string dca = Unique("D");
        Assert.Equal("Submitted", SaveDca(admin, dca, ("DCATypeID", "1")));
        Assert.Equal("Active", Db.Scalar("select status from dcas where dcacode = @c", ("c", dca)));
        Levels(110, 102);
        try
        {
            Assert.Contains("New sub-DCA", admin.Page("/Home/SubDCA"));
            string form = admin.Page("/Home/AddDCAView?typeOfDCA=3");
            Assert.Contains(">" + dca + "</option>", form);
            Assert.Contains(">IT " + it + "</option>", form);
            string code = Unique("S");
            string itId = Db.Scalar("select itid from itcodes where itcode = @c", ("c", it)).ToString();
            Assert.Equal("Submitted", Status(admin.Json("/Home/SaveSubDCA", ("DCACodeID", DcaId(dca).ToString()), ("SubDCACode", code), ("SubDCAName", "Sub " + code),
                ("ITCodeID", itId))));
            Assert.Contains("<td>IT " + it + "</td>", admin.Page("/Home/ViewSubDCAGrid"));
            int id = Convert.ToInt32(Db.Scalar("select subdcaid from subdcas where subdcacode = @c", ("c", code)));

            // The review link is taken from the chief's grid; its href is HTML-encoded, so &amp;
            // is turned back into & before requesting it.
            var link = System.Text.RegularExpressions.Regex.Match(chief.Page("/AccountsApproval/VerifySubDcaGrid"), @"href=""([^""]*SubDCACode=" + code + @"[^""]*)""");
            Assert.Contains(">IT " + it + "</option>", chief.Page(link.Groups[1].Value.Replace("&amp;", "&")));
            // The name sent with the approval replaces the submitted one, so the grid then shows
            // "Fixed" plus the code.
            Assert.Equal("Approved", Decision(chief.Json("/AccountsApproval/ApproveSubDCA", ("SubDCACodeID", id.ToString()), ("SubDCAName", "Fixed " + code),
                ("ITCodeID", itId), ("Action", "Approved"))));
            Assert.Contains("<td>Fixed " + code + "</td>", admin.Page("/Home/ViewSubDCAGrid"));
            // Once approved, the sub-DCA is offered among the ledger account heads for Ledgertype
            // 2.
            Assert.Contains(code, admin.Json("/Ledger/GetLedgerAccHeadsbyType", ("Ledgertype", "2")).ToString());
            Assert.Contains("Fixed " + code, admin.Page($"/Home/GetEditSubDCA?SubDCACodeID={id}&SubDCACode={code}&SubDCAName=Fixed%20{code}&Status=Active"));
            Assert.Equal("Updated", Status(admin.Json("/Home/SaveSubDCA", ("SubDCACodeID", id.ToString()), ("SubDCAName", "Again " + code))));
        }
        finally
        {
            Levels(110);
        }
    }
}
