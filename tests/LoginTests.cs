/*
 * End-to-end tests of sign-in, sign-out, password change and the dashboard, run through a Site
 * helper that holds one session, with the database rows set up directly through Db. Employee
 * sign-in (SignIn) and role sign-in (RoleSignIn) are separate sessions. RoleLogout ends only the
 * role session and returns to the employee record, while Logout ends both. Each test makes its own
 * user through Db.NewUser and signs in with pass123, but some tests change the shared firm rows.
 */
namespace LanroMex.Tests;

public class LoginTests
{
    /// <summary>
    /// xUnit builds a new class instance for every test, so each test starts with a Site that has
    /// no cookies.
    /// </summary>
    private readonly Site _site = new();

    [Fact]
    public void EmployeeSignInAfterFirstPasswordChangeShowsOwnRecord()
    {
        // A first-time user is redirected to the first password change page, and that page carries
        // the username in a form field.
        string user = Db.NewUser(firstTime: true);
        Assert.EndsWith("/Login/ChangePasswordForFirstTime", _site.SignIn(user, "pass123"));
        Assert.Contains("value=\"" + user + "\"", _site.Page("/Login/ChangePasswordForFirstTime"));
        // LoginType Employee changes the employee password, so the next SignIn must use first-own.
        // The user is then no longer first-time and lands on their own record.
        _site.Json("/Login/UpdatePassword", ("Username", user), ("Password", "first-own"), ("LoginType", "Employee"));

        Assert.EndsWith("/Login/EmployeeInformation", _site.SignIn(user, "first-own"));
        Assert.Contains("Test " + user, _site.Page("/Login/EmployeeInformation"));
    }

    [Fact]
    public void WrongPasswordIsRefusedWithTheMessage()
    {
        string user = Db.NewUser();
        // The refusal is checked on all three paths: the form post, the message RoleSignIn
        // returns, and the ret flag from CheckUser.
        var response = _site.Post("/Login/AuthenticateLogin", ("EmpUsername", user), ("EmpPassword", "wrong"));
        Assert.Contains("Username and/or password is incorrect.", response.Content.ReadAsStringAsync().Result);
        Assert.Equal("Username and/or password is incorrect.", _site.RoleSignIn(user, "wrong"));
        Assert.False(_site.Json("/Login/CheckUser", ("Username", user), ("Pwd", "wrong")).GetProperty("ret").GetBoolean());
    }

    [Fact]
    public void RoleSignInLandsOnFirmSetUpUntilAFirmExistsThenOnTheDashboard()
    {
        string user = Db.NewUser();
        // Deleting every firm row sends role sign-in to business setup. EnsureFirm puts a firm
        // back, so the same credentials then reach the landing page; other tests that need a firm
        // call EnsureFirm themselves.
        Db.Execute("delete from firminfo");
        Assert.Equal("BusinessInfo", _site.RoleSignIn(user, "pass123"));
        Db.EnsureFirm();
        Assert.Equal("LandingPage", _site.RoleSignIn(user, "pass123"));
        Assert.Contains("Dashboard", _site.Page("/Login/LandingPage"));

        // CheckUser reports the two states behind that choice: a firm exists, and this user is not
        // signing in for the first time.
        var check = _site.Json("/Login/CheckUser", ("Username", user), ("Pwd", "pass123"));
        Assert.True(check.GetProperty("FirmExist").GetBoolean());
        Assert.False(check.GetProperty("FirstLogin").GetBoolean());
    }

    [Fact]
    public void FirstRoleSignInAsksForANewPassword()
    {
        string user = Db.NewUser(firstTime: true);
        Assert.Equal("FirstTime", _site.RoleSignIn(user, "pass123"));
    }

    [Fact]
    public void RoleSignOutAndSignOutCloseTheScreensBehindTheFilter()
    {
        string user = Db.NewUser();
        Db.EnsureFirm();
        _site.RoleSignIn(user, "pass123");
        // After RoleLogout the Ledger page redirects to AuthenticateLogin, yet the employee record
        // still opens, so only the role session has ended.
        Assert.Equal(System.Net.HttpStatusCode.OK, _site.Get("/Login/LandingPage").StatusCode);

        Assert.EndsWith("/Login/EmployeeInformation", _site.Get("/Login/RoleLogout").Headers.Location.ToString());
        Assert.EndsWith("/Login/AuthenticateLogin", _site.Get("/Ledger/Index").Headers.Location.ToString());
        Assert.Contains("Test " + user, _site.Page("/Login/EmployeeInformation"));

        _site.RoleSignIn(user, "pass123");
        // Logout redirects to the site root and, like RoleLogout, puts Ledger behind the login
        // redirect again.
        Assert.Equal("/", _site.Get("/Login/Logout").Headers.Location.ToString());
        Assert.EndsWith("/Login/AuthenticateLogin", _site.Get("/Ledger/Index").Headers.Location.ToString());
    }

    [Fact]
    public void ChangedPasswordSignsInAndTheOldOneNoLonger()
    {
        string user = Db.NewUser();
        _site.RoleSignIn(user, "pass123");
        Assert.Contains("Change password", _site.Page("/Login/ChangePassword"));
        // LoginType Role changes only the role password.
        var result = _site.Json("/Login/UpdatePassword", ("Username", user), ("Password", "changed1"), ("LoginType", "Role"));
        Assert.Equal("Password Updated", result.GetProperty("Message").GetString());

        // A fresh Site starts without cookies. Its employee sign-in still uses pass123, while role
        // sign-in now accepts changed1 and refuses pass123.
        var fresh = new Site();
        fresh.SignIn(user, "pass123");
        Assert.Equal("LandingPage", fresh.Json("/Login/SubmitRoleLogin", ("Username", user), ("Password", "changed1")).GetProperty("Message").GetString());
        Assert.Equal("Username and/or password is incorrect.", fresh.Json("/Login/SubmitRoleLogin", ("Username", user), ("Password", "pass123")).GetProperty("Message").GetString());
    }

    [Fact]
    public void ForgottenPasswordIsMailedToTheUser()
    {
        string user = Db.NewUser();
        Assert.Contains("Forgot password", _site.Page("/Login/EmpForgotPwd"));
        // The match count comes back as a string: 1 for the new user, 0 for an unknown name.
        Assert.Equal("1", _site.Json("/Login/CheckUserbyUsername", ("Username", user), ("LoginType", "Employee")).GetProperty("count").GetString());
        Assert.Equal("0", _site.Json("/Login/CheckUserbyUsername", ("Username", "nobody"), ("LoginType", "Role")).GetProperty("count").GetString());
        var found = _site.Json("/Login/GetUserbyUsername", ("Username", user), ("LoginType", "Role"));
        string email = found.GetProperty("workemail").GetString();

        // The password sent is the one GetUserbyUsername returned, which is why the mail carries
        // pass123.
        var sent = _site.Json("/Login/SendEmail", ("Username", user), ("Password", found.GetProperty("Password").GetString()), ("email", email), ("logintype", "Role"));
        Assert.Equal("Sent", sent.GetProperty("Message").GetString());
        // Mail is read back from the .eml files in the folder named by LANROMEX_MAIL. Single fails
        // if no message, or more than one, is addressed to this email.
        string folder = Environment.GetEnvironmentVariable("LANROMEX_MAIL");
        var mail = Directory.GetFiles(folder, "*.eml").Select(File.ReadAllText).Single(m => m.Contains("<" + email + ">"));
        Assert.Contains("User id  :  " + user, mail);
        Assert.Contains("password : pass123", mail);
    }

    [Fact]
    public void DashboardChartsTheCostCentreBudgetsAndDrillsIntoAccountHeads()
    {
        string user = Db.NewUser();
        Db.EnsureFirm();
        // A random six-character suffix keeps the cost centre and account head codes unique across
        // runs.
        string cc = "CC" + Guid.NewGuid().ToString("N")[..6], dca = "D" + cc;
        // The year label is taken from the date three months back, so it changes in April. For
        // example, on 2026-05-10 the date used is 2026-02-10, giving 2026-27; on 2026-02-10 it is
        // 2025-11-10, giving 2025-26.
        var today = DateTime.Today.AddMonths(-3);
        string fy = today.Year + "-" + (today.Year % 100 + 1);
        Db.Execute("insert into costcenters (cc_code, cc_name, cc_type) values (@cc, 'Site ' || @cc, 'Performing')", ("cc", cc));
        Db.Execute("insert into ccbudgets (cc_code, fyyear, budgetvalue, balancebudget) values (@cc, @fy, 5000, 1200)", ("cc", cc), ("fy", fy));
        Db.Execute("insert into dcas (dcacode, dcaname) values (@d, 'Head ' || @d)", ("d", dca));
        Db.Execute("insert into dcabudgets (cccode, dcacode, fyyear, dcabudgetvalue, dcabudgetbalance, consumedbudget) values (@cc, @d, @fy, 3800, 3000, 800)",
            ("cc", cc), ("d", dca), ("fy", fy));

        _site.RoleSignIn(user, "pass123");
        string page = _site.Page("/Login/LandingPage");
        // The landing page lists the cost centre with its budgetvalue of 5000 and offers it as a
        // chart option.
        Assert.Contains("<td>" + cc + "</td><td>5000</td>", page);
        Assert.Contains("<option value=\"" + cc + "\">Site " + cc + "</option>", page);

        // The drill-down shows the head's budget of 3800 and the cost centre's balancebudget of
        // 1200 as Balance. It also shows the head's own balance of 3000.
        string report = _site.Page("/Login/ViewHomeReportChart?CCCode=" + cc);
        Assert.Contains("Account head budget of " + cc + " for " + fy, report);
        Assert.Contains("<td>" + dca + "</td><td>3800.00</td>", report);
        Assert.Contains("<td>Balance</td><td>1200.00</td>", report);
        Assert.Contains("Balance of the account head budgets: 3000.00", report);
    }
}
