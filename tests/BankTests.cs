/*
 * Drives the bank account screens through signed-in sessions and checks the approval chain for
 * master operation 240 against both the rendered pages and the bankdetails table. SaveBank posts a
 * new account under a fresh number, Id and Status read that account back from the database, and
 * Decide finds it on an approver's grid, takes the RoleId from its view and posts a decision. Each
 * test calls Levels before acting and calls Levels(240) in finally, so that call runs even when an
 * assertion fails.
 */
using System.Text.RegularExpressions;
using static LanroMex.Tests.CostCenterTests;

namespace LanroMex.Tests;

/// <summary>The firm's bank accounts (Home) and their approval (AccountsApproval, master operation 240).</summary>
public class BankTests
{
    /// <summary>
    /// Reads the raw status column; the tests expect "0" while the account waits and "Active" or
    /// "Rejected" once it is decided.
    /// </summary>
    private static string Status(string accountNo) => (string)Db.Scalar("select status from bankdetails where accountno = @a", ("a", accountNo));

    /// <summary>Saves a new account as its form does; returns its account number.</summary>
    private static string SaveBank(Site site, string groupId = "")
    {
        // A 32-character hex Guid cut to its first 12 characters gives each call a fresh account
        // number to look the row up by.
        string accountNo = Guid.NewGuid().ToString("N")[..12];
        // GroupId defaults to an empty string, which the second test uses when it saves accounts
        // without a group.
        var saved = site.Json("/Home/SaveNewBankDetails", ("BankName", "Test Bank"), ("AccountHolderName", "Test firm"), ("Accountno", accountNo),
            ("AccOpeningDate", "2026-01-05"), ("AccountType", "Current"), ("OpeningBalance", "1500.50"), ("MinimumBalance", "100"), ("BalanceAsOn", "2026-02-01"),
            ("Banklocation", "Pune"), ("NatureGroupId", "1"), ("GroupId", groupId));
        Assert.Equal("Submitted", saved.GetProperty("Status").GetString());
        return accountNo;
    }

    /// <summary>
    /// Queried anew on every call, since nothing here keeps the id.
    /// </summary>
    private static string Id(string accountNo) => Db.Scalar("select bankid from bankdetails where accountno = @a", ("a", accountNo)).ToString();

    private static string Decide(Site approver, string accountNo, string action)
    {
        // (?:.|\n)*? lets the match cross line breaks, which . alone does not, and stops at the
        // first view link after the account's cell, so the row must link to this account's own id.
        Assert.Matches("<td>" + accountNo + "</td>(?:.|\n)*?VerifyBankAccountsView/" + Id(accountNo), approver.Page("/AccountsApproval/VerifyBankAccountsGrid"));
        string view = approver.Page("/AccountsApproval/VerifyBankAccountsView?id=" + Id(accountNo));
        Assert.Contains("Decision", view);
        // The approver's role comes from the RoleId field in the view; if no such field matches,
        // Value is an empty string and that is what gets posted.
        string role = Regex.Match(view, @"name=""RoleId"" value=""(\d+)""").Groups[1].Value;
        return approver.Json("/AccountsApproval/ApproveBankAccounts", ("Bankid", Id(accountNo)), ("RoleId", role), ("Action", action),
            ("ApprovalNote", "ok")).GetProperty("data").GetString();
    }

    [Fact]
    public void NewBankAccountWaitsAtEachLevelAndIsActiveWhenApproved()
    {
        var admin = SignedIn(100);
        string form = admin.Page("/Home/AddBankDetails");
        Assert.Contains(">Over Draft</option>", form);
        Assert.Contains(">Assets</option>", form);
        string group = "Banks " + Guid.NewGuid().ToString("N")[..6];
        // A uniquely named group under nature 1 is inserted directly, then must appear in the list
        // the form loads for that nature.
        string groupId = Db.Scalar("insert into mastergroups (naturegroupid, groupname) values (1, @g) returning id", ("g", group)).ToString();
        Assert.Contains(admin.Json("/Home/GetMasterGroupbsbyNature", ("NatureGroupId", "1")).EnumerateArray(), g => g.GetProperty("GroupName").GetString() == group);
        Levels(240, 102, 108);
        try
        {
            string accountNo = SaveBank(admin, groupId);
            Assert.Contains("Assets / " + group, admin.Page("/AccountsApproval/VerifyBankAccountsView?id=" + Id(accountNo)));
            // The status stays "0" after saving and only becomes "Active" after the last decision.
            Assert.Equal("0", Status(accountNo));
            Assert.Contains("<td>" + accountNo + "</td>", admin.Page("/Home/ViewBankGrid"));

            var chief = SignedIn(102);
            var hr = SignedIn(108);
            // The account must be absent from hr's grid until the chief has verified it, because
            // Decide then requires it to be there.
            Assert.DoesNotContain(accountNo, hr.Page("/AccountsApproval/VerifyBankAccountsGrid"));
            Assert.Contains("Bank accounts waiting for approval", chief.Page("/AccountsApproval/VerifyBankAccounts"));
            Assert.Equal("Verified", Decide(chief, accountNo, "Verified"));
            Assert.Equal("Approved", Decide(hr, accountNo, "Approved"));
            Assert.Equal("Active", Status(accountNo));
        }
        finally
        {
            Levels(240);
        }
    }

    [Fact]
    public void ReturnedAccountIsCorrectedAndWaitsAgainRejectedStaysOutEditsChangeIt()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        Levels(240, 102);
        try
        {
            string returned = SaveBank(admin), rejected = SaveBank(admin);
            Assert.Equal("Returned", Decide(chief, returned, "Returned"));
            Assert.Contains("VerifyBankAccountsView/" + Id(returned), admin.Page("/Home/ViewBankGrid"));
            Assert.Contains("Submit again", admin.Page("/AccountsApproval/VerifyBankAccountsView?id=" + Id(returned)));
            // Correcting the returned account answers Submitted, so the chief can decide on it a
            // second time.
            Assert.Equal("Submitted", admin.Json("/AccountsApproval/UpdateReturnedbankAcc", ("Bankid", Id(returned)), ("BankName", "Fixed Bank"), ("Accountno", returned),
                ("ReturnAccOpeningDate", "2026-01-09"), ("AccountType", "Savings")).GetProperty("data").GetString());
            Assert.Equal("Approved", Decide(chief, returned, "Approved"));
            // The corrected opening date must now be listed, showing the correction was saved.
            Assert.Contains("<td>2026-01-09</td>", admin.Page("/Home/ViewBankGrid"));

            Assert.Equal("Rejected", Decide(chief, rejected, "Rejected"));
            Assert.Equal("Rejected", Status(rejected));

            Assert.Equal("Updated", admin.Json("/Home/UpdateBankDetails", ("Bankid", Id(returned)), ("BankName", "Renamed Bank"), ("Accountno", returned),
                ("AccountType", "Over Draft"), ("OpeningBalance", "99")).GetProperty("Status").GetString());
            // The lazy spans require the new name, the number and the new type to appear in that
            // order in the grid.
            Assert.Matches("<td>Renamed Bank</td>(?:.|\n)*?<td>" + returned + "</td>(?:.|\n)*?<td>Over Draft</td>", admin.Page("/Home/ViewBankGrid"));
        }
        finally
        {
            Levels(240);
        }
    }
}
