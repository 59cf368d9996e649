/*
 * End-to-end tests of service provider POs (SPPO) with their amendments, closure and invoices, and
 * of supplier POs raised on indents. Every document is checked against a cost centre budget made
 * with Purchase.Budget and waits for the approvers set with Levels. Budget and PO balance change
 * only on final approval; verification alone changes nothing. A returned document goes back to its
 * creator to be edited and submitted again. Several tests start from the approved 1200 PO that
 * ActivePo makes. Tests that add approvers call Levels with only the module number again in
 * finally, even when an assertion fails.
 */
using System.Text.RegularExpressions;

namespace LanroMex.Tests;

public class PurchaseOrderTests
{
    /// <summary>
    /// Makes two lines, Plastering and Painting, at rates 100 and 40. With the default quantities
    /// this is 10 × 100 + 5 × 40 = 1200. Pipes separate descriptions and remarks, and commas
    /// separate the numbers. Returns the PO number, or the refusal message.
    /// </summary>
    private static string SaveSppo(Site site, string vendor, string dca, string qtys = "10,5") =>
        site.Json("/Purchase/SaveNewServiceProvider", ("VendorCode", vendor), ("CCCode", "CC-02"), ("DCACode", dca), ("SPPOStartDate", "2026-04-01"),
            ("SPPOEndDate", "2026-12-31"), ("ItemDescs", "Plastering|Painting"), ("ItemUnits", "Sqm,Sqm"), ("ItemQtys", qtys), ("ItemRates", "100,40"),
            ("Remarks", "Advance 10%|Retention 5%")).GetProperty("success").GetString();

    /// <summary>
    /// Sends one decision with the note "r " plus the action. The key names the id field, and
    /// result names the JSON property that holds the reply, which differs between endpoints.
    /// </summary>
    private static string Decide(Site site, string handler, string key, string id, string action, string result = "success") =>
        site.Json(handler, (key, id), ("Action", action), ("ApprovalNote", "r " + action)).GetProperty(result).GetString();

    /// <summary>An approved PO of 1200 on a budget of 5000 (no hierarchy).</summary>
    private static (string Po, string Dca, string Vendor) ActivePo(Site admin)
    {
        // With no extra approvers the PO is approved as soon as it is saved, so the 1200 comes
        // straight off the 5000, leaving 3800.
        string vendor = Purchase.Vendor(), dca = Purchase.Budget("CC-02", 5000);
        Levels(292);
        return (SaveSppo(admin, vendor, dca), dca, vendor);
    }

    [Fact]
    public void ServicePoWaitsWithinItsBudgetAndTakesItWhenApproved()
    {
        var admin = SignedIn(100);
        string vendor = Purchase.Vendor(), dca = Purchase.Budget("CC-02", 2000);
        string form = admin.Page("/Purchase/SPPOCreation");
        Assert.Contains(vendor, form);
        Assert.Contains("CC-02", form);
        Assert.Contains(dca, admin.Json("/Purchase/GetDCAByCCForSPPO", ("CCCode", "CC-02")).ToString());
        Assert.NotNull(admin.Json("/Purchase/GetDatebyVendorCode", ("VendorCode", vendor)).GetProperty("BillingDate").GetString());
        // Quantities 30 and 5 make 3000 + 200 = 3200, which is above the 2000 budget, so the PO is
        // refused.
        Assert.Equal("Insufficient Budget", SaveSppo(admin, vendor, dca, "30,5"));
        Levels(292, 102, 108);
        try
        {
            string po = SaveSppo(admin, vendor, dca);
            Assert.StartsWith("SPPO/CC-02/", po);
            var chief = SignedIn(102);
            var hr = SignedIn(108);
            Assert.Contains("VerifySPPOGrid", chief.Page("/Purchase/VerifySPPO"));
            Assert.DoesNotContain(po, hr.Page("/Purchase/VerifySPPOGrid"));
            string view = chief.Page(Purchase.Link(chief.Page("/Purchase/VerifySPPOGrid"), po));
            Assert.Contains("Painting", view);
            Assert.Contains("<li>Retention 5%</li>", view);
            // Verification takes no budget; only the final approval by 108 takes the 1200, leaving
            // 2000 − 1200 = 800.
            Assert.Equal("Verified", Decide(chief, "/Purchase/ApproveSPPO", "SPPONo", po, "Verified"));
            Assert.Equal(2000m, Purchase.BudgetLeft("CC-02", dca));
            // Approver 108 sees the chief's verification on the PO before deciding, and 108 only
            // sees the PO once the chief has verified it.
            Assert.Contains("Chief Director", hr.Page(Purchase.Link(hr.Page("/Purchase/VerifySPPOGrid"), po)));
            Assert.Equal("Active", Decide(hr, "/Purchase/ApproveSPPO", "SPPONo", po, "Approved"));
            Assert.Equal(800m, Purchase.BudgetLeft("CC-02", dca));
        }
        finally
        {
            Levels(292);
        }
    }

    [Fact]
    public void ReturnedServicePoIsEditedAndSubmittedAgain()
    {
        var admin = SignedIn(100);
        string vendor = Purchase.Vendor(), dca = Purchase.Budget("CC-02", 5000);
        Levels(292, 102);
        try
        {
            string po = SaveSppo(admin, vendor, dca);
            var chief = SignedIn(102);
            Assert.Equal("Returned", Decide(chief, "/Purchase/ApproveSPPO", "SPPONo", po, "Returned"));
            Assert.Contains("Returned service PO " + po, admin.Page(Purchase.Link(admin.Page("/Purchase/VerifySPPOGrid"), po)));
            // The edited PO has a single line of 20 at 100, so the chief's grid shows 2000.
            Assert.Equal("Submitted", admin.Json("/Purchase/UpdateServiceProvider", ("SPPONo", po), ("VendorCode", vendor), ("CCCode", "CC-02"), ("DCACode", dca),
                ("ItemDescs", "Plastering"), ("ItemQtys", "20"), ("ItemRates", "100"), ("Remarks", "No advance")).GetProperty("success").GetString());
            Assert.Contains("<td>2000</td>", chief.Page("/Purchase/VerifySPPOGrid"));
        }
        finally
        {
            Levels(292);
        }
    }

    [Fact]
    public void AmendmentAddsAndTakesOffLinesAndChangesThePoAndItsBudget()
    {
        var admin = SignedIn(100);
        var (po, dca, vendor) = ActivePo(admin);
        Assert.Equal(3800m, Purchase.BudgetLeft("CC-02", dca));
        Assert.Contains(vendor, admin.Page("/Purchase/SPPOAmend"));
        Assert.Contains(po, admin.Json("/Purchase/GetPOForSPPOAmend", ("VendorCode", vendor), ("CCCode", "CC-02")).ToString());
        // Lines are read by position, and Painting was saved second, at index 1.
        var lines = admin.Json("/Purchase/GetSPPObyNoForAmend", ("ServicePONo", po), ("CCCode", "CC-02"), ("VendorCode", vendor)).GetProperty("ItemDescList");
        string painting = lines[1].GetProperty("SPPOItemId").GetInt32().ToString();
        // An amendment may not add a description the PO already has.
        Assert.Equal("Painting already exists", admin.Json("/Purchase/CheckSPPOAmendDescriptions", ("SPPONo", po), ("NewItemDescriptions", "Painting")).GetProperty("data").GetString());
        Levels(294, 102);
        try
        {
            // Painting goes from 5 to 2, which is −3 × 40 = −120, and Waterproofing adds 4 × 250 =
            // 1000, giving the subtotal of 880.
            Assert.Equal("Submitted", admin.Json("/Purchase/SaveNewSPPOAmend", ("SPPONo", po), ("OldItemIds", painting), ("OldItemQtys", "2"),
                ("NewItemDescriptions", "Waterproofing"), ("NewItemQtys", "4"), ("NewItemRates", "250"), ("Terms", "Retention 5%")).GetProperty("data").GetString());
            var chief = SignedIn(102);
            string view = chief.Page(Purchase.Link(chief.Page("/Purchase/VerifySPPOAmendGrid"), po));
            Assert.Contains("Waterproofing", view);
            Assert.Contains("<td>Subtotal</td><td>880</td>", view);
            Assert.Contains("Old: Advance 10%", view);
            // The amendment id is read from the hidden AmendId field of the chief's view.
            string amend = Regex.Match(view, @"name=""AmendId"" type=""hidden"" value=""(\d+)""").Groups[1].Value;
            Assert.Equal("Active", Decide(chief, "/Purchase/ApproveSPPOAmend", "AmendId", amend, "Approved", "data"));
            // Approval raises the PO total to 2080 and takes the 880 from the 3800 left in the
            // budget.
            Assert.Equal(1200m + 1000 - 120, (decimal)Db.Scalar("select totalvalue from sppos where sppono = @p", ("p", po)));
            Assert.Equal(3800m - 880, Purchase.BudgetLeft("CC-02", dca));
        }
        finally
        {
            Levels(294);
        }
    }

    [Fact]
    public void ReturnedAmendmentIsEditedAndSubmittedAgain()
    {
        var admin = SignedIn(100);
        var (po, _, _) = ActivePo(admin);
        Levels(294, 102);
        try
        {
            admin.Json("/Purchase/SaveNewSPPOAmend", ("SPPONo", po), ("NewItemDescriptions", "Tiling"), ("NewItemQtys", "1"), ("NewItemRates", "10"));
            var chief = SignedIn(102);
            string view = chief.Page(Purchase.Link(chief.Page("/Purchase/VerifySPPOAmendGrid"), po));
            string amend = Regex.Match(view, @"name=""AmendId"" type=""hidden"" value=""(\d+)""").Groups[1].Value;
            Assert.Equal("Returned", Decide(chief, "/Purchase/ApproveSPPOAmend", "AmendId", amend, "Returned", "data"));
            Assert.Contains("Tiling", admin.Page(Purchase.Link(admin.Page("/Purchase/VerifySPPOAmendGrid"), po)));
            // The returned amendment is resubmitted by its id with 3 Tiling at 10, so the chief
            // sees 30.
            Assert.Equal("Submitted", admin.Json("/Purchase/UpdateSPPOAmemd", ("AmendId", amend), ("NewItemDescriptions", "Tiling"), ("NewItemQtys", "3"), ("NewItemRates", "10"))
                .GetProperty("data").GetString());
            Assert.Contains("<td>30</td>", chief.Page("/Purchase/VerifySPPOAmendGrid"));
        }
        finally
        {
            Levels(294);
        }
    }

    [Fact]
    public void ClosedPoGivesItsBalanceBackToTheBudget()
    {
        var admin = SignedIn(100);
        var (po, dca, vendor) = ActivePo(admin);
        Assert.Contains("SPPOCloseGrid", admin.Page("/Purchase/SPPOClose"));
        Assert.Contains("Painting", admin.Page(Purchase.Link(admin.Page("/Purchase/SPPOCloseGrid"), po)));
        // The confirmation page posts Action=Close back to CloseSPPO.
        string confirm = admin.Page($"/Purchase/SPPOCloseconfirmation?ServicePONo={Uri.EscapeDataString(po)}&CCCode=CC-02&VendorCode={vendor}");
        Assert.Contains("name=\"Action\" value=\"Close\"", confirm);
        Levels(296, 102);
        try
        {
            // The first request takes the PO out of the open state, so a repeated request is
            // refused.
            Assert.Equal("Close Requested", admin.Json("/Purchase/CloseSPPO", ("SPPONo", po), ("Action", "Close")).GetProperty("Data").GetString());
            Assert.Equal("PO not open", admin.Json("/Purchase/CloseSPPO", ("SPPONo", po), ("Action", "Close")).GetProperty("Data").GetString());
            var chief = SignedIn(102);
            Assert.Contains("VerifySPPOCloseGrid", chief.Page("/Purchase/VerifySPPOClose"));
            Assert.Contains("Plastering", chief.Page(Purchase.Link(chief.Page("/Purchase/VerifySPPOCloseGrid"), po)));
            Assert.Equal("Active", Decide(chief, "/Purchase/CloseSPPO", "SPPONo", po, "Approved", "Data"));
            Assert.Equal("Closed", Db.Scalar("select postatus from sppos where sppono = @p", ("p", po)));
            // Closing returns the unused 1200, so the budget goes from 3800 back to 5000.
            Assert.Equal(5000m, Purchase.BudgetLeft("CC-02", dca));
        }
        finally
        {
            Levels(296);
        }
    }

    /// <summary>
    /// Builds the service invoice fields, with a new invoice number on every call. With the
    /// defaults the net is 1000 basic + 90 tax − 50 retention − 20 deduction = 1020, and both the
    /// tax and the deduction are charged to taxDca.
    /// </summary>
    private static (string Name, string Value)[] Invoice(string po, string taxDca, string basic = "1000", string tax = "90") => new[]
    {
        ("SPPONo", po), ("CCCode", "CC-02"), ("SPPOInvoiceNo", "VB-" + Purchase.Code(4)), ("SPPOInvoiceDate", "2026-05-10"), ("SPPOBasicValue", basic),
        ("VendorGST", "09AAACL1234F1Z5 (Uttar Pradesh)"), ("CompanyGST", "27FIRM1234A1Z5"), ("Retention", "50"), ("Taxtypes", "IGST"), ("Taxdcas", taxDca), ("Taxnos", "27AAA"), ("Taxamounts", tax), ("Deductiondcas", taxDca), ("Deductionamounts", "20")
    };

    [Fact]
    public void ServiceInvoiceWithinBudgetAndPoBalanceIsApprovedAndLeftToPay()
    {
        var admin = SignedIn(100);
        var (po, _, vendor) = ActivePo(admin);
        string taxDca = Purchase.Budget("CC-02", 100);
        Assert.Contains(vendor, admin.Page("/Purchase/SPPOInvoice"));
        Assert.Contains(po, admin.Json("/Purchase/GetPOForSPPOInvoice", ("VendorCode", vendor)).ToString());
        // Nothing has been invoiced yet, so the balance is the whole 1200.
        Assert.Equal(1200, admin.Json("/Purchase/GetPODetailsForSPPOInvoice", ("PNo", po)).GetProperty("Balance").GetDouble());
        Assert.Contains(taxDca, admin.Json("/Purchase/GetSPPOInvTaxDCA", ("CCCode", "CC-02"), ("TaxType", "IGST"), ("Invdate", "")).ToString());
        // The tax head has a budget of 100, so a tax of 150 is refused and a tax of 90 fits. A
        // basic of 1300 is above the PO balance of 1200 and is refused.
        Assert.Equal("Insufficient budget for " + taxDca, admin.Json("/Purchase/CheckSPPOInvoiceBudget", Invoice(po, taxDca, tax: "150")).GetProperty("success").GetString());
        Assert.Equal("Sufficient", admin.Json("/Purchase/CheckSPPOInvoiceBudget", Invoice(po, taxDca)).GetProperty("success").GetString());
        Assert.Equal("Invoice value exceeds the PO balance", admin.Json("/Purchase/SaveNewSPPOInvoice", Invoice(po, taxDca, basic: "1300")).GetProperty("success").GetString());
        Levels(298, 102);
        try
        {
            string inv = admin.Json("/Purchase/SaveNewSPPOInvoice", Invoice(po, taxDca)).GetProperty("success").GetString();
            var chief = SignedIn(102);
            Assert.Contains("VerifySPPOInvoiceGrid", chief.Page("/Purchase/VerifySPPOInvoice"));
            string view = chief.Page(Purchase.Link(chief.Page("/Purchase/VerifySPPOInvoiceGrid"), inv));
            Assert.Contains("<td>Net</td><td>1020.00</td>", view);
            Assert.Contains("<td>Taxes</td><td>90.00</td>", view);
            Assert.Equal("Active", chief.Json("/Purchase/ApproveSPPOInvoice", ("InvoiceNo", inv), ("Action", "Approved")).GetProperty("success").GetString());
            // Approval cuts the PO balance to 1200 − 1000 = 200, leaves 1020 to pay, and leaves
            // 100 − 90 = 10 on the tax head.
            Assert.Equal(200m, (decimal)Db.Scalar("select balance from sppos where sppono = @p", ("p", po)));
            Assert.Equal(1020m, (decimal)Db.Scalar("select balance from sppoinvoices where invoiceno = @i", ("i", inv)));
            Assert.Equal(10m, Purchase.BudgetLeft("CC-02", taxDca));
        }
        finally
        {
            Levels(298);
        }
    }

    [Fact]
    public void DeductionUnderATdsHeadIsTdsToRemit()
    {
        var admin = SignedIn(100);
        var (po, _, _) = ActivePo(admin);
        string taxDca = Purchase.Budget("CC-02", 100);
        // With typeoftaxid 2 on the head, the saved invoice appears in the vendor TDS payment grid
        // for CC-02. No approver is added, so no approval step comes in between.
        Db.Execute("update dcas set typeoftaxid = 2 where dcacode = @d", ("d", taxDca));
        Levels(298);
        string inv = admin.Json("/Purchase/SaveNewSPPOInvoice", Invoice(po, taxDca)).GetProperty("success").GetString();
        Assert.Contains($"<td>{inv}</td>", admin.Page("/Purchase/VendorTDSPaymentGrid?CCVal=CC-02&Catid=0&FromDate=&ToDate=&Type=&ItSdca="));
    }

    [Fact]
    public void ReturnedServiceInvoiceIsEditedAndSubmittedAgain()
    {
        var admin = SignedIn(100);
        var (po, _, _) = ActivePo(admin);
        string taxDca = Purchase.Budget("CC-02", 100);
        Levels(298, 102);
        try
        {
            string inv = admin.Json("/Purchase/SaveNewSPPOInvoice", Invoice(po, taxDca)).GetProperty("success").GetString();
            var chief = SignedIn(102);
            Assert.Equal("Returned", chief.Json("/Purchase/ApproveSPPOInvoice", ("InvoiceNo", inv), ("Action", "Returned"), ("ApprovalNote", "wrong tax")).GetProperty("success").GetString());
            Assert.Contains("Submit again", admin.Page(Purchase.Link(admin.Page("/Purchase/VerifySPPOInvoiceGrid"), inv)));
            // The invoice is resubmitted with basic 500, no tax and its invoice number, giving a
            // net of 500 − 50 − 20 = 430.
            Assert.Equal("Submitted", admin.Json("/Purchase/UpdateSPPOInvoice", Invoice(po, taxDca, basic: "500", tax: "0").Append(("InvoiceNo", inv)).ToArray())
                .GetProperty("success").GetString());
            Assert.Contains("<td>430.00</td>", chief.Page("/Purchase/VerifySPPOInvoiceGrid"));
        }
        finally
        {
            Levels(298);
        }
    }

    /// <summary>
    /// Raises a supplier PO at 90 a unit against a standard price of 100; expire sets the PO's
    /// expiry date. Returns the PO number, or the refusal message.
    /// </summary>
    private static string SavePo(Site site, string indent, string line, string item, string vendor, string qty, string expire = "2030-01-01") =>
        site.Json("/Purchase/SaveSupplierPO", ("IndentNo", indent), ("VendorCode", vendor), ("PaymentType", "Direct"), ("Indentlistids", line), ("Itemcodes", item),
            ("POQtys", qty), ("Purchaseprices", "90"), ("Standardprices", "100"), ("POExpireDate", expire), ("Remarks", "Delivery at site")).GetProperty("Response").GetString();

    [Fact]
    public void SupplierPoBuysPartOfAnIndentWithinBudgetAndIsApproved()
    {
        var admin = SignedIn(100);
        string dca = Purchase.Budget("CC-02", 700), item = Purchase.Item(100, dca), vendor = Purchase.Vendor("Supplier");
        var (indent, line) = Purchase.ActiveIndent("CC-02", item, 10);
        string form = admin.Page("/Purchase/SupplierPOCreation");
        Assert.Contains(indent, form);
        Assert.Contains(vendor, form);
        // Before any PO exists, the indent line shows 10 requested and 10 still open.
        Assert.Contains("<td>10.000</td><td>10.000</td>", admin.Page("/Purchase/GetSupplerPOGridData?IndentNo=" + Uri.EscapeDataString(indent)));
        var part = admin.Json("/Purchase/CheckIfPartIndentExistForIndentNo", ("IndentNo", indent));
        Assert.True(part.GetProperty("QtyExist").GetBoolean());
        Assert.False(part.GetProperty("POExist").GetBoolean());
        // 8 × 90 = 720 is above the 700 budget, and 11 units is above the indent's 10.
        Assert.Equal("Insufficient budget for " + dca, admin.Json("/Purchase/CheckBudgetForSupplierPO", ("IndentNo", indent), ("Itemcodes", item), ("POQtys", "8"), ("Purchaseprices", "90"))
            .GetProperty("Response").GetString());
        Assert.Equal("PO quantity exceeds the indent quantity of " + item, SavePo(admin, indent, line, item, vendor, "11"));
        Levels(300, 102);
        try
        {
            // 6 × 90 = 540 fits the budget. Approval leaves 700 − 540 = 160 in the budget and 10 −
            // 6 = 4 units open on the indent.
            string po = SavePo(admin, indent, line, item, vendor, "6");
            Assert.StartsWith("PO/CC-02/", po);
            Assert.True(admin.Json("/Purchase/CheckIfPartIndentExistForIndentNo", ("IndentNo", indent)).GetProperty("POExist").GetBoolean());
            var chief = SignedIn(102);
            Assert.Contains("VerifySupplierPOGrid", chief.Page("/Purchase/VerifySupplierPO"));
            string view = chief.Page(Purchase.Link(chief.Page("/Purchase/VerifySupplierPOGrid"), po));
            Assert.Contains("Total: 540.00", view);
            Assert.Contains("<li>Delivery at site</li>", view);
            Assert.Equal("Active", chief.Json("/Purchase/ApproveSupplierPO", ("PONo", po), ("Action", "Approved")).GetProperty("Result").GetString());
            Assert.Equal(160m, Purchase.BudgetLeft("CC-02", dca));
            Assert.Contains(po, admin.Page("/Purchase/GetPreviousePODetails?Itemcode=" + item));
            Assert.Contains("<td>10.000</td><td>4.000</td>", admin.Page("/Purchase/GetSupplerPOGridData?IndentNo=" + Uri.EscapeDataString(indent)));
            // Cancelling the indent clears its open quantity, so the indent leaves the PO creation
            // list.
            Assert.Equal("Cancelled", admin.Json("/Purchase/CancelIndent", ("IndentNo", indent)).GetProperty("Response").GetString());
            Assert.False(admin.Json("/Purchase/CheckIfPartIndentExistForIndentNo", ("IndentNo", indent)).GetProperty("QtyExist").GetBoolean());
            Assert.DoesNotContain(indent, admin.Page("/Purchase/SupplierPOCreation"));
        }
        finally
        {
            Levels(300);
        }
    }

    [Fact]
    public void RejectedSupplierPoFreesTheIndentAndAnExpiringPoIsExtended()
    {
        var admin = SignedIn(100);
        string dca = Purchase.Budget("CC-03", 5000), item = Purchase.Item(100, dca), vendor = Purchase.Vendor("Supplier");
        var (indent, line) = Purchase.ActiveIndent("CC-03", item, 10);
        Levels(300, 102);
        try
        {
            string po = SavePo(admin, indent, line, item, vendor, "10");
            // Rejection frees the 10 units, so the indent again has open quantity for the next PO.
            Assert.Equal("Rejected", SignedIn(102).Json("/Purchase/ApproveSupplierPO", ("PONo", po), ("Action", "Rejected")).GetProperty("Result").GetString());
            Assert.True(admin.Json("/Purchase/CheckIfPartIndentExistForIndentNo", ("IndentNo", indent)).GetProperty("QtyExist").GetBoolean());
        }
        finally
        {
            Levels(300);
        }
        // A PO that expires today appears in the transit days list. Extending it by 5 days takes
        // it off that list.
        string expiring = SavePo(admin, indent, line, item, vendor, "10", DateTime.Today.ToString("yyyy-MM-dd"));
        Assert.Contains("TransitDaysGrid", admin.Page("/Purchase/TransitDays"));
        Assert.Contains(expiring, admin.Page(Purchase.Link(admin.Page("/Purchase/TransitDaysGrid"), expiring)));
        Assert.Equal("Extended", admin.Json("/Purchase/SaveTransitDays", ("PONO", expiring), ("NoofExtendDays", "5")).GetProperty("Data").GetString());
        Assert.DoesNotContain(expiring, admin.Page("/Purchase/TransitDaysGrid"));
    }
}
