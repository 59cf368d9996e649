/*
 * Drives the budget screens and approval endpoints end to end through Site sessions for several
 * role ids, seeding cost centres and account heads with SQL and reading results back from pages,
 * JSON replies and tables. Cost centres and heads get random codes, which makes clashes between
 * tests and runs unlikely. A cost-centre budget for the current financial year is saved first and,
 * where Levels was given approver roles, passed through them. Only then are head budgets,
 * amendments or dashboard figures for it checked. ActiveCC makes such a budget after calling
 * Levels with no roles. Amounts are asserted both as the pages format them and as the tables store
 * them, cast to text.
 */
using System.Text.RegularExpressions;

namespace LanroMex.Tests;

public class BudgetTests
{
    /// <summary>The financial year the dashboard shows ("2026-27").</summary>
    private static string Fy
    {
        // Three months are taken off today so that January to March still fall in the span that
        // began the previous calendar year: a day in February gives the prior year as y, a day
        // from April on gives the current one. The second half is (y + 1) % 100 padded to two
        // digits, so a y ending in 99 gives a label ending in 00.
        get { int y = DateTime.Today.AddMonths(-3).Year; return $"{y}-{(y + 1) % 100:00}"; }
    }

    /// <summary>
    /// Creates a Performing cost centre whose code is "B" plus the first eight hex digits of a new
    /// GUID, nine characters in all. The tests use that code both as a key in SQL and as text to
    /// look for in pages and JSON.
    /// </summary>
    internal static string NewCC()
    {
        string cc = "B" + Guid.NewGuid().ToString("N")[..8];
        Db.Execute("insert into costcenters (cc_code, cc_name, cc_type) values (@c, 'Site', 'Performing')", ("c", cc));
        return cc;
    }

    private static string NewDca()
    {
        // Uses the same random-code scheme as NewCC with a "D" prefix. The head is stored with
        // type ids {1,2,3} and the name "Head " plus its code, which the dashboard report test
        // looks for.
        string dca = "D" + Guid.NewGuid().ToString("N")[..8];
        Db.Execute("insert into dcas (dcacode, dcaname, cctypeids) values (@d, 'Head ' || @d, '{1,2,3}')", ("d", dca));
        return dca;
    }

    /// <summary>
    /// Both helpers post the fields through Site.Json and return one property of the reply as text.
    /// Data carries save results and messages; status carries the outcome of an approval endpoint.
    /// </summary>
    private static string Data(Site site, string path, params (string, string)[] fields) =>
        site.Json(path, fields).GetProperty("Data").ToString();

    private static string Status(Site site, string path, params (string, string)[] fields) =>
        site.Json(path, fields).GetProperty("status").ToString();

    /// <summary>
    /// Saves a yearly budget under type id 1 for the current Fy. The reply's Data is "Submitted"
    /// when the budget is accepted, or a refusal message such as the already-assigned one that the
    /// level test expects.
    /// </summary>
    private static string SaveCC(Site site, string cc, string amount) =>
        Data(site, "/Budget/SaveCCAssignedBudget", ("CCTypeID", "1"), ("CostCenter", cc), ("Year", Fy), ("Amount", amount), ("Remarks", "yearly"));

    /// <summary>Saves DCA budgets as the account heads' grid does (it posts the user's name).</summary>
    private static string SaveDcas(Site site, string cc, string codes, string amounts)
    {
        // The grid page carries the signed-in user's name in a CreatedBy input, and the regex
        // lifts its value attribute so the save posts what the form would. If the input is absent,
        // the failed match leaves Groups[1].Value empty and an empty CreatedBy is posted.
        string grid = site.Page($"/Budget/ViewDCABudgetDetailsGrid?CCCode={cc}&Year={Fy}&CCTypeId=1");
        string me = Regex.Match(grid, "name=\"CreatedBy\" value=\"([^\"]*)\"").Groups[1].Value;
        // DCACode and DcaAmounts are parallel comma-separated lists: "D1,D2" with "4000,5000"
        // gives 4000 to the first head and 5000 to the second.
        return Data(site, "/Budget/SaveDCAAssignedBudget", ("CCCode", cc), ("FYyear", Fy), ("DCACode", codes), ("DcaAmounts", amounts), ("CreatedBy", me));
    }

    /// <summary>A cost centre with an approved budget and, when given, approved budgets of account heads.</summary>
    private static string ActiveCC(Site admin, string amount, string dcas = null, string dcaAmounts = null)
    {
        // Levels is called for 134 and 136 with no roles after them, and every save here is
        // asserted to come back Submitted. Tests that need approvers call Levels again after this
        // helper, as the DCA tests do before their own saves.
        Levels(134);
        Levels(136);
        string cc = NewCC();
        Assert.Equal("Submitted", SaveCC(admin, cc, amount));
        if (dcas != null)
            Assert.Equal("Submitted", SaveDcas(admin, cc, dcas, dcaAmounts));
        return cc;
    }

    /// <summary>
    /// Looks up the budget id by cost centre alone, without the year. Each test's cost centre is
    /// new, and a second save for the same year is refused, so one row is expected.
    /// </summary>
    private static string BudgetId(string cc) => Db.Scalar("select ccbudgetid from ccbudgets where cc_code = @c", ("c", cc)).ToString();

    /// <summary>
    /// The column is cast to text so numeric columns come back with their stored scale, e.g. 300 as
    /// "300.00". An aggregate expression such as string_agg can also be passed as the column.
    /// Table, column and where are spliced into the SQL while the values go as parameters, and a
    /// missing row yields null through ?.
    /// </summary>
    private static string Row(string table, string column, string where, params (string, object)[] values) =>
        Db.Scalar($"select {column}::text from {table} where {where}", values)?.ToString();

    [Fact]
    public void HubPagesAndLookupsOpen()
    {
        var admin = SignedIn(100);
        // A budget of 1000 is saved so the lookups that list budgeted cost centres have one to
        // return and GetCCDetailsbyID has an amount to report.
        string cc = ActiveCC(admin, "1000");
        string dca = NewDca();
        Assert.Contains("Budget/Index", admin.Json("/Home/GetMenuItems").ToString());
        Assert.Contains("AccountsApproval/VerifyDCABudgetAmend", SignedIn(106).Json("/Home/GetMenuItems").ToString());
        Assert.Contains("Cost center budgets", admin.Page("/Budget/Index"));
        Assert.Contains("AssignCCBudget", admin.Page("/Budget/CreateCCBudget"));
        Assert.Contains("AssignDCABudget", admin.Page("/Budget/CreateDCABudget"));
        string hub = admin.Page("/Budget/AssignCCandDCABudget");
        Assert.Contains("134 CCBudget", hub);
        Assert.Contains("Non Performing", hub);
        string assign = admin.Page("/Budget/AssignCCBudget");
        Assert.Contains(">Performing</option>", assign);
        Assert.Contains(">" + Fy + "</option>", assign);
        string sub = "S" + cc;
        Db.Execute("insert into ccsubtypes (cc_subtype) values (@s)", ("s", sub));
        Db.Execute("update costcenters set cc_subtype = @s where cc_code = @c", ("s", sub), ("c", cc));
        // The sub-type may come from either lookup, so both replies are joined into one string
        // before the check.
        Assert.Contains(sub, admin.Json("/Budget/GetCCSubTypes").ToString() + admin.Json("/Budget/GetCostCenterSubTypes"));
        // The placeholder "-Please Select-" is expected to leave the list unfiltered. "Depot"
        // should exclude the new cost centre, whose sub-type is sub, and sub itself should include
        // it.
        Assert.Contains(cc, admin.Json("/Budget/GetCClist", ("cctype", "1"), ("subtype", "-Please Select-")).ToString());
        Assert.DoesNotContain(cc, admin.Json("/Budget/GetCClist", ("cctype", "1"), ("subtype", "Depot")).ToString());
        Assert.Contains(cc, admin.Json("/Budget/GetCClist", ("cctype", "1"), ("subtype", sub)).ToString());
        // This lookup takes the type by its name, Performing, where the others take the id 1.
        Assert.Contains(cc, admin.Json("/Budget/GetCostCenters", ("CCTypeID", "Performing"), ("SubType", "")).ToString());
        Assert.Contains(Fy, admin.Json("/Budget/GetCCFinancialYear").ToString());
        Assert.Contains("Capital", admin.Json("/Budget/GetAssignCCTypes").ToString());
        // The reply is matched as raw JSON text, so the amount appears as the number 1000 and not
        // as a formatted 1000.00.
        Assert.Contains("\"AssignedBudget\":1000", admin.Json("/Budget/GetCCDetailsbyID", ("CcCode", cc)).ToString());
        Assert.Contains(cc, admin.Page("/Budget/AssignDCABudget"));
        Assert.Contains(cc, admin.Json("/Budget/GetBudgetCCDetails").ToString());
        Assert.Contains(dca, admin.Json("/Budget/GetBudgetDCADetails", ("CcTypeID", "1")).ToString());
        Assert.Contains(">Performing</option>", admin.Page("/Budget/AmendCCBudget"));
        Assert.Contains(">" + Fy + "</option>", admin.Page("/Budget/AmendDCABudget"));
        Assert.Contains(cc, admin.Json("/Budget/GetBudgetAssignedCCByCCType", ("CCtypeId", "1"), ("SubType", ""), ("FnYear", Fy)).ToString());
        Assert.Contains(cc, admin.Json("/Budget/GetBudgetAssignedCCByID", ("CCCode", cc), ("Year", Fy)).ToString());
    }

    [Fact]
    public void CCBudgetWaitsAtEachLevelAndIsActiveWhenApproved()
    {
        var admin = SignedIn(100);
        // Levels gets roles 102 then 104. The assertions below expect 104 to see nothing until 102
        // has verified, and 102's grid to drop the budget once it has.
        Levels(134, 102, 104);
        string cc = NewCC();
        Assert.Equal("Submitted", SaveCC(admin, cc, "50000"));
        // A second save for the same cost centre and year is refused with a message naming both,
        // and the final grid still shows the first amount of 50000.
        Assert.Equal("Budget already assigned to " + cc + " for " + Fy, SaveCC(admin, cc, "1"));
        Assert.Contains("<td>" + cc + "</td>", admin.Page("/Budget/ViewCCDetailsGrid?Year=" + Fy));
        string id = BudgetId(cc);

        var chief = SignedIn(102);
        var sales = SignedIn(104);
        Assert.DoesNotContain(cc, sales.Page("/AccountsApproval/ViewApprovalCCBudgetDetailsGrid"));
        Assert.Contains("Cost center budgets waiting", chief.Page("/AccountsApproval/CostCenterBudgetApproval"));
        Assert.Contains(cc, chief.Page("/AccountsApproval/ViewApprovalCCBudgetDetailsGrid"));
        Assert.Contains("Decision", chief.Page("/AccountsApproval/ViewApproveCCBudget?Budgetid=" + id));
        // The 104 session deciding before 102 has verified gets an empty status instead of a
        // decision.
        Assert.Equal("", Status(sales, "/AccountsApproval/ApproveCCBudget", ("Budgetid", id), ("Action", "Approved")));
        Assert.Equal("Verified", Status(chief, "/AccountsApproval/ApproveCCBudget", ("Budgetid", id), ("Action", "Verified"), ("ApprovalNote", "ok")));
        Assert.DoesNotContain(cc, chief.Page("/AccountsApproval/ViewApprovalCCBudgetDetailsGrid"));
        Assert.Equal("Approved", Status(sales, "/AccountsApproval/ApproveCCBudget", ("Budgetid", id), ("Action", "Approved")));
        // Budget and balance are both 50000.00 because nothing has been assigned to heads yet.
        Assert.Contains("<td>50000.00</td><td>50000.00</td><td>Active</td>", admin.Page("/Budget/ViewCCDetailsGrid"));
    }

    [Fact]
    public void ReturnedCCBudgetIsCorrectedAndRejectedOneStops()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        Levels(134, 102);
        string cc = NewCC();
        SaveCC(admin, cc, "100");
        string id = BudgetId(cc);
        // Returning moves the budget out of 102's grid and into the creator's, and the view then
        // offers the creator a resubmit.
        Assert.Equal("Returned", Status(chief, "/AccountsApproval/ApproveCCBudget", ("Budgetid", id), ("Action", "Returned")));
        Assert.DoesNotContain(cc, chief.Page("/AccountsApproval/ViewApprovalCCBudgetDetailsGrid"));
        Assert.Contains(cc, admin.Page("/AccountsApproval/ViewApprovalCCBudgetDetailsGrid"));
        Assert.Contains("Submit again", admin.Page("/AccountsApproval/ViewApproveCCBudget?Budgetid=" + id));
        // Correcting the returned budget resubmits it and stores the new amount, 300.00 in place
        // of 100.
        Assert.Equal("Submitted", Status(admin, "/AccountsApproval/UpdateCCBudget", ("Budgetid", id), ("Year", Fy), ("Amount", "300"), ("Remarks", "more")));
        Assert.Equal("300.00", Row("ccbudgets", "budgetvalue", "cc_code = @c", ("c", cc)));
        // The budget is no longer in the returned state, so a second update gets an empty status.
        Assert.Equal("", Status(admin, "/AccountsApproval/UpdateCCBudget", ("Budgetid", id), ("Amount", "400")));
        // A rejection ends the flow, and the stored status is Rejected.
        Assert.Equal("Rejected", Status(chief, "/AccountsApproval/ApproveCCBudget", ("Budgetid", id), ("Action", "Rejected")));
        Assert.Equal("Rejected", Row("ccbudgets", "status", "cc_code = @c", ("c", cc)));
    }

    [Fact]
    public void DCABudgetsStayWithinTheCCBudgetAndAreApproved()
    {
        var admin = SignedIn(100);
        string cc = ActiveCC(admin, "10000");
        string d1 = NewDca(), d2 = NewDca();
        // Levels is set for 136 with role 102 only after ActiveCC has run. The cost-centre budget
        // is therefore already active, while the head budgets saved below must wait for 102.
        Levels(136, 102);
        Assert.Contains(d1, admin.Page($"/Budget/ViewDCABudgetDetailsGrid?CCCode={cc}&Year={Fy}&CCTypeId=1"));
        // 4000 + 7000 = 11000 is over the 10000 cost-centre budget, so the save is refused.
        Assert.Equal("DCA budgets exceed the cost center budget", SaveDcas(admin, cc, d1 + "," + d2, "4000,7000"));
        string bare = NewCC();
        // A cost centre with no approved budget for the year cannot take head budgets at all.
        Assert.Equal("No approved budget for " + bare + " in " + Fy, SaveDcas(admin, bare, d1, "1"));
        // 4000 + 5000 = 9000 fits within 10000 and is submitted.
        Assert.Equal("Submitted", SaveDcas(admin, cc, d1 + "," + d2, "4000,5000"));

        var chief = SignedIn(102);
        Assert.Contains("DCA budgets waiting", chief.Page("/AccountsApproval/VerifyDCABudget"));
        Assert.Contains(cc, chief.Page("/AccountsApproval/VerifyDCABudgetGrid"));
        Assert.Contains(d2, chief.Page($"/AccountsApproval/GetVerificationDCABudgetbyCC?CCCode={cc}&Year={Fy}&CCType=Performing"));
        // After approval both head rows are Active, so the distinct aggregate is that single word.
        // The cost centre's balance is 10000 − 9000 = 1000.00.
        Assert.Equal("Approved", Status(chief, "/AccountsApproval/ApproveDCABudget", ("CCCode", cc), ("FYyear", Fy), ("Action", "Approved")));
        Assert.Equal("Active", Row("dcabudgets", "string_agg(distinct status, ',')", "cccode = @c", ("c", cc)));
        Assert.Equal("1000.00", Row("ccbudgets", "balancebudget", "cc_code = @c", ("c", cc)));
    }

    [Fact]
    public void ReturnedDCABudgetsAreCorrected()
    {
        var admin = SignedIn(100);
        string cc = ActiveCC(admin, "10000");
        string d1 = NewDca();
        Levels(136, 102);
        // Saves one head through the single-head endpoint rather than through SaveDcas, with
        // OldBudgetAmount 0 and an empty CreatedBy.
        Assert.Equal("Submitted", Data(admin, "/Budget/SaveDCABudget", ("DCACode", d1), ("CCCode", cc), ("DcaAmounts", "2000"), ("FYyear", Fy),
            ("Remarks", "r"), ("Action", "Save"), ("OldBudgetAmount", "0"), ("CreatedBy", "")));
        var chief = SignedIn(102);
        // Once 102 returns the heads, the creator's grid links to the correction page, which shows
        // the saved 2000.00.
        Assert.Equal("Returned", Status(chief, "/AccountsApproval/ApproveDCABudget", ("CCCode", cc), ("FYyear", Fy), ("Action", "Returned")));
        Assert.Contains("GetUpdationDCABudgetbyCC", admin.Page("/AccountsApproval/VerifyDCABudgetGrid"));
        Assert.Contains("value=\"2000.00\"", admin.Page($"/AccountsApproval/GetUpdationDCABudgetbyCC?CCCode={cc}&Year={Fy}&CCType=Performing"));
        // Resubmitting at 2500 leaves the head row's status text as "0", and the cost centre is
        // back in 102's grid.
        Assert.Equal("Submitted", Status(admin, "/AccountsApproval/UpdateDCAAssignedBudget", ("UCCCode", cc), ("UFYyear", Fy), ("UDCACode", d1), ("UDcaAmounts", "2500")));
        Assert.Equal("0", Row("dcabudgets", "status", "cccode = @c", ("c", cc)));
        Assert.Contains(cc, chief.Page("/AccountsApproval/VerifyDCABudgetGrid"));
    }

    [Fact]
    public void CCBudgetAmendmentChangesTheBudgetWhenApproved()
    {
        var admin = SignedIn(100);
        string d1 = NewDca();
        // The cost centre has 10000 with 9000 assigned to d1, so its balance is 1000.
        string cc = ActiveCC(admin, "10000", d1, "9000");
        Levels(140, 102);
        // The endpoint is expected to echo the ccid it was sent, 5, in its Status property.
        Assert.Equal("5", admin.Json("/Home/saveCCBudgetAmend", ("ccid", "5")).GetProperty("Status").ToString());
        (string, string)[] amend(string type, string value) => new[] { ("CCCode", cc), ("FYYear", Fy), ("AmendmentType", type), ("AmendedValue", value) };
        // Subtracting 2000 is refused because it is more than the 1000 balance.
        Assert.Equal("Amendment exceeds the balance budget of the cost center", Data(admin, "/Budget/SaveCCAmendBudget", amend("Subtraction", "2000")));
        // Adding 5000 is accepted and waits for 102.
        Assert.Equal("Submitted", Data(admin, "/Budget/SaveCCAmendBudget", amend("Addition", "5000")));
        string id = Row("ccbudgetamendments", "max(ccbudgetamendmentid)", "budgetid = @b", ("b", int.Parse(BudgetId(cc))));

        var chief = SignedIn(102);
        Assert.Contains("amendments waiting", chief.Page("/AccountsApproval/VerifyCCAmendBudget"));
        Assert.Contains(cc, chief.Page("/AccountsApproval/ViewVerifyCostCenterAmendBudgetGrid"));
        Assert.Contains("Decision", chief.Page($"/AccountsApproval/ViewApproveCCAmendBudget?AmedBudgetid={id}&AmendType=Addition"));
        Assert.Equal("Returned", Status(chief, "/AccountsApproval/saveCCAmendApproval", ("CCBudgetAmendmentid", id), ("VerificationType", "Returned")));
        Assert.Contains("Submit again", admin.Page($"/AccountsApproval/ViewApproveCCAmendBudget?AmedBudgetid={id}&AmendType=Addition"));
        // Correcting the returned amendment to 6000 leaves the stored budget at 10000.00 until the
        // amendment is approved.
        Assert.Equal("Submitted", Status(admin, "/AccountsApproval/UpdateCCAmendBudget", ("CCBudgetAmendmentid", id), ("AmendmentType", "Addition"), ("AmendedValue", "6000")));
        Assert.Equal("10000.00", Row("ccbudgets", "budgetvalue", "cc_code = @c", ("c", cc)));
        // The view shows the budget as it will become: 10000 + 6000 = 16000.
        Assert.Contains("<td>New budget</td><td>16000.00</td>", chief.Page($"/AccountsApproval/ViewApproveCCAmendBudget?AmedBudgetid={id}&AmendType=Addition"));
        Assert.Equal("Approved", Status(chief, "/AccountsApproval/saveCCAmendApproval", ("CCBudgetAmendmentid", id), ("VerificationType", "Approved")));
        // After approval the budget is 16000.00 and the balance 1000 + 6000 = 7000.00, because the
        // whole addition goes to the unassigned balance.
        Assert.Contains("<td>16000.00</td><td>7000.00</td><td>Active</td>", admin.Page("/Budget/ViewCCDetailsGrid?Year=" + Fy));
    }

    [Fact]
    public void DCAAmendmentsAreStagedSubmittedAndApproved()
    {
        var admin = SignedIn(100);
        string d1 = NewDca(), d2 = NewDca(), d3 = NewDca();
        // d1 gets 4000 and d2 gets 5000 out of 10000, leaving a balance of 1000.
        string cc = ActiveCC(admin, "10000", d1 + "," + d2, "4000,5000");
        Levels(142, 102);
        (string, string)[] amend(string dca, string type, string value) =>
            new[] { ("CCCode", cc), ("FYYear", Fy), ("DCACode", dca), ("AmendmentType", type), ("AmendedValue", value), ("CreatedBy", "") };
        // Before staging, d2 is listed among the heads with no amendment.
        Assert.Contains(d2, admin.Json("/Budget/GetUnAmendedDCAByCCID", ("CCCode", cc), ("FnYear", Fy)).ToString());
        // Each call stages an amendment and replies True. d2 gets two, so three rows are staged
        // and d2 drops out of the unamended list.
        Assert.Equal("True", Data(admin, "/Budget/AmendDCABudgetTemp", amend(d1, "Addition", "800")));
        Assert.Equal("True", Data(admin, "/Budget/AmendDCABudgetTemp", amend(d2, "Subtraction", "300")));
        Assert.Equal("True", Data(admin, "/Budget/AmendDCABudgetTemp", amend(d2, "Subtraction", "1")));
        Assert.DoesNotContain(d2, admin.Json("/Budget/GetUnAmendedDCAByCCID", ("CCCode", cc), ("FnYear", Fy)).ToString());
        var staged = admin.Json("/Budget/GetAmendedDCA", ("CCcode", cc)).EnumerateArray().ToList();
        Assert.Equal(3, staged.Count);
        // Deletes the third staged row. The grid below then shows 300.00 of subtractions, so the
        // removed row is d2's subtraction of 1, leaving +800 on d1 and −300 on d2.
        Assert.Equal("True", Data(admin, "/Budget/DeleteDCAAmendBudget", ("DCABudgetAmendmentId", staged[2].GetProperty("DCABudgetAmendmentId").ToString())));
        // Submits all staged amendments for the cost centre and year together.
        Assert.Equal("Submitted", Data(admin, "/Budget/MultipleDCAAmend", ("CCCode", cc), ("FYYear", Fy)));
        // Single amendments are checked against limits. Adding 900 to d2 is refused against the
        // cost centre's balance, and taking 4001 from d1, which holds 4000, is refused against the
        // head's own balance.
        Assert.Equal("Additions exceed the balance budget of the cost center", Data(admin, "/Budget/SaveSingleDCAAmendBudget", amend(d2, "Addition", "900")));
        Assert.Equal("Amendment exceeds the balance budget of the DCA", Data(admin, "/Budget/SaveSingleDCAAmendBudget", amend(d1, "Subtraction", "4001")));

        var chief = SignedIn(102);
        Assert.Contains("amendments waiting", chief.Page("/AccountsApproval/VerifyDCABudgetAmend"));
        // Additions of 800.00, subtractions of 300.00 and a net of 800 − 300 = 500.00.
        Assert.Contains("<td>800.00</td><td>300.00</td><td>500.00</td>", chief.Page("/AccountsApproval/VerifyDCABudgetAmendGrid"));
        Assert.Contains("Decision", chief.Page($"/AccountsApproval/GetVerifyDCABudgetAmendbyId?CCCode={cc}&Fyear={Fy}&Ctype=Performing&Status=0"));
        Assert.Contains("<td>300.00</td>", chief.Page($"/AccountsApproval/GetDCABudgetAmendgrid?CCCode={cc}&Fyear={Fy}&Status=0"));
        Assert.Equal("Returned", Status(chief, "/AccountsApproval/ApproveDCABudgetAmend", ("CCCode", cc), ("FYYear", Fy), ("Action", "Returned")));
        Assert.Contains("Submit again", admin.Page($"/AccountsApproval/GetVerifyDCABudgetAmendbyId?CCCode={cc}&Fyear={Fy}&Ctype=Performing&Status=Returned"));
        Assert.Equal("Submitted", Status(admin, "/AccountsApproval/UpdateApprovalDCABudgetAmend", ("CCCode", cc), ("FYYear", Fy)));
        Assert.Equal("Approved", Status(chief, "/AccountsApproval/ApproveDCABudgetAmend", ("CCCode", cc), ("FYYear", Fy), ("Action", "Approved")));
        // After approval d1's budget is 4000 + 800 = 4800.00 and d2's balance 5000 − 300 =
        // 4700.00. The cost centre's balance is 1000 − 800 + 300 = 500.00.
        Assert.Equal("4800.00", Row("dcabudgets", "dcabudgetvalue", "cccode = @c and dcacode = @d", ("c", cc), ("d", d1)));
        Assert.Equal("4700.00", Row("dcabudgets", "dcabudgetbalance", "cccode = @c and dcacode = @d", ("c", cc), ("d", d2)));
        Assert.Equal("500.00", Row("ccbudgets", "balancebudget", "cc_code = @c", ("c", cc)));

        Levels(136, 102);
        // Assigns the remaining 500 to the new head d3 using indexed field names for a list of
        // details. The cost-centre balance drops to 0.00 on submission, before any approval.
        Assert.Equal("Submitted", Data(admin, "/Budget/AssignDCABudgetFromAmendment", ("CCCode", cc), ("FYyear", Fy),
            ("DCABudgetDetails[0].DCACode", d3), ("DCABudgetDetails[0].DCABudgetValue", "500")));
        Assert.Equal("0.00", Row("ccbudgets", "balancebudget", "cc_code = @c", ("c", cc)));
        // Returned head budgets are corrected through the same update endpoint as before, here d3
        // down to 400.
        Assert.Equal("Returned", Status(chief, "/AccountsApproval/ApproveDCABudget", ("CCCode", cc), ("FYyear", Fy), ("Action", "Returned")));
        Assert.Contains(cc, admin.Page("/AccountsApproval/VerifyDCABudgetGrid"));
        Assert.Equal("Submitted", Status(admin, "/AccountsApproval/UpdateDCAAssignedBudget", ("UCCCode", cc), ("UFYyear", Fy), ("UDCACode", d3), ("UDcaAmounts", "400")));
    }

    [Fact]
    public void DashboardShowsApprovedBudgetsOnly()
    {
        var admin = SignedIn(100);
        string d1 = NewDca();
        // The budget is 7000, with 2500 of it on d1.
        string cc = ActiveCC(admin, "7000", d1, "2500");
        // With role 102 now given for 134, the second cost centre's 900 stays waiting and must not
        // appear on the landing page.
        Levels(134, 102);
        string waiting = NewCC();
        SaveCC(admin, waiting, "900");
        string home = admin.Page("/Login/LandingPage");
        // The landing page shows the budget without decimals, 7000, while the report below shows
        // them.
        Assert.Contains("<td>" + cc + "</td><td>7000</td>", home);
        Assert.DoesNotContain(waiting, home);
        string report = admin.Page("/Login/ViewHomeReportChart?CCCode=" + cc);
        Assert.Contains("<td>" + d1 + " Head " + d1 + "</td><td>2500.00</td>", report);
        // Balance is 7000 − 2500 = 4500.00.
        Assert.Contains("<td>Balance</td><td>4500.00</td>", report);
    }
}
