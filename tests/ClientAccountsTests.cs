using System.Text.Json;
using System.Text.RegularExpressions;

namespace LanroMex.Tests;

public class ClientAccountsTests
{
    private static Site SignedIn(int roleId)
    {
        string user = Db.NewUser(roleId);
        Db.EnsureFirm();
        var site = new Site();
        site.RoleSignIn(user, "pass123");
        return site;
    }

    private static void Levels(int moid, params int[] roles)
    {
        Db.Execute("delete from workflowlevels where moid = @m", ("m", moid));
        if (roles.Length > 0)
            SignedIn(100).Json("/Home/SaveApprovalHierarchy", ("MasterIds", moid.ToString()), ("RoleIds", string.Join(",", roles)));
    }

    private static string Code(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    /// <summary>A client with a sub-client, a 'Service' cost centre and a bank account (the tables of other areas).</summary>
    private record Parties(string Client, string Sub, string CC, string Bank, int BankId);

    private static Parties Arrange()
    {
        var p = new Parties(Code("CL"), Code("SC"), Code("CC"), Code("Bank "), 0);
        Db.Execute("insert into clients (client_code, client_name) values (@c, 'Client ' || @c)", ("c", p.Client));
        Db.Execute("insert into subclients (clientcode, subclientcode, branch) values (@c, @s, 'Branch')", ("c", p.Client), ("s", p.Sub));
        Db.Execute("insert into costcenters (cc_code, cc_name, cc_type, cc_subtype) values (@c, 'Site ' || @c, 'Performing', 'Service')", ("c", p.CC));
        int bank = (int)Db.Scalar("insert into bankdetails (bankname) values (@b) returning bankid", ("b", p.Bank));
        return p with { BankId = bank };
    }

    private static string ActivePO(Parties p)
    {
        string po = Code("PO");
        Db.Execute("insert into clientpos (pono, costcenter, clientid, subclientid, povalue, gst, total, status) values (@po, @cc, @c, @s, 1000, 180, 1180, 'Active')",
            ("po", po), ("cc", p.CC), ("c", p.Client), ("s", p.Sub));
        return po;
    }

    private static string ActiveInvoice(Parties p, string po, decimal retention = 0, decimal hold = 0)
    {
        string inv = Code("INV");
        Db.Execute(@"insert into clientinvoices (clientinvoiceno, invoicetype, cccode, clientcode, subclientcode, ponumber, invoicedate, basicvalue, total, retentionbalance, holdbalance, status)
                     values (@i, 'Service', @cc, @c, @s, @po, '2026-04-01', 500, 590, @r, @h, 'Active')",
            ("i", inv), ("cc", p.CC), ("c", p.Client), ("s", p.Sub), ("po", po), ("r", retention), ("h", hold));
        return inv;
    }

    /// <summary>The approver opens the record from its grid (the row holding text) and decides; returns the handler's answer.</summary>
    private static string Decide(Site approver, string grid, string text, string approve, string key, string value, string action)
    {
        string page = approver.Page(grid);
        var link = Regex.Match(page, "<td>" + Regex.Escape(text) + "</td>(?:.|\n)*?href=\"([^\"]*)\"");
        Assert.True(link.Success, page);
        Assert.Contains("Decision", approver.Page(link.Groups[1].Value.Replace("&amp;", "&")));
        var answer = approver.Json(approve, (key, value), ("Action", action), ("ApprovalNote", "checked"));
        return (answer.TryGetProperty("data", out var data) ? data : answer.GetProperty("result")).GetString();
    }

    private static IEnumerable<string> Values(JsonElement list, string name) => list.EnumerateArray().Select(x => x.GetProperty(name).ToString());

    private static (string, string)[] PO(Parties p, string po) =>
        new[] { ("CostCenter", p.CC), ("clientid", p.Client), ("subclientid", p.Sub), ("pono", po), ("postartdate", "2026-04-01"), ("pocompletiondate", "2027-03-31"),
                ("povalue", "1000"), ("gst", "180"), ("total", "1180"), ("Mobilizeadvance", "Yes"), ("rabill", "Monthly") };

    [Fact]
    public void NewClientPOWaitsAtEachLevelAndIsActiveWhenApproved()
    {
        var admin = SignedIn(100);
        var p = Arrange();
        Assert.Contains("Client POs", admin.Page("/Accounts/ClientNewAndAmendPO"));
        Assert.Contains("<option value=\"" + p.Client + "\">", admin.Page("/Accounts/AddNewClientPO"));
        Assert.Contains(p.Sub, Values(admin.Json("/Accounts/GetSubClientsbyClientID", ("clientcode", p.Client)), "SubClientCode"));
        Levels(124, 102, 104);
        try
        {
            string po = Code("PO");
            Assert.True(admin.Json("/Accounts/SavePO", PO(p, po)).GetProperty("data").GetBoolean());
            Assert.False(admin.Json("/Accounts/SaveNewPO", PO(p, po)).GetProperty("operationstatus").GetBoolean());
            var chief = SignedIn(102);
            var sales = SignedIn(104);
            Assert.Contains("Client POs waiting for approval", chief.Page("/AccountsApproval/VerifyClientPO"));
            Assert.DoesNotContain(po, sales.Page("/AccountsApproval/VerifyClientPOGrid"));
            Assert.Equal("Verified", Decide(chief, "/AccountsApproval/VerifyClientPOGrid", po, "/AccountsApproval/ApproveClientPO", "pono", po, "Verified"));
            Assert.DoesNotContain(po, chief.Page("/AccountsApproval/VerifyClientPOGrid"));
            Assert.Empty(admin.Json("/Accounts/GetPobyCC", ("CCcode", p.CC)).EnumerateArray());
            Assert.Equal("Approved", Decide(sales, "/AccountsApproval/VerifyClientPOGrid", po, "/AccountsApproval/ApproveClientPO", "pono", po, "Approved"));
            Assert.Contains(po, Values(admin.Json("/Accounts/GetPobyCC", ("CCcode", p.CC)), "PONumber"));
            Assert.Contains("Client PO " + po + " (Active)", admin.Page("/AccountsApproval/VerifyClientPOView?PoNumber=" + po));
        }
        finally
        {
            Levels(124);
        }
    }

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
            Assert.Contains("Submit again", admin.Page("/AccountsApproval/VerifyClientPOView?PoNumber=" + returned));
            Assert.True(admin.Json("/AccountsApproval/UpdateClientPO", ("pono", returned), ("povalue", "2000"), ("gst", "360"), ("total", "2360")).GetProperty("data").GetBoolean());
            Assert.Equal("Approved", Decide(chief, "/AccountsApproval/VerifyClientPOGrid", returned, "/AccountsApproval/ApproveClientPO", "pono", returned, "Approved"));
            Assert.Contains("2000.00 / 360.00 / 2360.00", admin.Page("/AccountsApproval/VerifyClientPOView?PoNumber=" + returned));

            Assert.Equal("Rejected", Decide(chief, "/AccountsApproval/VerifyClientPOGrid", rejected, "/AccountsApproval/ApproveClientPO", "pono", rejected, "Rejected"));
            Assert.Equal(JsonValueKind.Null, chief.Json("/AccountsApproval/ApproveClientPO", ("pono", rejected), ("Action", "Approved")).GetProperty("data").ValueKind);
            Assert.False(admin.Json("/AccountsApproval/UpdateClientPO", ("pono", rejected), ("povalue", "1")).GetProperty("data").GetBoolean());
            Assert.DoesNotContain(rejected, Values(admin.Json("/Accounts/GetPobyCC", ("CCcode", p.CC)), "PONumber"));
        }
        finally
        {
            Levels(124);
        }
    }

    [Fact]
    public void POAmendmentAddsToThePOWhenApprovedAndAReturnedOneIsCorrected()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        var p = Arrange();
        string po = ActivePO(p);
        Assert.Contains("<option value=\"" + p.CC + "\">", admin.Page("/Accounts/AddNewClientPOAmend"));
        Assert.Contains(po, Values(admin.Json("/Accounts/GetPobyCC", ("CCcode", p.CC)), "PONumber"));
        Levels(122, 102);
        try
        {
            (string, string)[] Amend(string no) => new[] { ("AmendCostCenter", p.CC), ("oldPONO", po), ("Amendpono", no), ("amendpocompletiondate", "2027-09-30"),
                ("Amendpovalue", "500"), ("Amendegst", "90"), ("Amendtotalvalue", "590") };
            string first = Code("AM"), second = Code("AM");
            Assert.Equal("Submitted", admin.Json("/Accounts/SaveAmendPO", Amend(first)).GetProperty("data").GetString());
            Assert.Contains("PO amendments waiting for approval", chief.Page("/AccountsApproval/VerifyClientPOAmend"));
            Assert.Equal("Approved", Decide(chief, "/AccountsApproval/VerifyClientPOAmendGrid", first, "/AccountsApproval/ApproveClientPOAmend", "Amendpono", first, "Approved"));
            Assert.Contains("1500.00 / 270.00 / 1770.00", admin.Page("/AccountsApproval/VerifyClientPOView?PoNumber=" + po));

            admin.Json("/Accounts/SaveAmendPO", Amend(second));
            Assert.Contains("1500.00", chief.Page("/AccountsApproval/VerifyClientPOAmendView?AmendPoNumber=" + second));
            Assert.Equal("Returned", Decide(chief, "/AccountsApproval/VerifyClientPOAmendGrid", second, "/AccountsApproval/ApproveClientPOAmend", "Amendpono", second, "Returned"));
            Assert.Equal("Submitted", admin.Json("/AccountsApproval/UpdateAmendPO", ("Amendpono", second), ("Amendpovalue", "100"), ("Amendegst", "18"), ("Amendtotalvalue", "118"))
                .GetProperty("data").GetString());
            Assert.Equal("Approved", Decide(chief, "/AccountsApproval/VerifyClientPOAmendGrid", second, "/AccountsApproval/ApproveClientPOAmend", "Amendpono", second, "Approved"));
            Assert.Contains("1600.00 / 288.00 / 1888.00", admin.Page("/AccountsApproval/VerifyClientPOView?PoNumber=" + po));
        }
        finally
        {
            Levels(122);
        }
    }
}
