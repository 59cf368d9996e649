/*
 * Drives the purchase module's vendor-payment and employee-asset screens as signed-in users,
 * seeding rows directly through Db and then checking pages, JSON replies and table values. Most
 * tests follow the same order: they call Levels(n, 102) before a try, a user saves an entry, a
 * user from SignedIn(102) finds its reference number in a verify grid through Purchase.Link and
 * approves it, and finally Levels(n) is called alone. Balances are read straight from sppoinvoices
 * or stock, so a test can show an amount is untouched while an entry is pending and reduced only
 * after approval.
 */
namespace LanroMex.Tests;

public class PurchasePaymentTests
{
    /// <summary>An approved service invoice of net 1000 with retention 50 on an approved PO of a new vendor; returns vendor, PO and invoice.</summary>
    private static (string Vendor, string Po, string Invoice) ApprovedInvoice()
    {
        string vendor = Purchase.Vendor(), po = "SPPO/T/" + Purchase.Code(6), inv = "SPINV/T" + Purchase.Code(6);
        // The PO is stored as Active on CC-02 with totalvalue 2000 and balance 1000.
        Db.Execute("insert into sppos (sppono, vendorcode, cccode, dcacode, totalvalue, balance, status) values (@p, @v, 'CC-02', 'D', 2000, 1000, 'Active')", ("p", po), ("v", vendor));
        // The invoice's balance starts equal to its netamount and its retentionbalance equal to
        // its retention, so every remainder asserted below is measured from 1000 or 50; the basic
        // value of 1050 is net plus retention.
        Db.Execute(@"insert into sppoinvoices (invoiceno, sppono, vendorcode, cccode, sppoinvoiceno, sppobasicvalue, netamount, retention, balance, retentionbalance, status)
                     values (@i, @p, @v, 'CC-02', 'VB-1', 1050, 1000, 50, 1000, 50, 'Active')", ("i", inv), ("p", po), ("v", vendor));
        return (vendor, po, inv);
    }

    /// <summary>
    /// The column name is written into the query text because it cannot be a parameter; callers
    /// pass only balance or retentionbalance, and only the invoice number is bound.
    /// </summary>
    private static decimal Balance(string inv, string column = "balance") =>
        (decimal)Db.Scalar($"select {column} from sppoinvoices where invoiceno = @i", ("i", inv));

    [Fact]
    public void InvoicePaidByBankWaitsAndComesOffTheBalanceWhenApproved()
    {
        var admin = SignedIn(100);
        var (vendor, po, inv) = ApprovedInvoice();
        string bank = "Bank " + Purchase.Code(6);
        // The id comes back through the returning clause and is sent as BankId in Pay, while
        // account '0001' is what the pay-details grid is expected to show next to the bank name.
        string bankId = Db.Scalar("insert into bankdetails (bankname, accountno) values (@b, '0001') returning bankid", ("b", bank)).ToString();
        Assert.Contains("Vendor payments (Bank)", admin.Page("/Purchase/SPPOPayments"));
        // Four payment types are expected for a Service Provider vendor.
        Assert.Equal(4, admin.Json("/Purchase/GetSPPOPaymentType", ("VendorType", "Service Provider")).GetArrayLength());
        Assert.Contains(vendor, admin.Json("/Purchase/GetSPPOPaymentVendor", ("VendorType", "Service Provider"), ("PaymentType", "Invoice")).ToString());
        Assert.Contains(po, admin.Json("/Purchase/GetPOForPayment", ("VendorCode", vendor), ("VendorType", "Service Provider"), ("PaymentType", "Invoice")).ToString());
        // The PO number is URL-escaped because it contains slashes.
        string grid = admin.Page($"/Purchase/VendorInvoicePayGrid?VendorCode={vendor}&PONo={Uri.EscapeDataString(po)}&PayType=Invoice&VendorName=x&Vendortype=Service%20Provider&polength=1&Transtype=Bank");
        Assert.Contains($"<td>{inv}</td>", grid);
        // 1000.00 is the seeded invoice balance.
        Assert.Contains("<td>1000.00</td>", grid);
        // No deduction lines are seeded for this invoice, so the deduction grid totals 0.
        Assert.Contains("Total 0", admin.Page("/Purchase/GetVendorInvoiceTaxDeductionGrid?InvoiceNo=" + Uri.EscapeDataString(inv)));
        Assert.Contains(bank + " 0001", admin.Page($"/Purchase/VendorPayDetailsGrid?VendorName={vendor}&Paymenttype=Invoice&VendorType=Service%20Provider&Maxinvdate=&Transtype=Bank"));
        (string, string)[] Pay(string amount) => new[] { ("InvoiceNos", inv), ("PONumber", po), ("TransactionDate", "05-Jun-2026"), ("BankId", bankId), ("BankName", bank),
            ("ModeofPay", "Cheque"), ("Number", "000123"), ("TransactionAmount", amount), ("Remarks", "part"), ("Paytype", "Invoice"), ("VendorType", "Service Provider"),
            ("BankorCash", "Bank"), ("VendorCode", vendor) };
        // 1200 is more than the balance of 1000, so the save is refused before any approval levels
        // are set.
        Assert.Equal("Amount exceeds the balance", admin.Json("/Purchase/SaveNewSPPOInvoiceBankPayment", Pay("1200")).GetProperty("Message").GetString());
        Levels(310, 102);
        try
        {
            // The Message of a successful save carries the new reference number.
            string refno = admin.Json("/Purchase/SaveNewSPPOInvoiceBankPayment", Pay("600")).GetProperty("Message").GetString();
            Assert.StartsWith("VP/", refno);
            var chief = SignedIn(102);
            Assert.Contains("VerifyVendorPaymentGrid", chief.Page("/Purchase/VerifyVendorPayment?Paytype=Invoice"));
            string view = chief.Page(Purchase.Link(chief.Page("/Purchase/VerifyVendorPaymentGrid"), refno));
            Assert.Contains("<li>part</li>", view);
            Assert.Contains("<td>600.00</td>", view);
            // While the payment waits for approval the invoice balance is still 1000.
            Assert.Equal(1000m, Balance(inv));
            Assert.Equal("Active", chief.Json("/Purchase/ApproveVendorPayment", ("TransactionRefNo", refno), ("Action", "Approved"), ("PaymentType", "Invoice"), ("TransactionType", "Bank"))
                .GetProperty("Response").GetString());
            // After approval 600 comes off: 1000 - 600 = 400.
            Assert.Equal(400m, Balance(inv));
        }
        finally
        {
            // Runs whether or not an assertion above fails.
            Levels(310);
        }
    }

    [Fact]
    public void SiteRolePaysRetentionInCashAndAdvancesOnAPo()
    {
        // This test signs in with SignedIn(104) and expects the cash variant of the payments page.
        var site = SignedIn(104);
        var (vendor, po, inv) = ApprovedInvoice();
        // No approval step follows in this test; each balance below is checked straight after its
        // save.
        Levels(310);
        Assert.Contains("Vendor payments (Cash)", site.Page("/Purchase/SPPOPayments"));
        Assert.Contains(inv, site.Page($"/Purchase/VendorRetentionPayGrid?VendorCode={vendor}&PONo={Uri.EscapeDataString(po)}&PayType=Retention&VendorName=x&Vendortype=Service%20Provider&Transtype=Cash"));
        // The hold and advance grids are joined, so the header only has to appear in one of them.
        Assert.Contains("<th>Invoice</th>", site.Page($"/Purchase/VendorHoldPayGrid?VendorCode={vendor}&PONo={Uri.EscapeDataString(po)}&PayType=Hold&VendorName=x&Vendortype=Service%20Provider&Transtype=Cash")
            + site.Page($"/Purchase/VendorAdvancePayGrid?VendorCode={vendor}&PONo={Uri.EscapeDataString(po)}&PayType=Advance&VendorName=x&Vendortype=Service%20Provider&Transtype=Cash"));
        Assert.Contains("Self Debit", site.Page($"/Purchase/VendorPayDetailsGrid?VendorName={vendor}&Paymenttype=Retention&VendorType=Service%20Provider&Maxinvdate=&Transtype=Cash"));
        // Single throws unless exactly one cash row comes back for CC-02; the amount arrives as a
        // string and is parsed.
        decimal Cash() => decimal.Parse(site.Json("/Accounts/GetCCCash", ("Cashcc", "CC-02")).EnumerateArray().Single().GetProperty("CCAmount").GetString());
        // Read before the payment so the drop can be measured.
        decimal cash = Cash();
        Assert.StartsWith("VP/", site.Json("/Purchase/SaveNewSPPORetentionCashPayment", ("InvoiceNos", inv), ("PONumber", po), ("TransactionDate", "05-Jun-2026"), ("TransactionAmount", "50"),
            ("Paytype", "Retention"), ("VendorType", "Service Provider"), ("BankorCash", "Cash"), ("VendorCode", vendor), ("CCCode", "CC-02"), ("CashTransMode", "1"))
            .GetProperty("Data").GetString());
        // The whole retention of 50 is paid, so retentionbalance goes from 50 to 0.
        Assert.Equal(0m, Balance(inv, "retentionbalance"));
        // The cash held for CC-02 falls by the 50 paid.
        Assert.Equal(cash - 50, Cash());
        // A retention payment leaves the net balance of 1000 untouched.
        Assert.Equal(1000m, Balance(inv));
        Assert.Contains(po, site.Json("/Purchase/GetPOForCashPayment", ("VendorCode", vendor), ("VendorType", "Service Provider"), ("CCCode", "CC-02"), ("Paymenttype", "Advance")).ToString());
        // The advance of 300 is paid on the PO alone, with no invoice, and only its VP/ reference
        // is checked.
        Assert.StartsWith("VP/", site.Json("/Purchase/SaveNewSPPOAdvanceCashPayment", ("PONumber", po), ("TransactionDate", "05-Jun-2026"), ("TransactionAmount", "300"),
            ("Paytype", "Advance"), ("VendorType", "Service Provider"), ("BankorCash", "Cash"), ("VendorCode", vendor), ("CCCode", "CC-02"), ("CashTransMode", "1"))
            .GetProperty("Data").GetString());
    }

    [Fact]
    public void TdsWithheldOnInvoicesIsRemittedWhenApproved()
    {
        var admin = SignedIn(100);
        var (vendor, _, inv) = ApprovedInvoice();
        // The vendor gets TDS code 194C and a PAN built from its own code, which the TDS screens
        // below look up.
        Db.Execute("update vendors set tdscode = '194C', panno = 'PAN' || @v where vendorcode = @v", ("v", vendor));
        // A 100 TDS deduction on the invoice; its line id is what the TDS screens list and pay
        // against.
        string line = Db.Scalar("insert into sppoinvoicelines (invoiceno, kind, taxtype, amount) values (@i, 'Deduction', 'TDS', 100) returning lineid", ("i", inv)).ToString();
        string page = admin.Page("/Purchase/VendorTDSPayment");
        Assert.Contains("194C", page);
        // Searching only from id="tdsPay" onward checks that the CostCenter field comes after that
        // element; if the id is missing, IndexOf gives -1 and the slice throws.
        Assert.Contains("name=\"CostCenter\"", page[page.IndexOf("id=\"tdsPay\"")..]);
        string report = admin.Page("/Purchase/VendorTDSPaymentGrid?CCVal=Select%20All&Catid=194C&FromDate=&ToDate=&Type=&ItSdca=");
        Assert.Contains($"<td>{line}</td><td>{inv}</td>", report);
        // 150 is more than the 100 withheld, so the budget check refuses it.
        Assert.Equal("Amount exceeds the TDS balance", admin.Json("/Purchase/CheckTDSbudget", ("Ids", line), ("Amounts", "150")).GetProperty("Message").GetString());
        Levels(312, 102);
        try
        {
            // 60 of the 100 is remitted from CC-02.
            string refno = admin.Json("/Purchase/SaveTDSPayment", ("Ids", line), ("Amounts", "60"), ("CostCenter", "CC-02"), ("ModeofPay", "RTGS/E-Trans"), ("TransactionDate", "2026-06-30"))
                .GetProperty("Message").GetString();
            Assert.StartsWith("TDS/", refno);
            var chief = SignedIn(102);
            Assert.Contains("VerifyTDSPaymentGrid", chief.Page("/Purchase/VerifyTDSPayment"));
            string grid = chief.Page("/Purchase/VerifyTDSPaymentGrid");
            Assert.Contains($"<td>{refno}</td><td>CC-02</td>", grid);
            Assert.Contains(inv, chief.Page(Purchase.Link(grid, refno)));
            Assert.Equal("Active", chief.Json("/Purchase/ApproveTDSPayment", ("TransactionRefNo", refno), ("Action", "Approved"), ("Remarks", "paid")).GetProperty("Message").GetString());
            // After approval the CC-02 report ends the row with the remaining 100 - 60 = 40.
            Assert.Contains("<td>40.00</td></tr>", admin.Page("/Purchase/VendorTDSPaymentGrid?CCVal=CC-02&Catid=0&FromDate=&ToDate=&Type=&ItSdca="));
        }
        finally
        {
            Levels(312);
        }
    }

    [Fact]
    public void AssetsAreAllocatedFromStockAndTakenBack()
    {
        var admin = SignedIn(100);
        string item = Purchase.Item(500), user = Db.NewUser(106);
        // The employee id is read as text because it is sent as a form value below.
        string emp = Db.Scalar("select userid::text from employees where username = @u", ("u", user)).ToString();
        // Two units in stock: enough for exactly two allocation lines.
        Db.Execute("insert into stock (cc_code, itemcode, quantity) values ('CC-02', @i, 2)", ("i", item));
        Assert.Contains(user, admin.Page("/Purchase/EmployeeAssetAllocation"));
        Assert.Contains(item, admin.Json("/Purchase/AutoCompleteEmpAsset", ("prefix", item), ("CCCode", "CC-02")).ToString());
        (string, string)[] Line() => new[] { ("Employeeid", emp), ("ItemCode", item), ("EmpCCCode", "CC-02"), ("Validfrom", "2026-04-01") };
        // The first two saves use both units; the third is refused even though the stock row is
        // only checked for a change after approval.
        Assert.Equal("Saved", admin.Json("/Purchase/SaveAssetItems", Line()).GetProperty("Message").GetString());
        Assert.Equal("Saved", admin.Json("/Purchase/SaveAssetItems", Line()).GetProperty("Message").GetString());
        Assert.Equal("Insufficient stock", admin.Json("/Purchase/SaveAssetItems", Line()).GetProperty("Message").GetString());
        Assert.Contains(item, admin.Page("/Purchase/ViewemployeeAssetitemsDetails?EmpRefno=" + emp));
        // Allocation and deallocation each take a level with 102 before the try.
        Levels(314, 102);
        Levels(316, 102);
        try
        {
            // The Message carries the allocation reference used by the verify screens.
            string allocation = admin.Json("/Purchase/SaveEmployeeAssets", ("Employeeid", emp), ("AllocationRemarks", "site kit")).GetProperty("Message").GetString();
            var chief = SignedIn(102);
            Assert.Contains("VerifyEmployeeAssetAllocationGrid", chief.Page("/Purchase/VerifyEmployeeAssetAllocation"));
            Assert.Contains(allocation, chief.Page(Purchase.Link(chief.Page("/Purchase/VerifyEmployeeAssetAllocationGrid"), allocation)));
            Assert.Contains(item, chief.Page("/Purchase/ViewemployeeAssetitemsDetailsVerify?AllocationRefno=" + Uri.EscapeDataString(allocation)));
            Assert.Equal("Active", chief.Json("/Purchase/ApproveAssetAllocation", ("AllocationRefno", allocation), ("Appstatus", "Approved"), ("Empid", emp)).GetProperty("Message").GetString());
            // Approval of both lines takes the stock from 2 to 0.
            Assert.Equal(0m, (decimal)Db.Scalar("select quantity from stock where cc_code = 'CC-02' and itemcode = @i", ("i", item)));

            Assert.Contains(user, admin.Page("/Purchase/EmployeeAssetDeAllocation"));
            // The first numeric cell on the deallocation details page is taken as the row id to
            // return.
            string rid = System.Text.RegularExpressions.Regex.Match(admin.Page("/Purchase/ViewemployeeAssetDeitemsDetails?EmpRefno=" + emp), @"<td>(\d+)</td>").Groups[1].Value;
            string back = admin.Json("/Purchase/SaveEmployeeAssetsDeAllocation", ("Employeeid", emp), ("Rid", rid), ("DeAllocationRemarks", "left site")).GetProperty("Message").GetString();
            Assert.Contains("VerifyEmployeeAssetDeAllocationGrid", chief.Page("/Purchase/VerifyEmployeeAssetDeAllocation"));
            Assert.Contains(back, chief.Page(Purchase.Link(chief.Page("/Purchase/VerifyEmployeeAssetDeAllocationGrid"), back)));
            Assert.Contains(item, chief.Page("/Purchase/ViewempAssetDeAllocationitemsDetailsverify?DeallocationRefno=" + Uri.EscapeDataString(back)));
            Assert.Equal("Active", chief.Json("/Purchase/ApproveAssetDeAllocation", ("DeAllocationRefno", back), ("Appstatus", "Approved"), ("Empid", emp)).GetProperty("Message").GetString());
            // One allocated row is handed back, so the stock goes from 0 to 1.
            Assert.Equal(1m, (decimal)Db.Scalar("select quantity from stock where cc_code = 'CC-02' and itemcode = @i", ("i", item)));
            Assert.Contains("Allocation", admin.Page("/Purchase/AssetAllocationandDeAllocationReport"));
            Assert.Contains(user, admin.Json("/Purchase/GetEmployeeDetails", ("id", user)).ToString());
            // Type=2 lists the deallocation reference while Type=1 does not.
            Assert.Contains(back, admin.Page($"/Purchase/ViewemployeeitemsDetails?EmpRefno={emp}&Type=2"));
            Assert.DoesNotContain(back, admin.Page($"/Purchase/ViewemployeeitemsDetails?EmpRefno={emp}&Type=1"));
        }
        finally
        {
            // Runs whether or not an assertion above fails; each level set before the try is
            // called again with its first argument alone.
            Levels(314);
            Levels(316);
        }
    }

    [Fact]
    public void TermLoanAgencyPaysAnInvoiceForTheFirm()
    {
        var admin = SignedIn(100);
        var (vendor, po, inv) = ApprovedInvoice();
        string loan = "TL-" + Purchase.Code(6), agency = "TLA-" + Purchase.Code(6);
        // The agency and the loan that names it are inserted directly, so no screen is involved in
        // setting them up.
        Db.Execute("insert into termloanagencies (agencyid, agencyname, status) values (@a, 'Agency ' || @a, 'Active')", ("a", agency));
        Db.Execute("insert into termloans (loanno, agencyno) values (@l, @a)", ("l", loan), ("a", agency));
        Levels(310);
        // With Transtype ThirdParty the pay-details grid lists the term loan as a source of
        // payment.
        Assert.Contains(loan, admin.Page($"/Purchase/VendorPayDetailsGrid?VendorName={vendor}&Paymenttype=Invoice&VendorType=Service%20Provider&Maxinvdate=&Transtype=ThirdParty"));
        Assert.Contains("Agency " + agency, admin.Json("/Purchase/GetAgencybyTermloan", ("Loanno", loan)).ToString());
        // The agency pays the full 1000 for the vendor with no approval step.
        Assert.StartsWith("VP/", admin.Json("/Purchase/SaveThirpartyInvPayment", ("InvoiceNos", inv), ("PONumber", po), ("TransactionDate", "05-Jun-2026"), ("LoanNo", loan),
            ("Agency", agency), ("TransactionAmount", "1000"), ("VendorType", "Service Provider"), ("VendorCode", vendor)).GetProperty("Data").GetString());
        // The full payment takes the balance from 1000 to 0.
        Assert.Equal(0m, Balance(inv));
    }
}
