/*
 * End-to-end tests of purchase indents. Lines are saved as a draft for a cost centre, raised into
 * a numbered indent, and then passed through the approvers set with Levels. A chief verifies
 * first. The central store then splits each line into a transfer from another cost centre's stock
 * and a quantity to buy. A returned indent goes back to its creator to be corrected and submitted
 * again. Each test sets its approvers before the try block and calls Levels with only the module
 * number again in finally, even when an assertion fails.
 */
using System.Text.RegularExpressions;

namespace LanroMex.Tests;

public class PurchaseIndentTests
{
    /// <summary>
    /// Every draft line must come back Saved. SaveIndent, given only the cost centre, then turns
    /// that centre's draft lines into one indent and returns its number. The price is fixed at 50,
    /// so 10 units make 500.00.
    /// </summary>
    private static string RaiseIndent(Site site, string cc, params (string Item, string Qty)[] lines)
    {
        foreach (var (item, qty) in lines)
            Assert.Equal("Saved", site.Json("/Purchase/SaveIndentItems", ("Costcenter", cc), ("ItemCode", item), ("Quantity", qty), ("BasicPrice", "50")).GetProperty("data").GetString());
        return site.Json("/Purchase/SaveIndent", ("Costcenter", cc), ("Remarks", "for slab")).GetProperty("data").GetString();
    }

    /// <summary>
    /// Extra fields mean a central store decision carrying the split quantities, which goes to
    /// ApproveIndentCSK; without them the plain ApproveIndent endpoint is used. The remark is "r "
    /// plus the decision, which later shows in the purchase grid.
    /// </summary>
    private static string Approve(Site site, string indent, string decision, params (string, string)[] extra) =>
        site.Json(extra.Length > 0 ? "/Purchase/ApproveIndentCSK" : "/Purchase/ApproveIndent",
            new[] { ("Indent", indent), ("appstatus", decision), ("Remarks", "r " + decision) }.Concat(extra).ToArray()).GetProperty("data").GetString();

    [Fact]
    public void IndentIsVerifiedAndTheCentralStoreSplitsItIntoTransferAndPurchase()
    {
        var admin = SignedIn(100);
        string steel = Purchase.Item(), cement = Purchase.Item();
        Assert.Contains("CC-02", admin.Page("/Purchase/IndentCreation"));
        Assert.Contains("Item " + steel, admin.Json("/Purchase/AutoComplete", ("prefix", steel), ("Type", "1"), ("Cat", "0")).ToString());
        // Leftover draft lines for CC-02 are deleted first, because SaveIndent picks up draft
        // lines by cost centre and would take them into this indent.
        Db.Execute("delete from indentitems where indentno is null and costcenter = 'CC-02'");
        // Five units of steel held in CC-03 give the store stock to transfer.
        Db.Execute("insert into stock (cc_code, itemcode, quantity) values ('CC-03', @i, 5)", ("i", steel));
        Levels(278, 102, 112);
        try
        {
            // A cement line is added, then removed by reading its id from the removeLine call on
            // the draft page, so only steel is raised.
            admin.Json("/Purchase/SaveIndentItems", ("Costcenter", "CC-02"), ("ItemCode", cement), ("Quantity", "3"), ("BasicPrice", "10"));
            string draft = admin.Page("/Purchase/ViewIndentDetails?cccode=CC-02");
            Assert.Contains(cement, draft);
            admin.Json("/Purchase/DeleteIndentItem", ("IndentListId", Regex.Match(draft, @"removeLine\('(\d+)'\)").Groups[1].Value));
            Assert.DoesNotContain(cement, admin.Page("/Purchase/ViewIndentDetails?cccode=CC-02"));
            string indent = RaiseIndent(admin, "CC-02", (steel, "10"));
            Assert.StartsWith("CC-02/IND/", indent);
            Assert.Contains("VerifyIndentCreationGrid", admin.Page("/Purchase/VerifyIndentCreation"));
            Assert.DoesNotContain("<td>" + steel, admin.Page("/Purchase/ViewIndentCSKDetails?cccode=CC-02") + admin.Page("/Purchase/ViewOthersIndentDetailsGridView?Indentno=" + Uri.EscapeDataString(indent)));

            var chief = SignedIn(102);
            var store = SignedIn(112);
            // The store approves after the chief, so the indent does not appear in the store's
            // grid until it has been verified.
            Assert.DoesNotContain(indent, store.Page("/Purchase/VerifyIndentCreationGrid"));
            Assert.Contains("for slab", chief.Page(Purchase.Link(chief.Page("/Purchase/VerifyIndentCreationGrid"), indent)));
            Assert.Contains("500.00", chief.Page("/Purchase/ViewIndentDetailsGrid?Indentno=" + Uri.EscapeDataString(indent)));
            Assert.Equal("Verified", Approve(chief, indent, "Verified"));

            string lines = store.Page("/Purchase/ViewCSKIndentDetailsGrid?Indentno=" + Uri.EscapeDataString(indent));
            string line = Regex.Match(lines, @"Line ids \(Rowid\): (\d+)").Groups[1].Value;
            Assert.Contains("CC-03", store.Json("/Purchase/GETIndentCCCodes", ("Indentno", indent), ("CCCode", "CC-02")).ToString());
            Assert.Contains("<td>5</td>", store.Page("/Purchase/ViewIndentCCGridView?SelectedCC=CC-03&Indentno=" + Uri.EscapeDataString(indent)));
            // Of the 10 requested, 5 are transferred from CC-03 and 8 are bought at 50. Once the
            // store has approved, a second approval is refused because the indent no longer waits
            // for this role.
            Assert.Equal("Active", Approve(store, indent, "Approved", ("Rowid", line), ("Qtys", "8"), ("Basics", "50"), ("TItemcodes", steel), ("TCCCodes", "CC-03"), ("TQtys", "5")));
            Assert.Equal("Not waiting for this role", Approve(store, indent, "Approved", ("Rowid", line), ("Qtys", "50"), ("Basics", "50"), ("TItemcodes", steel), ("TCCCodes", "CC-03"), ("TQtys", "0")));
            string pum = admin.Page("/Purchase/ViewPUMIndentDetailsGrid?Indentno=" + Uri.EscapeDataString(indent));
            // The purchase grid shows the bought 8 at 50 as 400.00, followed by the transfer row
            // with 5.000, 3.000 and PUM.
            Assert.Matches(@"<td>8\.000</td><td>50\.00</td><td>400\.00</td>(?:.|\n)*<td>5\.000</td><td>3\.000</td><td>PUM</td>", pum);
            Assert.Contains("r Verified", pum);
        }
        finally
        {
            Levels(278);
        }
    }

    [Fact]
    public void ReturnedIndentIsCorrectedAndSubmittedAgain()
    {
        var admin = SignedIn(100);
        string item = Purchase.Item(), extra = Purchase.Item();
        Db.Execute("delete from indentitems where indentno is null and costcenter = 'CC-03'");
        Levels(278, 102);
        try
        {
            string indent = RaiseIndent(admin, "CC-03", (item, "2"));
            var chief = SignedIn(102);
            // Returning the indent takes it off the chief's grid and shows it to the creator as a
            // returned indent.
            Assert.Equal("Returned", Approve(chief, indent, "Returned"));
            Assert.DoesNotContain(indent, chief.Page("/Purchase/VerifyIndentCreationGrid"));
            Assert.Contains("Returned indent " + indent, admin.Page(Purchase.Link(admin.Page("/Purchase/VerifyIndentCreationGrid"), indent)));
            // A line of 4 at 5 is added to the returned indent. The first resubmission gives
            // Submitted; the second is refused because the indent is no longer returned. The chief
            // then sees 2 × 50 + 4 × 5 = 120.00.
            Assert.Equal("Saved", admin.Json("/Purchase/SaveUpdateIndentItems", ("Indentno", indent), ("ItemCode", extra), ("Quantity", "4"), ("BasicPrice", "5")).GetProperty("success").GetString());
            Assert.Contains(extra, admin.Page("/Purchase/ViewIndentDetailsReturnGrid?Indentno=" + Uri.EscapeDataString(indent)));
            Assert.Equal("Submitted", admin.Json("/Purchase/ReturnUpdateIndent", ("Indentno", indent)).GetProperty("success").GetString());
            Assert.Equal("Indent not returned", admin.Json("/Purchase/ReturnUpdateIndent", ("Indentno", indent)).GetProperty("success").GetString());
            Assert.Contains("120.00", chief.Page("/Purchase/VerifyIndentCreationGrid"));
        }
        finally
        {
            Levels(278);
        }
    }
}
