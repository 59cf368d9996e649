using System.Text.Json;
using System.Text.RegularExpressions;

namespace LanroMex.Tests;

/// <summary>Accounts home, cash payments, journal vouchers, term loans and general invoices (issue 13).</summary>
public class CashJournalTests
{
    private static string Code(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    private static Site SignedIn(int roleId, string cc = null)
    {
        string user = Db.NewUser(roleId);
        if (cc != null)
            Db.Execute("insert into usercostcenters (uid, cc_code) select uid, @c from users where username = @u", ("c", cc), ("u", user));
        Db.EnsureFirm();
        var site = new Site();
        site.RoleSignIn(user, "pass123");
        return site;
    }

    /// <summary>The approval hierarchy of an operation saved on the hierarchy screen (no roles: none).</summary>
    private static void Levels(int moid, params int[] roles)
    {
        Db.Execute("delete from workflowlevels where moid = @m", ("m", moid));
        if (roles.Length > 0)
            SignedIn(100).Json("/Home/SaveApprovalHierarchy", ("MasterIds", moid.ToString()), ("RoleIds", string.Join(",", roles)));
    }

    /// <summary>A new active cost centre holding the cash given (an approved day-book entry).</summary>
    private static string CashCC(decimal cash)
    {
        string cc = Code("CC");
        Db.Execute("insert into costcenters (cc_code, cc_name, cc_type) values (@c, 'Cash ' || @c, 'Performing')", ("c", cc));
        Db.Execute("insert into centraldaybook (mode, cccode, amount, status) values ('2', @c, @a, 'Active')", ("c", cc), ("a", cash));
        return cc;
    }

    /// <summary>A new active DCA with one sub-DCA; returns the DCA code (the sub-DCA is the code + "S").</summary>
    private static string Dca()
    {
        string dca = Code("D");
        Db.Execute("insert into dcas (dcacode, dcaname) values (@d, 'Head ' || @d)", ("d", dca));
        Db.Execute("insert into subdcas (dcaid, subdcacode, subdcaname) select dcaid, @d || 'S', 'Sub ' || @d from dcas where dcacode = @d", ("d", dca));
        return dca;
    }

    private static string Decide(Site approver, string action, params (string, string)[] fields) =>
        approver.Json(action, fields).EnumerateObject().First().Value.ToString();

    [Fact]
    public void AccountsHomeListsTheLoginsCostCentresInTheSessionMenu()
    {
        string own = CashCC(0);
        var admin = SignedIn(100);
        Assert.Contains("Cash payments", admin.Page("/Accounts/Index"));
        Assert.Contains("Sample", admin.Page("/Accounts/Sample"));
        Assert.Contains(admin.Json("/Accounts/GetAllSessionCC").EnumerateArray(), m => m.GetProperty("SessionCCVal").GetString() == own);

        var site = SignedIn(104, own);
        var menu = site.Json("/Accounts/GetAllSessionCC").EnumerateArray().ToList();
        Assert.Equal(own, Assert.Single(menu).GetProperty("SessionCCVal").GetString());
    }

    private static string PayCash(Site site, string own, string from, string dca, string amount)
    {
        string saved = site.Json("/Accounts/NewSaveGeneralCashPaymentDetails", ("GPCash_TransactionMode", from == own ? "1" : "2"),
            ("OtherCash_CCCode", own), ("GPCash_CCCode", from), ("GPCash_DCACode", dca), ("GPCash_SDCACode", dca + "S"), ("GPCash_Name", "Porter"),
            ("GPCash_PaidDate", "2026-03-05"), ("GPCash_Amount", amount)).GetProperty("SaveResults").GetString();
        Assert.StartsWith("Submitted CV", saved);
        return saved["Submitted ".Length..];
    }

    private static string Cash(Site site, string cc) =>
        site.Json("/Accounts/GetCCCash", ("Cashcc", cc)).EnumerateArray().Single().GetProperty("CCAmount").GetString();

    [Fact]
    public void CashPaymentFromAnotherCostCentreWaitsAtEachLevelAndIsApproved()
    {
        string own = CashCC(0), other = CashCC(1000), dca = Dca();
        var admin = SignedIn(100);
        Levels(146, 102, 108);
        try
        {
            string page = admin.Page("/Accounts/CashPayments");
            Assert.Contains("General payable by cash", page);
            Assert.Contains(">Cash " + own + "</option>", page);
            Assert.Contains(admin.Json("/Accounts/GetAllCashCC", ("cc", own), ("Type", "2")).EnumerateArray(), c => c.GetProperty("CC_Id").GetString() == other);
            Assert.Contains(admin.Json("/Accounts/GetAllCashDCAs", ("Cashcc", other)).EnumerateArray(), d => d.GetProperty("DCACode").GetString() == dca);
            Assert.Equal(dca + "S", admin.Json("/Accounts/GetCashSDCA", ("Cashdca", dca)).EnumerateArray().Single().GetProperty("SDCACode").GetString());

            string voucher = PayCash(admin, own, other, dca, "250");
            Assert.Equal("750.00", Cash(admin, other));
            var chief = SignedIn(102);
            var hr = SignedIn(108);
            Assert.Contains("Cash payments waiting", chief.Page("/AccountsApproval/VerifyGeneralPayablebyCash"));
            Assert.Contains(voucher, chief.Page("/AccountsApproval/GetVerificationGeneralpayablebycashDetailsFirst"));
            Assert.Contains(voucher, chief.Page($"/AccountsApproval/VerifyGeneralpayablebycashGrid?cc={other}&dca={dca}&month=March&year=2026"));
            Assert.DoesNotContain(voucher, chief.Page($"/AccountsApproval/VerifyGeneralpayablebycashGrid?cc={other}&dca=0&month=April&year=0"));
            Assert.Equal(dca, chief.Json("/AccountsApproval/GetAllCashDCAs", ("cc", other)).EnumerateArray().Single().GetProperty("DCACode").GetString());
            Assert.DoesNotContain(voucher, hr.Page("/AccountsApproval/GetVerificationGeneralpayablebycashDetailsFirst"));
            Assert.Contains("Decision", chief.Page("/AccountsApproval/VerifyGeneralpayablebycashView?BankTranid=" + voucher));

            Assert.Equal("Verified", Decide(chief, "/AccountsApproval/ApproveGeneralpayablebycash", ("Voucherno", voucher), ("Approvalstatus", "Verified")));
            Assert.Equal("Approved", Decide(hr, "/AccountsApproval/ApproveGeneralpayablebycash", ("Voucherno", voucher), ("Approvalstatus", "Approved")));
            Assert.Contains("(Active)", hr.Page("/AccountsApproval/VerifyGeneralpayablebycashView?BankTranid=" + voucher));
            Assert.Equal("", Decide(hr, "/AccountsApproval/ApproveGeneralpayablebycash", ("Voucherno", voucher), ("Approvalstatus", "Approved")));
        }
        finally
        {
            Levels(146);
        }
    }

    [Fact]
    public void ReturnedCashPaymentIsCorrectedAndRejectedOneGivesItsCashBack()
    {
        string own = CashCC(500), dca = Dca();
        var admin = SignedIn(100);
        Levels(146, 102);
        try
        {
            string returned = PayCash(admin, own, own, dca, "100"), rejected = PayCash(admin, own, own, dca, "150");
            var chief = SignedIn(102);
            Assert.Equal("Returned", Decide(chief, "/AccountsApproval/ApproveGeneralpayablebycash", ("Voucherno", returned), ("Approvalstatus", "Returned")));
            Assert.Equal("Rejected", Decide(chief, "/AccountsApproval/ApproveGeneralpayablebycash", ("Voucherno", rejected), ("Approvalstatus", "Rejected")));
            Assert.Equal("500.00", Cash(admin, own));

            Assert.Contains("value=\"100.00\"", admin.Page("/AccountsApproval/UpdateGeneralpayablebycashView?VoucherID=" + returned));
            Assert.Equal("Submitted", admin.Json("/AccountsApproval/NewUpdateGeneralCashPaymentDetails", ("Voucherno", returned), ("GPCash_TransactionMode", "1"),
                ("OtherCash_CCCode", own), ("GPCash_DCACode", dca), ("GPCash_Amount", "120")).GetProperty("Message").GetString());
            Assert.Equal("Not returned", admin.Json("/AccountsApproval/NewUpdateGeneralCashPaymentDetails", ("Voucherno", rejected), ("GPCash_TransactionMode", "1"),
                ("OtherCash_CCCode", own), ("GPCash_Amount", "1")).GetProperty("Message").GetString());
            Assert.Equal("380.00", Cash(admin, own));
            Assert.Equal("Approved", Decide(chief, "/AccountsApproval/ApproveGeneralpayablebycash", ("Voucherno", returned), ("Approvalstatus", "Approved")));
        }
        finally
        {
            Levels(146);
        }
    }
}
