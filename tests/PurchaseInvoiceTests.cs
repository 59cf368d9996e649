/*
 * Tests the supplier invoice raised on a material receipt (MRR). A helper builds an active indent,
 * a supplier PO and a receipt of 10 units at 90. The test then books the invoice with GST, a
 * transport charge and a deduction. A chief's approval leaves the net amount as the invoice
 * balance and uses up the transport head's budget.
 */
namespace LanroMex.Tests;

public class PurchaseInvoiceTests
{
    /// <summary>A vendor MRR of 10 of a new item at 90 (HSN with 9/9/18% GST) on an approved supplier PO; returns the MRR, item and vendor.</summary>
    private static (string Mrr, string Item, string Vendor, string Dca) ReceivedMrr(Site admin)
    {
        string dca = Purchase.Budget("CC-02", 5000), item = Purchase.Item(100, dca), vendor = Purchase.Vendor("Supplier"), hsn = "H" + Purchase.Code(7);
        Db.Execute("insert into hsns (category, hsncode, cgstrate, sgstrate, igstrate, status) values ('Goods', @h, '9', '9', '18', 'Active')", ("h", hsn));
        Db.Execute("update itemcodes set hsncode = @h where itemcode = @i", ("h", hsn), ("i", item));
        Db.Execute("insert into vendorgst (vendorcode, statename, taxno) values (@v, 'Maharashtra', '27VEND1234A1Z5')", ("v", vendor));
        var (indent, line) = Purchase.ActiveIndent("CC-02", item, 10);
        // Both the PO and the receipt steps are set with single-number Levels calls, so the
        // receipt is saved on the PO with no approval in between.
        Levels(300);
        Levels(302);
        string po = admin.Json("/Purchase/SaveSupplierPO", ("IndentNo", indent), ("VendorCode", vendor), ("Indentlistids", line), ("Itemcodes", item), ("POQtys", "10"),
            ("Purchaseprices", "90"), ("Standardprices", "100")).GetProperty("Response").GetString();
        string mrr = admin.Json("/Purchase/SaveVendorTransferReciept", ("Pono", po), ("ItemCodes", item), ("Basics", "90"), ("RaisedQtys", "10"), ("RecievedQtys", "10"))
            .GetProperty("result").GetString();
        return (mrr, item, vendor, dca);
    }

    [Fact]
    public void SupplierInvoiceOnAnMrrCarriesItsGstAndIsLeftToPayWhenApproved()
    {
        var admin = SignedIn(100);
        var (mrr, item, vendor, _) = ReceivedMrr(admin);
        // The firm's GST number is inserted only when it is missing, because the taxes table
        // persists between runs.
        Db.Execute("insert into taxes (taxtype, moid, taxno, status) select 'GST', 120, '27FIRM1234A1Z5', 'Active' where not exists (select 1 from taxes where taxno = '27FIRM1234A1Z5')");
        Assert.Contains(mrr, admin.Page("/Purchase/SupplierPOInvoice"));
        var details = admin.Json("/Purchase/GetVendorDetailsbyMRR", ("MRRNo", mrr));
        Assert.Equal("CC-02", details.GetProperty("CCCode").GetString());
        Assert.Contains("27VEND1234A1Z5", details.GetProperty("vendorTaxlist").ToString());
        Assert.Contains("27FIRM1234A1Z5", admin.Json("/Purchase/GetCompanyGSTNos", ("Taxtype", "GST")).ToString());
        // Both GST numbers start with 27, and the grid reports intra-state tax: 9% of 10 × 90 =
        // 900 is 81.00 each for CGST and SGST.
        string grid = admin.Page($"/Purchase/GetItemsbyMRRNo?Gstno=27FIRM&Vendorgstno=27VEND&Mrrno={Uri.EscapeDataString(mrr)}&VendorType=Supplier");
        Assert.Contains("CGST 81.00, SGST 81.00", grid);
        Assert.Contains("(intra-state)", grid);
        string transportDca = Purchase.Budget("CC-02", 20);
        // The transport head has a budget of 20, so a transport charge of 50 is refused.
        Assert.Equal("Insufficient budget for " + transportDca, admin.Json("/Purchase/CheckSuppleirInvoiceBudget", ("MRR", mrr), ("TransportDCA", transportDca), ("TransportAmount", "50"))
            .GetProperty("result").GetString());
        Levels(308, 102);
        try
        {
            // The net works out as 900 + 81 + 81 + 20 transport − 10 deduction = 1072.00.
            string inv = admin.Json("/Purchase/SaveSupplierPOInvoice", ("MRR", mrr), ("InvoiceNo", "B-77"), ("InvoiceDate", "2026-06-01"), ("Itemids", item), ("ItemAmts", "900"),
                ("CGSTpercents", "9"), ("SGSTpercents", "9"), ("IGSTpercents", "0"), ("TransportDCA", transportDca), ("TransportAmount", "20"),
                ("Deductiondcas", transportDca), ("Deductionamounts", "10")).GetProperty("result").GetString();
            Assert.StartsWith("SINV/", inv);
            Assert.DoesNotContain(mrr, admin.Page("/Purchase/SupplierPOInvoice"));
            var chief = SignedIn(102);
            Assert.Contains("VerifySupplierInvoiceGrid", chief.Page("/Purchase/VerifySupplierInvoice"));
            string view = chief.Page(Purchase.Link(chief.Page("/Purchase/VerifySupplierInvoiceGrid"), inv));
            Assert.Contains("<td>Net</td><td>1072.00</td>", view);
            // Approval leaves 1072 to pay on the invoice and uses up all 20 of the transport
            // budget.
            Assert.Equal("Active", chief.Json("/Purchase/ApproveSupplierInvoice", ("InvoiceNo", inv), ("Action", "Approved")).GetProperty("Data").GetString());
            Assert.Equal(1072m, (decimal)Db.Scalar("select balance from supplierinvoices where invoiceno = @i", ("i", inv)));
            Assert.Equal(0m, Purchase.BudgetLeft("CC-02", transportDca));
        }
        finally
        {
            Levels(308);
        }
    }
}
