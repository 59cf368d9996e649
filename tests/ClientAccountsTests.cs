/*
 * Drives the client accounts screens end to end through signed-in sessions, checking pages and
 * JSON answers. Helpers insert parties, account heads, active POs and invoices straight into the
 * database under fresh codes, so no test depends on rows another test made. Each workflow test
 * calls Levels with a module number and approver ids, submits a record as the session signed in as
 * 100, and has approvers open it from their grid and decide through Decide. It then checks the
 * record's effect on lookups and view pages. Retention and hold releases share one body, Release,
 * which takes the screen and endpoint names as arguments.
 */
using System.Text.Json;
using System.Text.RegularExpressions;

namespace LanroMex.Tests;

public class ClientAccountsTests
{
    /// <summary>
    /// Appends the first 8 of the 32 hex digits of a new GUID, so Code("PO") gives a 10-character
    /// code that differs on every call and never clashes with rows left from earlier runs.
    /// </summary>
    private static string Code(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    /// <summary>A client with a sub-client, a 'Plant' cost centre and a bank account (the tables of other areas).</summary>
    private record Parties(string Client, string Sub, string CC, string Bank, int BankId);

    /// <summary>
    /// Inserts a client, its sub-client, a 'Performing'/'Plant' cost centre and a bank row whose
    /// name and account number are both the bank code. It returns the codes together with the
    /// generated bank id.
    /// </summary>
    private static Parties Arrange()
    {
        // BankId starts at 0 only until the insert below returns the real key. The bank code keeps
        // its trailing space, so the option text matched later reads "Bank xxxxxxxx".
        var p = new Parties(Code("CL"), Code("SC"), Code("CC"), Code("Bank "), 0);
        Db.Execute("insert into clients (client_code, client_name) values (@c, 'Client ' || @c)", ("c", p.Client));
        Db.Execute("insert into subclients (clientcode, subclientcode, branch) values (@c, @s, 'Branch')", ("c", p.Client), ("s", p.Sub));
        Db.Execute("insert into costcenters (cc_code, cc_name, cc_type, cc_subtype, ccinchargename) values (@c, 'Site ' || @c, 'Performing', 'Plant', 'Head ' || @c)", ("c", p.CC));
        // The returning clause hands back the generated key as the scalar, and the cast assumes it
        // comes back as an int.
        int bank = (int)Db.Scalar("insert into bankdetails (bankname, accountno) values (@b, @b) returning bankid", ("b", p.Bank));
        // A with-expression copies the record, changing only BankId.
        return p with { BankId = bank };
    }

    /// <summary>An account head with one sub account head (the tables of the DCA area).</summary>
    private static (string Dca, string Sub) Dca()
    {
        // Item1 is the head code and Item2 the sub code; the tuple converts to the named (Dca,
        // Sub) return type.
        var d = (Code("D"), Code("S"));
        Db.Execute("insert into dcas (dcacode, dcaname) values (@d, 'Head ' || @d)", ("d", d.Item1));
        // Insert-select looks up the head's generated dcaid by its code, so the sub head is linked
        // without reading the id back first.
        Db.Execute("insert into subdcas (dcaid, subdcacode, subdcaname) select dcaid, @s, 'Sub ' || @s from dcas where dcacode = @d", ("d", d.Item1), ("s", d.Item2));
        return d;
    }

    /// <summary>
    /// Puts a PO straight in as 'Active' with value 1000, GST 180 and total 1180, skipping
    /// approval. The amendment test sums onto these figures.
    /// </summary>
    private static string ActivePO(Parties p)
    {
        string po = Code("PO");
        Db.Execute("insert into clientpos (pono, costcenter, clientid, subclientid, povalue, gst, total, status) values (@po, @cc, @c, @s, 1000, 180, 1180, 'Active')",
            ("po", po), ("cc", p.CC), ("c", p.Client), ("s", p.Sub));
        return po;
    }

    /// <summary>
    /// Creates an active 'Plant' invoice dated 2026-04-01 with basic 500 and total 590. Retention
    /// and hold start at 0 unless given; Release passes 300 for both.
    /// </summary>
    private static string ActiveInvoice(Parties p, string po, decimal retention = 0, decimal hold = 0)
    {
        string inv = Code("INV");
        Db.Execute(@"insert into clientinvoices (clientinvoiceno, invoicetype, cccode, clientcode, subclientcode, ponumber, invoicedate, basicvalue, total, retentionbalance, holdbalance, status)
                     values (@i, 'Plant', @cc, @c, @s, @po, '2026-04-01', 500, 590, @r, @h, 'Active')",
            ("i", inv), ("cc", p.CC), ("c", p.Client), ("s", p.Sub), ("po", po), ("r", retention), ("h", hold));
        return inv;
    }

    /// <summary>The approver opens the record from its grid (the row holding text) and decides; returns the handler's answer.</summary>
    private static string Decide(Site approver, string grid, string text, string approve, string key, string value, string action)
    {
        // The grid is fetched as the approver, so it shows only what that user may decide on at
        // that moment.
        string page = approver.Page(grid);
        // Finds the cell holding exactly this text and then, lazily across line breaks, the first
        // href after it, which is the link on that row. The text is escaped so characters such as
        // '.' in codes match literally.
        var link = Regex.Match(page, "<td>" + Regex.Escape(text) + "</td>(?:.|\n)*?href=\"([^\"]*)\"");
        // The page is the failure message, so a missing row shows the grid that was actually
        // returned.
        Assert.True(link.Success, page);
        // The href is HTML-encoded, so &amp; is turned back into & before the link is followed.
        // Seeing "Decision" confirms the approver reached the form where a decision can be made.
        Assert.Contains("Decision", approver.Page(link.Groups[1].Value.Replace("&amp;", "&")));
        // Posts the record's key field, the action and a fixed approval note to the approve
        // endpoint.
        var answer = approver.Json(approve, (key, value), ("Action", action), ("ApprovalNote", "checked"));
        // Some handlers answer under "data" and others under "result"; "data" is used whenever it
        // is present. If "data" exists but is null, the result is null.
        return (answer.TryGetProperty("data", out var data) ? data : answer.GetProperty("result")).GetString();
    }

    /// <summary>
    /// Uses ToString rather than GetString so numeric properties such as DCAID come back as their
    /// text too.
    /// </summary>
    private static IEnumerable<string> Values(JsonElement list, string name) => list.EnumerateArray().Select(x => x.GetProperty(name).ToString());

    /// <summary>
    /// Form for a new PO on the arranged parties, running 2026-04-01 to 2027-03-31 with value 1000
    /// plus GST 180 equal to total 1180.
    /// </summary>
    private static (string, string)[] PO(Parties p, string po) =>
        new[] { ("CostCenter", p.CC), ("clientid", p.Client), ("subclientid", p.Sub), ("pono", po), ("postartdate", "2026-04-01"), ("pocompletiondate", "2027-03-31"),
                ("povalue", "1000"), ("gst", "180"), ("total", "1180"), ("Mobilizeadvance", "Yes"), ("rabill", "Monthly") };

    /// <summary>
    /// Every accounts screen and approval screen must appear in the menu paths of user 100 and open
    /// with an &lt;h2&gt; heading.
    /// </summary>
    [Fact]
    public void ClientAccountScreensOpenFromTheMenus()
    {
        var admin = SignedIn(100);
        var main = admin.Json("/Home/GetMenuItems").EnumerateArray().Select(m => m.GetProperty("Path").GetString()).ToArray();
        string[] mine = { "Accounts/ClientNewAndAmendPO", "Accounts/ClientInvoiceCreation", "Accounts/ClientRecievables", "Accounts/ClientAdvancePayment",
            "Accounts/ClientRetentionPayment?TransRefno=000", "Accounts/HoldPayment?TransRefno=000", "AccountsApproval/VerifyClientPO",
            "AccountsApproval/VerifyClientPOAmend", "AccountsApproval/VerifyClientInvoice", "AccountsApproval/VerifyClientRecievable",
            "AccountsApproval/VerifyAdvancePayment", "AccountsApproval/VerifyRetentionPayment", "AccountsApproval/VerifyHoldPayment" };
        // Except leaves any path missing from the menu, so an empty result means all thirteen are
        // listed.
        Assert.Empty(mine.Except(main));
        foreach (string path in mine)
            Assert.Contains("<h2>", admin.Page("/" + path));
        // User 106 must also be offered the hold payment approval screen.
        Assert.Contains("AccountsApproval/VerifyHoldPayment", SignedIn(106).Json("/Home/GetMenuItems").EnumerateArray().Select(m => m.GetProperty("Path").GetString()));
    }

    /// <summary>
    /// Two-level PO approval: 102 verifies first, 104 approves second, and the PO becomes
    /// selectable only after both.
    /// </summary>
    [Fact]
    public void NewClientPOWaitsAtEachLevelAndIsActiveWhenApproved()
    {
        var admin = SignedIn(100);
        var p = Arrange();
        Assert.Contains("Client POs", admin.Page("/Accounts/ClientNewAndAmendPO"));
        Assert.Contains("<option value=\"" + p.Client + "\">", admin.Page("/Accounts/AddNewClientPO"));
        Assert.Contains(p.Sub, Values(admin.Json("/Accounts/GetSubClientsbyClientID", ("clientcode", p.Client)), "SubClientCode"));
        // The ids after the module number are the sessions that decide below, chief (102) and then
        // sales (104), in that order.
        Levels(124, 102, 104);
        try
        {
            string po = Code("PO");
            Assert.True(admin.Json("/Accounts/SavePO", PO(p, po)).GetProperty("data").GetBoolean());
            // Saving the same PO number again must fail; operationstatus is false for the
            // duplicate.
            Assert.False(admin.Json("/Accounts/SaveNewPO", PO(p, po)).GetProperty("operationstatus").GetBoolean());
            var chief = SignedIn(102);
            var sales = SignedIn(104);
            Assert.Contains("Client POs waiting for approval", chief.Page("/AccountsApproval/VerifyClientPO"));
            // Sales sees nothing until the first level has acted, so the order of levels is
            // enforced.
            Assert.DoesNotContain(po, sales.Page("/AccountsApproval/VerifyClientPOGrid"));
            Assert.Equal("Verified", Decide(chief, "/AccountsApproval/VerifyClientPOGrid", po, "/AccountsApproval/ApproveClientPO", "pono", po, "Verified"));
            // Once verified, the record leaves the chief's grid.
            Assert.DoesNotContain(po, chief.Page("/AccountsApproval/VerifyClientPOGrid"));
            // A PO that is only verified is not yet offered for its cost centre.
            Assert.Empty(admin.Json("/Accounts/GetPobyCC", ("CCcode", p.CC)).EnumerateArray());
            Assert.Equal("Approved", Decide(sales, "/AccountsApproval/VerifyClientPOGrid", po, "/AccountsApproval/ApproveClientPO", "pono", po, "Approved"));
            Assert.Contains(po, Values(admin.Json("/Accounts/GetPobyCC", ("CCcode", p.CC)), "PONumber"));
            Assert.Contains("Client PO " + po + " (Active)", admin.Page("/AccountsApproval/VerifyClientPOView?PoNumber=" + po));
        }
        finally
        {
            // Inside finally, so this call runs even when an assertion above throws.
            Levels(124);
        }
    }

    /// <summary>
    /// A returned PO can be corrected and resubmitted, while a rejected one can neither be decided
    /// again, edited, nor offered.
    /// </summary>
    [Fact]
    public void ReturnedClientPOIsCorrectedAndWaitsAgainRejectedOneStaysOut()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        var p = Arrange();
        Levels(124, 102);
        try
        {
            string returned = Code("PO"), rejected = Code("PO");
            admin.Json("/Accounts/SavePO", PO(p, returned));
            admin.Json("/Accounts/SavePO", PO(p, rejected));
            Assert.Equal("Returned", Decide(chief, "/AccountsApproval/VerifyClientPOGrid", returned, "/AccountsApproval/ApproveClientPO", "pono", returned, "Returned"));
            // A returned PO's view offers resubmission to the creator.
            Assert.Contains("Submit again", admin.Page("/AccountsApproval/VerifyClientPOView?PoNumber=" + returned));
            // Correcting to 2000 plus GST 360 equal to 2360 puts it back in the chief's grid; the
            // view below shows these figures after approval.
            Assert.True(admin.Json("/AccountsApproval/UpdateClientPO", ("pono", returned), ("povalue", "2000"), ("gst", "360"), ("total", "2360")).GetProperty("data").GetBoolean());
            Assert.Equal("Approved", Decide(chief, "/AccountsApproval/VerifyClientPOGrid", returned, "/AccountsApproval/ApproveClientPO", "pono", returned, "Approved"));
            Assert.Contains("2000.00 / 360.00 / 2360.00", admin.Page("/AccountsApproval/VerifyClientPOView?PoNumber=" + returned));

            Assert.Equal("Rejected", Decide(chief, "/AccountsApproval/VerifyClientPOGrid", rejected, "/AccountsApproval/ApproveClientPO", "pono", rejected, "Rejected"));
            // Deciding again on a rejected PO returns null data rather than a status.
            Assert.Equal(JsonValueKind.Null, chief.Json("/AccountsApproval/ApproveClientPO", ("pono", rejected), ("Action", "Approved")).GetProperty("data").ValueKind);
            // Editing a rejected PO is refused.
            Assert.False(admin.Json("/AccountsApproval/UpdateClientPO", ("pono", rejected), ("povalue", "1")).GetProperty("data").GetBoolean());
            Assert.DoesNotContain(rejected, Values(admin.Json("/Accounts/GetPobyCC", ("CCcode", p.CC)), "PONumber"));
        }
        finally
        {
            Levels(124);
        }
    }

    /// <summary>
    /// Approved amendments add their value, GST and total onto the parent PO; a returned amendment
    /// is corrected and then counts with its new figures.
    /// </summary>
    [Fact]
    public void POAmendmentAddsToThePOWhenApprovedAndAReturnedOneIsCorrected()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        var p = Arrange();
        string po = ActivePO(p);
        // The amendment form lists the arranged cost centre, and the active PO is offered for it.
        Assert.Contains("<option value=\"" + p.CC + "\">", admin.Page("/Accounts/AddNewClientPOAmend"));
        Assert.Contains(po, Values(admin.Json("/Accounts/GetPobyCC", ("CCcode", p.CC)), "PONumber"));
        // Only one approval level, user 102, for this module.
        Levels(122, 102);
        try
        {
            (string, string)[] Amend(string no) => new[] { ("AmendCostCenter", p.CC), ("oldPONO", po), ("Amendpono", no), ("amendpocompletiondate", "2027-09-30"),
                ("Amendpovalue", "500"), ("Amendegst", "90"), ("Amendtotalvalue", "590") };
            // Two amendment numbers on the same PO: the first is approved straight away, the
            // second goes through return and correction.
            string first = Code("AM"), second = Code("AM");
            Assert.Equal("Submitted", admin.Json("/Accounts/SaveAmendPO", Amend(first)).GetProperty("data").GetString());
            Assert.Contains("PO amendments waiting for approval", chief.Page("/AccountsApproval/VerifyClientPOAmend"));
            Assert.Equal("Approved", Decide(chief, "/AccountsApproval/VerifyClientPOAmendGrid", first, "/AccountsApproval/ApproveClientPOAmend", "Amendpono", first, "Approved"));
            // 1000/180/1180 from ActivePO plus 500/90/590 from the first amendment gives 1500.00 /
            // 270.00 / 1770.00.
            Assert.Contains("1500.00 / 270.00 / 1770.00", admin.Page("/AccountsApproval/VerifyClientPOView?PoNumber=" + po));

            admin.Json("/Accounts/SaveAmendPO", Amend(second));
            // The second amendment's view already shows 1500.00, the PO value after the first
            // amendment.
            Assert.Contains("1500.00", chief.Page("/AccountsApproval/VerifyClientPOAmendView?AmendPoNumber=" + second));
            Assert.Equal("Returned", Decide(chief, "/AccountsApproval/VerifyClientPOAmendGrid", second, "/AccountsApproval/ApproveClientPOAmend", "Amendpono", second, "Returned"));
            // Correcting a returned amendment answers "Submitted" and sends it back to the grid.
            Assert.Equal("Submitted", admin.Json("/AccountsApproval/UpdateAmendPO", ("Amendpono", second), ("Amendpovalue", "100"), ("Amendegst", "18"), ("Amendtotalvalue", "118"))
                .GetProperty("data").GetString());
            Assert.Equal("Approved", Decide(chief, "/AccountsApproval/VerifyClientPOAmendGrid", second, "/AccountsApproval/ApproveClientPOAmend", "Amendpono", second, "Approved"));
            // Only the corrected figures are added: 1500+100, 270+18, 1770+118 give 1600.00 /
            // 288.00 / 1888.00. The returned 500/90/590 is not counted.
            Assert.Contains("1600.00 / 288.00 / 1888.00", admin.Page("/AccountsApproval/VerifyClientPOView?PoNumber=" + po));
        }
        finally
        {
            Levels(122);
        }
    }

    /// <summary>
    /// A client invoice is saved with one GST line and approved through one level. After a return
    /// and correction it becomes available to receivables.
    /// </summary>
    [Fact]
    public void ClientInvoiceWithItsTaxWaitsForApprovalAndAReturnedOneIsCorrected()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        var p = Arrange();
        string po = ActivePO(p), taxNo = Code("GSTIN");
        var (dca, sdca) = Dca();
        // The cross join with the two-row values list writes two tax rows on the same head and sub
        // head, a GST one and a TCS one of type 'General'. Both share the tax number and apply
        // from 2026-01-01.
        Db.Execute(@"insert into taxes (taxtype, moid, dcaid, taxfor, subdca, taxname, taxno, applicablefrom, status)
                     select t, 120, dcaid, dcacode, @s, n, @n, '2026-01-01', 'Active' from dcas, (values ('GST', 'GST'), ('General', 'TCS')) as x (t, n) where dcacode = @d",
            ("n", taxNo), ("s", sdca), ("d", dca));

        Assert.Contains("<option value=\"Plant\">Plant</option>", admin.Page("/Accounts/ClientInvoiceCreation"));
        Assert.Contains(p.CC, Values(admin.Json("/Accounts/GetCostCenterbySubType", ("SubType", "Plant")), "CC_Code"));
        Assert.Equal(new[] { p.Client }, Values(admin.Json("/Accounts/GetClientbyCostCenter", ("InvType", "Plant"), ("CcCode", p.CC)), "ClientCode"));
        Assert.Equal(new[] { p.Sub }, Values(admin.Json("/Accounts/GetSubClientsbyClient", ("InvType", "Plant"), ("CcCode", p.CC), ("Clientcode", p.Client)), "SubClientCode"));
        Assert.Equal(new[] { po }, Values(admin.Json("/Accounts/GetSubClientPOForInvoice", ("SubClient", p.Sub), ("CcCode", p.CC), ("Clientcode", p.Client)), "PONumber"));
        // Dated 2026-04-01 the invoice falls after the tax rows' 2026-01-01 start, so the head is
        // offered; dated 2025-04-01 it falls before, so the head is not.
        Assert.Contains(dca, Values(admin.Json("/Accounts/GetInvTaxDCA1", ("CcCode", p.CC), ("TaxType", "GST"), ("invdate", "2026-04-01")), "DCACode"));
        Assert.DoesNotContain(dca, Values(admin.Json("/Accounts/GetInvTaxDCA1", ("CcCode", p.CC), ("TaxType", "GST"), ("invdate", "2025-04-01")), "DCACode"));
        Assert.Equal(new[] { sdca }, Values(admin.Json("/Accounts/GetSubDCAbyDCA", ("DCACode", dca)), "SubDCACode"));
        Assert.Equal(new[] { taxNo }, Values(admin.Json("/Accounts/GetClientInvTaxNos", ("DCACode", dca), ("Taxtype", "GST")), "TaxNoName"));
        // The 'TCS' tax row is what lists the head among TCS heads.
        Assert.Contains(dca, Values(admin.Json("/Accounts/GetTCSDCASDCAS"), "TCSDCA"));
        Levels(1102, 102);
        try
        {
            string inv = Code("INV");
            (string, string)[] form = { ("InvoiceType", "Plant"), ("CCCode", p.CC), ("Clientcode", p.Client), ("SubClientcode", p.Sub), ("PONumber", po), ("ClientInvoiceNo", inv),
                ("RANO", "RA-1"), ("InvoiceDate", "2026-04-01"), ("BasicValue", "1000"), ("Total", "1180"), ("IsGstApplicable", "Yes"), ("Taxtypes", "GST"), ("Taxdcas", dca),
                ("Taxsdcas", sdca), ("Taxnos", taxNo), ("Taxamounts", "180") };
            Assert.True(admin.Json("/Accounts/SaveClientInvoiceCreation", form).GetProperty("operationstatus").GetBoolean());
            // Saving the same invoice number a second time is refused.
            Assert.False(admin.Json("/Accounts/SaveClientInvoiceCreation", form).GetProperty("operationstatus").GetBoolean());
            Assert.Contains("Client invoices waiting for approval", chief.Page("/AccountsApproval/VerifyClientInvoice"));
            // Single asserts exactly one tax line was stored for the invoice.
            var tax = chief.Json("/AccountsApproval/GetClientInvTaxDetailsbyInvno", ("InvNo", inv)).EnumerateArray().Single();
            Assert.Equal((sdca, "180.00"), (tax.GetProperty("SubDCACode").GetString(), tax.GetProperty("TaxValue").GetString()));

            Assert.Equal("Returned", Decide(chief, "/AccountsApproval/VerifyClientInvoiceGrid", inv, "/AccountsApproval/ApproveClientInvoice", "ClientInvoiceNo", inv, "Returned"));
            Assert.Contains("Submit again", admin.Page("/AccountsApproval/VerifyClientInvoiceView?InvNo=" + inv));
            // The correction sends only the invoice number and new basic value and total (1100 and
            // 1280); the tax line is left as saved.
            Assert.True(admin.Json("/AccountsApproval/UpdateClientInvoiceCreation", ("ClientInvoiceNo", inv), ("BasicValue", "1100"), ("Total", "1280")).GetProperty("data").GetBoolean());
            // Before approval the invoice is not offered to receivables for its cost centre and
            // PO.
            Assert.Empty(admin.Json("/Accounts/BindClientRec_InvoiceNumbers", ("CC", p.CC), ("PO", po)).EnumerateArray());
            Assert.Equal("Approved", Decide(chief, "/AccountsApproval/VerifyClientInvoiceGrid", inv, "/AccountsApproval/ApproveClientInvoice", "ClientInvoiceNo", inv, "Approved"));
            Assert.Equal(new[] { inv }, Values(admin.Json("/Accounts/BindClientRec_InvoiceNumbers", ("CC", p.CC), ("PO", po)), "ClientInvoiceNo"));
            Assert.Contains("1100.00 / 1280.00", admin.Page("/AccountsApproval/VerifyClientInvoiceView?InvNo=" + inv));
        }
        finally
        {
            Levels(1102);
        }
    }

    /// <summary>
    /// A receipt against an invoice carries a retention amount, a hold amount and a deduction line.
    /// On approval the retention and hold go onto the invoice's balances.
    /// </summary>
    [Fact]
    public void ClientReceivableWithDeductionsAddsRetentionAndHoldToItsInvoiceWhenApproved()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        var p = Arrange();
        string po = ActivePO(p), inv = ActiveInvoice(p, po);
        // The invoice details lookup takes the numeric id, not the invoice number.
        int invId = (int)Db.Scalar("select clientinvoiceid from clientinvoices where clientinvoiceno = @i", ("i", inv));
        Assert.Contains(">" + p.Bank + "</option>", admin.Page("/Accounts/ClientRecievables"));
        Assert.Contains(p.CC, Values(admin.Json("/Accounts/BindClientRec_Cccodes", ("SubType", "Plant")), "CC_Code"));
        Assert.Contains("<td>Head " + p.CC, admin.Page("/Accounts/viewcostcenter?CCcode=" + p.CC));
        Assert.Equal(inv, admin.Json("/Accounts/ClientRec_GetInvoiceDetials", ("invid", invId.ToString()))[0].GetProperty("ClientInvoiceNo").GetString());
        var (dca, sdca) = Dca();
        Assert.Contains(p.CC, Values(admin.Json("/Accounts/BindClientRec_Deduction_CCcodes", ("CC_code", p.CC)), "CC_Code"));
        // Single picks out the arranged head among all heads offered for the cost centre, and
        // fails if it appears twice. Its DCAID then drives the sub head lookup.
        var head = admin.Json("/Accounts/BindClientRec_Deduction_DCA", ("CC_code", p.CC)).EnumerateArray().Single(d => d.GetProperty("DCACode").GetString() == dca);
        Assert.Equal(new[] { sdca }, Values(admin.Json("/Accounts/BindClientRec_Deduction_SubDCA", ("DCAID", head.GetProperty("DCAID").ToString())), "SubDCACode"));
        Assert.Equal(new[] { sdca }, Values(admin.Json("/Accounts/GetSubDCAForCleintInvDeductionbycode", ("DCACode", dca)), "SubDCACode"));
        Levels(1104, 102);
        try
        {
            // Receives 400 on the invoice with retention 100 ("Rentention" is the form's field
            // name), hold 50 and a deduction of 40 on the arranged heads.
            Assert.Equal("Submitted", admin.Json("/Accounts/SaveClientInvoiceRecievable", ("InvoiceCategory", "Plant"), ("InvoiceNo", inv), ("PaytypeId", "2"),
                ("BankId", p.BankId.ToString()), ("TransactionDate", "2026-05-02"), ("Number", "UTR1"), ("Amount", "400"), ("Rentention", "100"), ("Hold", "50"),
                ("DedCcs", p.CC), ("DedDcas", dca), ("DedSubdcas", sdca), ("DedAmounts", "40")).GetProperty("operationstatus").GetString());
            // Approval screens key a receivable by "CR" followed by its bank transaction id.
            string id = Db.Scalar("select banktransactionid from clientrecievables where invoiceno = @i", ("i", inv)).ToString();
            var deduction = chief.Json("/AccountsApproval/GetClientDeduction", ("InvNo", "CR" + id))[0];
            Assert.Equal(("40.00", "Sub " + sdca), (deduction.GetProperty("DeducationValue").GetString(), deduction.GetProperty("SubDcaName").GetString()));

            Assert.Equal("Returned", Decide(chief, "/AccountsApproval/VerifyClientRecievableGrid", "CR" + id, "/AccountsApproval/ApproveClientRecievable", "BankTransactionId", id, "Returned"));
            // A returned receivable is corrected on its update view, which offers resubmission.
            Assert.Contains("Submit again", admin.Page("/AccountsApproval/UpdateClientRecievableView?TransId=" + id));
            // The corrected amount rises to 450 while retention and hold stay at 100 and 50.
            Assert.Equal("Submitted", admin.Json("/AccountsApproval/UpdateClientInvoiceRecievable", ("BankTransactionId", id), ("Amount", "450"), ("Rentention", "100"), ("Hold", "50"))
                .GetProperty("result").GetString());
            // Until approval the retention lookup offers no sub-client here; the invoice still has
            // the zero balances ActiveInvoice gave it.
            Assert.Empty(admin.Json("/Accounts/GetInvSubClientbyClient", ("ClientCode", p.Client)).EnumerateArray());
            Assert.Equal("Approved", Decide(chief, "/AccountsApproval/VerifyClientRecievableGrid", "CR" + id, "/AccountsApproval/ApproveClientRecievable", "BankTransactionId", id, "Approved"));
            var invoice = admin.Json("/Accounts/GetRetentPayInvDetails", ("ClientCode", p.Client), ("SClientcode", p.Sub), ("CCCode", p.CC), ("PO", po))[0];
            // Balances were 0 and 0, so after approval they equal the receipt's retention 100 and
            // hold 50. The received amount does not change them.
            Assert.Equal((100m, 50m), (invoice.GetProperty("RetentionBalance").GetDecimal(), invoice.GetProperty("HoldBalance").GetDecimal()));
        }
        finally
        {
            Levels(1104);
        }
    }

    /// <summary>
    /// A client advance against a PO goes through one approval level. After a return it is edited
    /// on the advance screen itself before approval.
    /// </summary>
    [Fact]
    public void ClientAdvanceAgainstAPOWaitsForApprovalAndAReturnedOneIsEditedOnItsScreen()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        var p = Arrange();
        string po = ActivePO(p);
        Assert.Contains("<option value=\"" + p.Client + "\">", admin.Page("/Accounts/ClientAdvancePayment"));
        Assert.Equal(new[] { p.Sub }, Values(admin.Json("/Accounts/GetAdvPayPOSubClients", ("ClientCode", p.Client)), "SubClientCode"));
        // The lookups chain from client to sub-client to cost centre to PO, each narrowing by the
        // previous choice.
        Assert.Equal(new[] { p.CC }, Values(admin.Json("/Accounts/GetAdvPayPOCC", ("SubClientCode", p.Sub)), "CC_Code"));
        Assert.Equal(new[] { po }, Values(admin.Json("/Accounts/GetAdvPayPO", ("ClientCode", p.Client), ("SubClientCode", p.Sub), ("CCcode", p.CC)), "PONumber"));
        Levels(1106, 102);
        try
        {
            // Advance of 200 basic, 236 with tax, paid 236 by cheque CHQ9. The deduction of 6 uses
            // head codes that were not arranged, and the save still answers "Submitted".
            Assert.Equal("Submitted", admin.Json("/Accounts/SaveClientAdvancePayment", ("Client", p.Client), ("SubClient", p.Sub), ("CCCode", p.CC), ("PONo", po),
                ("RequestDate", "2026-04-10"), ("BasicValue", "200"), ("InvTotalValue", "236"), ("BankId", p.BankId.ToString()), ("TransactionDate", "2026-04-12"),
                ("Number", "CHQ9"), ("Amount", "236"), ("DedCcs", p.CC), ("DedDcas", "D1"), ("DedSubdcas", "S1"), ("DedAmounts", "6")).GetProperty("SaveResults").GetString());
            // Advances are keyed on approval screens by "CA" plus the bank transaction id.
            string id = Db.Scalar("select banktransactionid from advancepayments where pono = @po", ("po", po)).ToString();
            Assert.Contains("Client advances waiting for approval", chief.Page("/AccountsApproval/VerifyAdvancePayment"));
            Assert.Equal("Returned", Decide(chief, "/AccountsApproval/VerifyAdvancePaymentGrid", "CA" + id, "/AccountsApproval/ApproveAdvancePayment", "BankTransactionId", id, "Returned"));

            Assert.Contains("value=\"CHQ9\"", admin.Page("/AccountsApproval/ClientAdvancePaymentView?Transactionid=" + id));
            string edit = admin.Page("/Accounts/ClientAdvancePayment?Transactionid=" + id);
            // Opening the advance screen with the transaction id loads the returned record,
            // preselecting its cost centre and listing its 6.00 deduction.
            Assert.Contains("<option selected=\"selected\" value=\"" + p.CC + "\">", edit);
            Assert.Contains("<td>6.00</td>", edit);
            // The correction changes only the cheque number and amount, to CHQ10 and 240.
            Assert.Equal("Submitted", admin.Json("/AccountsApproval/UpdateClientAdvancePayment", ("BankTransactionId", id), ("Number", "CHQ10"), ("Amount", "240"))
                .GetProperty("result").GetString());
            Assert.Equal("Approved", Decide(chief, "/AccountsApproval/VerifyAdvancePaymentGrid", "CA" + id, "/AccountsApproval/ApproveAdvancePayment", "BankTransactionId", id, "Approved"));
            Assert.Contains("Client advance CA" + id + " (Active)", admin.Page("/AccountsApproval/GetVerificationAdvancePaybyId?TransactionId=" + id));
        }
        finally
        {
            Levels(1106);
        }
    }

    /// <summary>Release of money kept back on an invoice: saved on its screen, approved, the invoice's balance goes down; a returned one is corrected on the same screen.</summary>
    private static void Release(string kind, string screen, string lookups, string save, string grid, string approve, string paid, string balance, int moid)
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        var p = Arrange();
        // Both retention and hold start at 300, so one body serves either kind.
        string po = ActivePO(p), inv = ActiveInvoice(p, po, 300, 300);
        // TransRefno=000 opens the screen for a new payment.
        Assert.Contains("<option value=\"" + p.Client + "\">", admin.Page("/Accounts/" + screen + "?TransRefno=000"));
        string[] names = lookups.Split(',');
        Assert.Equal(new[] { p.Sub }, Values(admin.Json("/Accounts/" + names[0], ("ClientCode", p.Client)), "SubClientCode"));
        Assert.Equal(new[] { p.CC }, Values(admin.Json("/Accounts/" + names[1], ("ClientCode", p.Client), ("SClientcode", p.Sub)), "CC_Code"));
        Assert.Equal(new[] { po }, Values(admin.Json("/Accounts/" + names[2], ("ClientCode", p.Client), ("SClientcode", p.Sub), ("CCCode", p.CC)), "PONumber"));
        Levels(moid, 102);
        try
        {
            // Action "New" releases 200 against the invoice, paid by cheque CHQ1.
            Assert.Equal("Submitted", admin.Json("/Accounts/" + save, ("Action", "New"), ("ClientCode", p.Client), ("SubClientCode", p.Sub), ("CCCode", p.CC), ("PO", po),
                ("InvoiceNos", inv), (paid, "200"), ("BankID", p.BankId.ToString()), ("ModeOfPay", "Cheque"), ("No", "CHQ1"), ("PaymentDate", "2026-06-01"),
                ("PaymentAmount", "200")).GetProperty("SaveResults").GetString());
            string id = Db.Scalar("select banktransactionid from " + kind + "payments where po = @po", ("po", po)).ToString();
            // The grid row is found by the invoice number, but the decision is keyed by the bank
            // transaction reference.
            Assert.Equal("Returned", Decide(chief, grid, inv, approve, "BankTransactionRefNo", id, "Returned"));
            // Opening the screen with the reference reloads the returned payment with its cheque
            // number.
            Assert.Contains("value=\"CHQ1\"", admin.Page("/Accounts/" + screen + "?TransRefno=" + id));
            // Action "Update" with the reference changes the amount to 250 and the date. The mode
            // and cheque number are not sent, so CHQ1 still shows after approval.
            Assert.Equal("Submitted", admin.Json("/Accounts/" + save, ("Action", "Update"), ("BankTransactionRefNo", id), ("InvoiceNos", inv), (paid, "250"),
                ("PaymentAmount", "250"), ("PaymentDate", "2026-06-02")).GetProperty("SaveResults").GetString());
            Assert.Equal("Approved", Decide(chief, grid, inv, approve, "BankTransactionRefNo", id, "Approved"));
            Assert.Contains(p.Bank + " / Cheque / CHQ1", admin.Page("/AccountsApproval/GetVerification" + (kind == "hold" ? "Hold" : "Retention") + "DetailsbyRefno?TransRefno=" + id));
            var invoice = admin.Json("/Accounts/" + names[3], ("ClientCode", p.Client), ("SClientcode", p.Sub), ("CCCode", p.CC), ("PO", po))[0];
            // 300 kept back less the corrected 250 leaves 50; the first 200 is not taken off as
            // well.
            Assert.Equal(50m, invoice.GetProperty(balance).GetDecimal());
        }
        finally
        {
            Levels(moid);
        }
    }

    /// <summary>
    /// Runs the shared release flow for retention, with its own lookups, endpoints and module 1108.
    /// </summary>
    [Fact]
    public void RetentionPaymentTakesItsAmountOffTheInvoiceRetentionWhenApproved() =>
        Release("retention", "ClientRetentionPayment", "GetInvSubClientbyClient,GetInvCostCentersByClient,GetRetentPayInvPO,GetRetentPayInvDetails",
            "SaveClientRetentionPayment", "/AccountsApproval/VerifyRetentionPaymentGrid", "/AccountsApproval/ApproveRetentionPayment", "PaidRetAmounts", "RetentionBalance", 1108);

    /// <summary>
    /// Runs the shared release flow for hold, with its own lookups, endpoints and module 1110.
    /// </summary>
    [Fact]
    public void HoldPaymentTakesItsAmountOffTheInvoiceHoldWhenApproved() =>
        Release("hold", "HoldPayment", "GetHoldPayInvSubClients,GetHoldPayInvCCbyClients,GetHoldPayInvPO,GetHoldPayInvDetails",
            "SaveClientHoldPayment", "/AccountsApproval/VerifyHoldPaymentGrid", "/AccountsApproval/ApproveHoldPayment", "PaidHoldAmounts", "HoldBalance", 1110);
}
