/*
 * Exercises the purchase module's stock-movement screens: transfers between cost centres, vendor
 * receipts against a PO, lost or damaged reports and daily issues. Each check reads the stock
 * table through Stock before and after a step. In every flow lines are first added one at a time
 * and then submitted under a reference number, and the quantity is expected to change only when an
 * approver signs off or a receipt is saved. Approval-gated tests call Levels before a try and
 * again with the first argument alone in finally. The line grids inside verify pages are reached
 * by pulling the URL out of the page's load('lines', ...) call and undoing its &amp; escaping.
 */
using System.Text.RegularExpressions;

namespace LanroMex.Tests;

public class PurchaseStockTests
{
    /// <summary>
    /// coalesce makes a cost centre with no stock row read as 0, as CC-02 does before any receipt.
    /// </summary>
    private static decimal Stock(string cc, string item) =>
        (decimal)(Db.Scalar("select coalesce((select quantity from stock where cc_code = @c and itemcode = @i), 0)", ("c", cc), ("i", item)));

    /// <summary>
    /// Adds one transfer line from CC-03 to CC-02 and then submits it, returning the reference
    /// number from Result.
    /// </summary>
    private static string Transfer(Site site, string item, string qty)
    {
        // Unsubmitted CC-03 transfer lines (refno null) are deleted first, so none are left in the
        // table when the line below is added and submitted.
        Db.Execute("delete from itemstransferitems where refno is null and fromcc = 'CC-03'");
        Assert.Equal("Saved", site.Json("/Purchase/SaveItemsTransferItems", ("FromCC", "CC-03"), ("ToCC", "CC-02"), ("ItemCode", item), ("IssQuantity", qty)).GetProperty("Result").GetString());
        return site.Json("/Purchase/SaveItemsTransfer", ("FromCC", "CC-03"), ("ToCC", "CC-02"), ("Remarks", "to site")).GetProperty("Result").GetString();
    }

    [Fact]
    public void TransferLeavesTheSenderWhenApprovedAndItsReceiptWithLossesIsVerified()
    {
        var admin = SignedIn(100);
        string item = Purchase.Item(100);
        // 20 units at the sending cost centre.
        Db.Execute("insert into stock (cc_code, itemcode, quantity) values ('CC-03', @i, 20)", ("i", item));
        Assert.Contains("CC-03", admin.Page("/Purchase/ItemsTransfer"));
        Assert.Contains(item, admin.Json("/Purchase/AutoCompleteItemTransfer", ("prefix", item), ("Type", "1"), ("Cat", "0"), ("CC", "CC-03")).ToString());
        // The list of receiving cost centres leaves out the sender.
        Assert.DoesNotContain("CC-03", admin.Json("/Purchase/GetCostCenterTOCC", ("CC", "CC-03")).ToString());
        // 25 is more than the 20 held, so the line is refused.
        Assert.Equal("Insufficient stock", admin.Json("/Purchase/SaveItemsTransferItems", ("FromCC", "CC-03"), ("ToCC", "CC-02"), ("ItemCode", item), ("IssQuantity", "25"))
            .GetProperty("Result").GetString());
        Levels(282, 102);
        // A second level with 108 is set for verifying the receipt later.
        Levels(302, 108);
        try
        {
            string refno = Transfer(admin, item, "8");
            Assert.StartsWith("IT/CC-03/", refno);
            var chief = SignedIn(102);
            Assert.Contains("VerifyItemsTransferGrid", chief.Page("/Purchase/VerifyItemsTransfer"));
            string view = chief.Page(Purchase.Link(chief.Page("/Purchase/VerifyItemsTransferGrid"), refno));
            // The line grid shows the 20 units available at the sender.
            Assert.Contains("<td>20.000</td>", chief.Page(Regex.Match(view, @"load\('lines', '([^']*)'\)").Groups[1].Value.Replace("&amp;", "&")));
            // Nothing leaves CC-03 while the transfer is pending.
            Assert.Equal(20m, Stock("CC-03", item));
            Assert.Equal("Active", chief.Json("/Purchase/ApproveItemsTransferBelowDefineLevel", ("Refno", refno), ("appstatus", "Approved"), ("Depcsk", "10"),
                ("Presentlevel", "1"), ("Definelevel", "1")).GetProperty("Result").GetString());
            // Approval takes the 8 out: 20 - 8 = 12.
            Assert.Equal(12m, Stock("CC-03", item));
            // A second approval of the same reference by the user from SignedIn(112) is refused.
            Assert.Equal("Not waiting for this role", SignedIn(112).Json("/Purchase/ApproveItemsTransferBelowDefineLevel", ("Refno", refno), ("appstatus", "Approved"), ("Depcsk", "50"),
                ("Presentlevel", "1"), ("Definelevel", "1")).GetProperty("Result").GetString());
            // 720 is the amount this test expects after approval with Depcsk 10, and it is the
            // amount the receipt below posts as Amts.
            Assert.Equal(720m, (decimal)Db.Scalar("select effamount from itemstransferitems where refno = @r", ("r", refno)));

            Assert.Contains("TransferRecieptGrid", admin.Page("/Purchase/TransferReciept"));
            string receive = admin.Page(Purchase.Link(admin.Page("/Purchase/TransferRecieptGrid"), refno));
            Assert.Contains("<td>8.000</td>", admin.Page(Regex.Match(receive, @"load\('lines', '([^']*)'\)").Groups[1].Value.Replace("&amp;", "&")));
            // Of the 8 units issued, 1 is reported lost and 1 damaged.
            string mrr = admin.Json("/Purchase/SaveTransferReciept", ("Refno", refno), ("Type", "Transfer"), ("ItemCodes", item), ("Amts", "720"), ("IssuedQtys", "8"),
                ("LostQtys", "1"), ("DamagedQtys", "1")).GetProperty("result").GetString();
            Assert.StartsWith("MRR/", mrr);
            // Only the rest reaches CC-02: 8 - 1 - 1 = 6.
            Assert.Equal(6m, Stock("CC-02", item));
            // Receiving the same transfer again is refused.
            Assert.Equal("Nothing to receive", admin.Json("/Purchase/SaveTransferReciept", ("Refno", refno), ("ItemCodes", item), ("IssuedQtys", "8")).GetProperty("result").GetString());
            var hr = SignedIn(108);
            Assert.Contains("TransferReciptOthersGrid", hr.Page("/Purchase/TransferRecieptOthers"));
            string check = hr.Page(Purchase.Link(hr.Page("/Purchase/TransferReciptOthersGrid"), mrr));
            // The verifier sees the 1 lost and 1 damaged unit side by side.
            Assert.Contains("<td>1.000</td><td>1.000</td>", hr.Page(Regex.Match(check, @"load\('lines', '([^']*)'\)").Groups[1].Value.Replace("&amp;", "&")));
            Assert.Equal("Active", hr.Json("/Purchase/VerifyTransferRecieptother", ("Mrrno", mrr), ("Appstatus", "Approved"), ("Remarks", "ok")).GetProperty("result").GetString());
        }
        finally
        {
            Levels(282);
            Levels(302);
        }
    }

    [Fact]
    public void ReturnedTransferIsCorrectedAndSubmittedAgain()
    {
        var admin = SignedIn(100);
        string item = Purchase.Item(100);
        Db.Execute("insert into stock (cc_code, itemcode, quantity) values ('CC-03', @i, 20)", ("i", item));
        Levels(282, 102);
        try
        {
            string refno = Transfer(admin, item, "5");
            // After submission neither page lists the item.
            Assert.DoesNotContain(item, admin.Page("/Purchase/ViewItemTransferDetails?cccode=CC-03") + admin.Page("/Purchase/ItemsTransferCSK?cccode=CC-03"));
            var chief = SignedIn(102);
            // Returning the transfer with a remark sends it back to the submitter instead of
            // approving it.
            Assert.Equal("Returned", chief.Json("/Purchase/ApproveItemsTransferBelowDefineLevel", ("Refno", refno), ("appstatus", "Returned"), ("Remarks", "too many"),
                ("Presentlevel", "1"), ("Definelevel", "1")).GetProperty("Result").GetString());
            string edit = admin.Page(Purchase.Link(admin.Page("/Purchase/VerifyItemsTransferGrid"), refno));
            string lines = admin.Page(Regex.Match(edit, @"load\('lines', '([^']*)'\)").Groups[1].Value.Replace("&amp;", "&"));
            Assert.Contains("too many", lines);
            // The row id is the numeric cell right before the item's cell in the lines grid.
            string line = Regex.Match(lines, @"<td>(\d+)</td><td>" + item).Groups[1].Value;
            // The quantity is cut from 5 to 3 and the transfer is resubmitted.
            Assert.Equal("Submitted", admin.Json("/Purchase/ReturnUpdateItemsTransfer", ("Refno", refno), ("Rowids", line), ("Qtys", "3"), ("Presentlevel", "1"), ("Definelevel", "1"))
                .GetProperty("Result").GetString());
            // The corrected transfer shows 300.00 for 3 units of the item made by
            // Purchase.Item(100).
            Assert.Contains("<td>300.00</td>", chief.Page("/Purchase/VerifyItemsTransferGrid"));
        }
        finally
        {
            Levels(282);
        }
    }

    [Fact]
    public void VendorDeliveryShortOfThePoIsReceivedInParts()
    {
        var admin = SignedIn(100);
        // The item is tied to a budget of 5000 on CC-02, and the vendor is made as a Supplier.
        string dca = Purchase.Budget("CC-02", 5000), item = Purchase.Item(100, dca), vendor = Purchase.Vendor("Supplier");
        var (indent, line) = Purchase.ActiveIndent("CC-02", item, 10);
        // Both levels are set with no approver, and this test saves and receives the PO without an
        // approval step.
        Levels(300);
        Levels(302);
        // 10 units are ordered at 90 against a standard price of 100; Response carries the PO
        // number.
        string po = admin.Json("/Purchase/SaveSupplierPO", ("IndentNo", indent), ("VendorCode", vendor), ("Indentlistids", line), ("Itemcodes", item), ("POQtys", "10"),
            ("Purchaseprices", "90"), ("Standardprices", "100")).GetProperty("Response").GetString();
        // The link to the PO's view is rewritten to its data grid, which shows the 10 ordered.
        Assert.Contains("<td>10.000</td>", admin.Page(Purchase.Link(admin.Page("/Purchase/TransferRecieptGrid"), po).Replace("TransferRecieptView", "TransferRecieptDataGrid")));
        // 11 is more than the 10 ordered, so the receipt is refused.
        Assert.Equal("Received quantity exceeds the PO quantity of " + item, admin.Json("/Purchase/SaveVendorTransferReciept", ("Pono", po), ("ItemCodes", item), ("Basics", "90"),
            ("RaisedQtys", "10"), ("RecievedQtys", "11")).GetProperty("result").GetString());
        string mrr = admin.Json("/Purchase/SaveVendorTransferReciept", ("Pono", po), ("ItemCodes", item), ("Basics", "90"), ("RaisedQtys", "10"), ("RecievedQtys", "6"))
            .GetProperty("result").GetString();
        // Stock at CC-02 goes from 0 to 6.
        Assert.Equal(6m, Stock("CC-02", item));
        // After a partial receipt the PO leaves the first receipt grid; the rest is received from
        // the multi grid through the first MRR.
        Assert.DoesNotContain(po, admin.Page("/Purchase/TransferRecieptGrid"));
        Assert.Contains("TransferRecieptMultiGrid", admin.Page("/Purchase/TransferRecieptMulti"));
        string more = admin.Page(Purchase.Link(admin.Page("/Purchase/TransferRecieptMultiGrid"), mrr));
        // The remainder is 10 - 6 = 4.
        Assert.Contains("<td>4.000</td>", admin.Page(Regex.Match(more, @"load\('lines', '([^']*)'\)").Groups[1].Value.Replace("&amp;", "&")));
        Assert.StartsWith("MRR/", admin.Json("/Purchase/SaveVendorTransferRecieptMulti", ("Pono", po), ("Oldmrr", mrr), ("ItemCodes", item), ("Basics", "90"),
            ("RaisedQtys", "4"), ("RecievedQtys", "4")).GetProperty("Data").GetString());
        // 6 + 4 = 10 once the second delivery is in.
        Assert.Equal(10m, Stock("CC-02", item));
        // With nothing left to receive, the first MRR leaves the multi grid.
        Assert.DoesNotContain(mrr, admin.Page("/Purchase/TransferRecieptMultiGrid"));
    }

    [Fact]
    public void ApprovedLossesAndDamageLeaveTheStock()
    {
        var admin = SignedIn(100);
        string item = Purchase.Item(50);
        Db.Execute("insert into stock (cc_code, itemcode, quantity) values ('CC-02', @i, 10)", ("i", item));
        // Clears unsubmitted lost or damaged lines for CC-02 so none are left in the table when
        // the new line is added.
        Db.Execute("delete from lostdamageditems where refno is null and cccode = 'CC-02'");
        Assert.Contains("CC-02", admin.Page("/Purchase/LostOrDamagedItems"));
        // 8 lost plus 3 damaged is 11, more than the 10 held.
        Assert.Equal("Insufficient stock", admin.Json("/Purchase/InsertLostorDamageSingleItem", ("CCCode", "CC-02"), ("itemcode", item), ("Lost", "8"), ("Damaged", "3"))
            .GetProperty("result").GetString());
        Assert.Equal("Saved", admin.Json("/Purchase/InsertLostorDamageSingleItem", ("CCCode", "CC-02"), ("itemcode", item), ("Lost", "2"), ("Damaged", "1")).GetProperty("result").GetString());
        // 2 lost and 1 damaged are 3 units; the grid shows 3 × 50 = 150.00 for the item made by
        // Purchase.Item(50).
        Assert.Contains("<td>150.00</td>", admin.Page("/Purchase/LostOrDamadgedItemsGrid?CCCode=CC-02"));
        Levels(304, 102);
        try
        {
            // Reporttype is Lost, yet the damaged unit is submitted with the same reference.
            string refno = admin.Json("/Purchase/InsertLostorDamageMultipleItem", ("CCCode", "CC-02"), ("Reporttype", "Lost"), ("Remarks", "theft")).GetProperty("result").GetString();
            Assert.StartsWith("LD/CC-02/", refno);
            var chief = SignedIn(102);
            Assert.Contains("VerifyLostorDamagedItemsGrid", chief.Page("/Purchase/VerifyLostorDamagedItems"));
            Assert.Contains("theft", chief.Page(Purchase.Link(chief.Page("/Purchase/VerifyLostorDamagedItemsGrid"), refno)));
            // Stock stays at 10 until approval.
            Assert.Equal(10m, Stock("CC-02", item));
            Assert.Equal("Active", chief.Json("/Purchase/ApproveLostDamagedItems", ("Refno", refno), ("Action", "Approved")).GetProperty("result").GetString());
            // Both lost and damaged units leave: 10 - 2 - 1 = 7.
            Assert.Equal(7m, Stock("CC-02", item));
        }
        finally
        {
            Levels(304);
        }
    }

    [Fact]
    public void ApprovedDailyIssueLeavesTheStock()
    {
        var admin = SignedIn(100);
        string item = Purchase.Item(50);
        Db.Execute("insert into stock (cc_code, itemcode, quantity) values ('CC-03', @i, 10)", ("i", item));
        // Clears unsubmitted daily-issue lines for CC-03 so none are left in the table when the
        // new line is added.
        Db.Execute("delete from dailyissueitems where tranno is null and cccode = 'CC-03'");
        Assert.Contains("CC-03", admin.Page("/Purchase/DailyIssue"));
        // 11 is more than the 10 held.
        Assert.Equal("Insufficient stock", admin.Json("/Purchase/SaveIssueItems", ("FromCC", "CC-03"), ("ItemCode", item), ("Qty", "11")).GetProperty("Data").GetString());
        Assert.Equal("Saved", admin.Json("/Purchase/SaveIssueItems", ("FromCC", "CC-03"), ("ItemCode", item), ("Qty", "4")).GetProperty("Data").GetString());
        // The line shows the 4 issued next to the 10 available.
        Assert.Contains("<td>4.000</td><td>10.000</td>", admin.Page("/Purchase/ItemsDailyIssueSK?cccode=CC-03"));
        Levels(306, 102);
        try
        {
            string tranno = admin.Json("/Purchase/SaveDailyIssueItems", ("FromCC", "CC-03"), ("Remarks", "slab")).GetProperty("Data").GetString();
            Assert.StartsWith("DI/CC-03/", tranno);
            var chief = SignedIn(102);
            Assert.Contains("VerifyDailyIssueGrid", chief.Page("/Purchase/VerifyDailyIssue"));
            string view = chief.Page(Purchase.Link(chief.Page("/Purchase/VerifyDailyIssueGrid"), tranno));
            Assert.Contains("<td>4.000</td>", chief.Page(Regex.Match(view, @"load\('lines', '([^']*)'\)").Groups[1].Value.Replace("&amp;", "&")));
            Assert.Equal("Active", chief.Json("/Purchase/ApproveDailyIssue", ("Tranno", tranno), ("appstatus", "Approved")).GetProperty("Data").GetString());
            // Approval takes out the 4 issued: 10 - 4 = 6.
            Assert.Equal(6m, Stock("CC-03", item));
        }
        finally
        {
            Levels(306);
        }
    }
}
