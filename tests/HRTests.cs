/*
 * Exercises the HR master and rule screens end to end through a signed-in site and direct database
 * access. Each test creates its own rows, with names made unique by a Guid fragment, and saves
 * them through the JSON endpoints. It then checks that a second identical save answers Exist,
 * reads the rows back in grids, pickers and lookups, and usually deletes them. Category and State
 * prepare or look up rows straight in the database, while Text pulls one string out of an
 * endpoint's JSON answer.
 */
using System.Text.Json;

namespace LanroMex.Tests;

/// <summary>HR masters and rules: categories, the HRRules tabs, designations and banks.</summary>
public class HRTests
{
    /// <summary>
    /// Appends the first eight hex digits of a new Guid, so the prefix "C" becomes a nine-character
    /// code that will not repeat across runs and cannot collide with earlier test data in the
    /// duplicate checks.
    /// </summary>
    private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    /// <summary>A new employee category (reporting to Management); its id.</summary>
    internal static string Category() =>
        Db.Scalar("insert into empcategorys (categorycode, categoryname, reporttoid) values (@c, @c, 1) returning categoryid", ("c", Unique("C"))).ToString();

    /// <summary>
    /// Looks up a state's id by its exact name; the tests post it in the state fields and compare
    /// it with State_ID values in the JSON state lists.
    /// </summary>
    private static string State(string name) => Db.Scalar("select state_id from states where state_name = @n", ("n", name)).ToString();

    /// <summary>
    /// GetProperty throws KeyNotFoundException when the key is absent, so a changed answer shape
    /// fails the test here instead of comparing against null.
    /// </summary>
    private static string Text(JsonElement answer, string key) => answer.GetProperty(key).GetString();

    [Fact]
    public void CategoryIsAddedFromTheMenuListedEditedAndADuplicateRefused()
    {
        // The four page checks confirm that the index, grid, registration and add screens render
        // with the expected link, grid call, form and Management option.
        var hr = SignedIn(108);
        Assert.Contains("/HR/HRRules", hr.Page("/HR/Index"));
        Assert.Contains("GetAllEmpCategories", hr.Page("/HR/ShowEmployeeGrid"));
        Assert.Contains("StaffRegistration", hr.Page("/HR/EmployeeRegistration"));
        Assert.Contains(">Management</option>", hr.Page("/HR/AddEmpCategory"));
        string code = Unique("K");
        Assert.Equal("Saved", Text(hr.Json("/HR/InsertNewEmpCategory", ("CategoryCode", code), ("CategoryName", code + " staff"), ("ReportToId", "1")), "result"));
        // The same code with a different name is refused, so uniqueness is expected to rest on the
        // code.
        Assert.Equal("Exist", Text(hr.Json("/HR/InsertNewEmpCategory", ("CategoryCode", code), ("CategoryName", "other"), ("ReportToId", "1")), "result"));
        // ReportToId 1 is listed by name as Management in the cell next to the new category's
        // name.
        Assert.Contains("<td>" + code + " staff</td><td>Management</td>", hr.Page("/HR/GetAllEmpCategories"));

        string id = Db.Scalar("select categoryid from empcategorys where categorycode = @c", ("c", code)).ToString();
        var reportTo = hr.Json("/HR/GetEmpReportToCategories", ("Categoryid", id));
        // A category is not offered as its own report-to category, so its id must be absent from
        // this list.
        Assert.DoesNotContain(reportTo.EnumerateArray(), c => c.GetProperty("CategoryId").GetInt32().ToString() == id);
        Assert.Contains("value=\"" + code + " staff\"", hr.Page("/HR/EditEmployeeCategory?CategoryId=" + id));
        // Update answers under JsonResponse, not result; ReportToId 2 is then expected to display
        // as Staff in the grid below.
        Assert.Equal("Updated", Text(hr.Json("/HR/UpdateEmpCategory", ("CategoryId", id), ("CategoryCode", code), ("CategoryName", code + " site"), ("ReportToId", "2")), "JsonResponse"));
        Assert.Contains("<td>" + code + " site</td><td>Staff</td>", hr.Page("/HR/GetAllEmpCategories"));
        // Changing the code to MGMT, which the test expects another category to hold already, is
        // refused on update as well as on insert.
        Assert.Equal("Exist", Text(hr.Json("/HR/UpdateEmpCategory", ("CategoryId", id), ("CategoryCode", "MGMT"), ("CategoryName", "x"), ("ReportToId", "1")), "JsonResponse"));
    }

    [Fact]
    public void HolidayIsSavedForItsStatesListedOnceAndDeleted()
    {
        var hr = SignedIn(108);
        Assert.Contains("HolidaysRules", hr.Page("/HR/HRRules"));
        Assert.Contains(">Karnataka</option>", hr.Page("/HR/HolidaysRules"));
        Assert.Contains(hr.Json("/HR/BindAllCostCenterStates").EnumerateArray(), s => s.GetProperty("State_Name").GetString() == "Telangana");
        Assert.Contains(hr.Json("/HR/BindAllCccodes").EnumerateArray(), c => c.GetProperty("CC_Code").GetString() == "CC-02");
        // Month 1 to 12 and day 1 to 28, padded to two digits, give a valid date in every month;
        // the random choice spreads runs over different dates.
        string key = Unique("H"), name = key + "'s Day", date = $"2091-{Random.Shared.Next(1, 13):00}-{Random.Shared.Next(1, 29):00}";
        // Clears that date first so the first save below cannot be answered Exist because of a
        // holiday left on it.
        Db.Execute("delete from holidays where holidaydate = @d::date", ("d", date));
        // SelectedState appears twice, posting both states as one multi-valued field; the grid
        // later joins them as Karnataka, Telangana in a single row.
        var fields = new[] { ("HolidayName", name), ("HolidayDate", date), ("HolidayType", "Normal"), ("SelectedState", State("Karnataka")), ("SelectedState", State("Telangana")) };
        Assert.Equal("Saved", Text(hr.Json("/HR/InsertHolidays", fields), "result"));
        // Posting the very same fields a second time must be refused.
        Assert.Equal("Exist", Text(hr.Json("/HR/InsertHolidays", fields), "result"));
        string grid = hr.Page("/HR/GetAllHolidays");
        // The apostrophe in the name is HTML-encoded as &#39; in the cell text.
        Assert.Contains("<td>" + date + "</td><td>" + key + "&#39;s Day</td><td>Normal</td><td>Karnataka, Telangana</td>", grid);
        Assert.Contains("Holidayname: '" + key + "\\u0027s Day'", grid);
        // Deletion is keyed by name and date and removes the holiday for both states, so no trace
        // of the key is left in the grid.
        Assert.Equal("Deleted", Text(hr.Json("/HR/DeleteHolidays", ("Holidayname", name), ("Holidaydate", date)), "result"));
        Assert.DoesNotContain(key, hr.Page("/HR/GetAllHolidays"));
    }

    [Fact]
    public void LeaveRuleIsSavedPerCategoryAndStateCheckedAndDeleted()
    {
        var hr = SignedIn(108);
        // A fresh category has no leave rule yet, which the first NotExist check relies on.
        string category = Category(), state = State("Maharashtra");
        Assert.Contains(">Sick Leave</option>", hr.Page("/HR/ELorPaidLeave"));
        Assert.Contains(hr.Json("/HR/GetRemainingLeaves").EnumerateArray(), t => t.GetProperty("LeaveTypeName").GetString() == "Casual Leave");
        Assert.Equal("NotExist", Text(hr.Json("/HR/CheckifLeaveExist", ("leavetypeid", "2"), ("CategoryId", category), ("States", state)), "Existtype"));
        // Leave type 2 with 12 leaves, one credited monthly and no carry forward; the same array
        // is posted twice to test the duplicate refusal.
        var fields = new[] { ("LeaveTypeId", "2"), ("ELPaidCategoryId", category), ("SelectedState", state), ("NoofLeaves", "12"), ("CarryforwardToNextYear", "No"),
            ("Creditedby", "Monthly"), ("NofleavesForCredited", "1"), ("ElPaidLeaveEffectiveDate", "2026-04-01") };
        Assert.Equal("Saved", Text(hr.Json("/HR/InsertELorPaidLeaves", fields), "result"));
        Assert.Equal("Exist", Text(hr.Json("/HR/InsertELorPaidLeaves", fields), "result"));
        Assert.Equal("Exist", Text(hr.Json("/HR/CheckifLeaveExist", ("leavetypeid", "2"), ("CategoryId", category), ("States", state)), "Existtype"));
        // This endpoint answers with a bare JSON string rather than an object, so GetString is
        // called on the root element.
        Assert.Equal("Monthly", hr.Json("/HR/GetCreditedPortionForLeave", ("Leavetypeid", "2"), ("Categoryid", category)).GetString());
        // Once the category has a rule for leave type 2, it drops out of the categories offered
        // for that type.
        Assert.DoesNotContain(hr.Json("/HR/GetEmpCategoriesForOtherLeaves", ("Leavetypeid", "2")).EnumerateArray(), c => c.GetProperty("CategoryId").GetInt32().ToString() == category);

        // The category has exactly one leave rule row, so the scalar returns that rule's id.
        string id = Db.Scalar("select elpaidid from leaverules where categoryid = @c", ("c", int.Parse(category))).ToString();
        // Names made by Category() start with C, so this matches a Sick Leave row whose category
        // starts with C, as the new one does.
        Assert.Contains("<td>Sick Leave</td><td>C", hr.Page("/HR/GetAllELorPaidLeaves"));
        Assert.Equal("Deleted", Text(hr.Json("/HR/DeleteELorPaidLeavess", ("ELPaidId", id)), "result"));
        // After the delete the same check reports NotExist again, showing the rule is gone.
        Assert.Equal("NotExist", Text(hr.Json("/HR/CheckifLeaveExist", ("leavetypeid", "2"), ("CategoryId", category), ("States", state)), "Existtype"));
    }

    [Fact]
    public void AdvanceRuleTakesItsAccountHeadsOncePerCategoryAndIsDeleted()
    {
        var hr = SignedIn(108);
        string category = Category(), dca = Unique("D"), sub = Unique("S");
        // A fresh account-head code makes the advance-rules page list it, and lets the sub head
        // below attach to it alone.
        Db.Execute("insert into dcas (dcacode, dcaname) values (@d, 'Staff advances')", ("d", dca));
        // The insert-select takes the dcaid of the head just created, so the sub head belongs to
        // it.
        Db.Execute("insert into subdcas (subdcacode, subdcaname, dcaid) select @s, 'Long-term', dcaid from dcas where dcacode = @d", ("s", sub), ("d", dca));
        Assert.Contains(">" + dca + "</option>", hr.Page("/HR/AdvanceRules"));
        // The new head has only this one sub head, so the first element of the list must be it.
        Assert.Equal(sub, hr.Json("/HR/GetSubDCAbyDCA", ("DCACode", dca))[0].GetProperty("SubDCAIDSTR").GetString());
        var fields = new[] { ("CategoryId", category), ("EmpServiceYears", "2"), ("LTAAmountLimitExceed", "Yes"), ("LTAApplicableForNP", "No"), ("LTADCA", dca), ("LTASubDCA", sub),
            ("SAAmountLimitExceed", "Yes"), ("SAApplicableForNP", "No"), ("EffectiveDate", "2026-04-01") };
        Assert.Equal("Saved", Text(hr.Json("/HR/SaveHRAdvanceRule", fields), "result"));
        Assert.Equal("Exist", Text(hr.Json("/HR/SaveHRAdvanceRule", fields), "result"));
        // A category that already has an advance rule is no longer offered for a new one.
        Assert.DoesNotContain(hr.Json("/HR/GetEmpCategoriesForAdvanceRule").EnumerateArray(), c => c.GetProperty("CategoryId").GetInt32().ToString() == category);
        // The grid shows the head and sub-head codes joined by a single space.
        Assert.Contains("<td>" + dca + " " + sub + "</td>", hr.Page("/HR/GetAllAdvanceRules"));

        string id = Db.Scalar("select advanceid from advancerules where categoryid = @c", ("c", int.Parse(category))).ToString();
        // This delete answers under Result with a capital R.
        Assert.Equal("Deleted", Text(hr.Json("/HR/DeleteAdvanceRule", ("AdvanceId", id)), "Result"));
        Assert.DoesNotContain(dca, hr.Page("/HR/GetAllAdvanceRules"));
    }

    [Fact]
    public void NoticePeriodIsSavedOncePerCategoryAndDeleted()
    {
        var hr = SignedIn(108);
        string category = Category();
        // The new category is offered in the notice-period picker only until it has a rule, as the
        // check after the save shows.
        Assert.Contains("value=\"" + category + "\"", hr.Page("/HR/NoticePeriod"));
        var fields = new[] { ("NoticePeriodCategoryId", category), ("ProbationAge", "6"), ("InProbServingNoticePeriod", "15"), ("AfterProbServingNoticePeriod", "60"), ("NPEffectiveDate", "2026-04-01") };
        Assert.Equal("Saved", Text(hr.Json("/HR/SaveHRNoticePeriodRule", fields), "Result"));
        Assert.Equal("Exist", Text(hr.Json("/HR/SaveHRNoticePeriodRule", fields), "Result"));
        Assert.DoesNotContain("value=\"" + category + "\"", hr.Page("/HR/NoticePeriod"));
        // Probation 6, then 15 and 60 days of notice, appear in this column order with the
        // effective date.
        Assert.Contains("<td>6</td><td>15</td><td>60</td><td>2026-04-01</td>", hr.Page("/HR/GetNoticePeriodData"));
        string id = Db.Scalar("select noticeperiodid from noticeperiodrules where noticeperiodcategoryid = @c", ("c", int.Parse(category))).ToString();
        Assert.Equal("Deleted", Text(hr.Json("/HR/DeleteNoticePeriod", ("NoticePeriodId", id)), "Result"));
    }

    [Fact]
    public void StaffSalaryHeadsAndLabourMinimumWagesAreSavedPerStateShownAndDeleted()
    {
        var hr = SignedIn(108);
        string category = Category(), state = State("Tamil Nadu");
        Assert.Contains(">Semi-Skilled</option>", hr.Page("/HR/SalaryMinWages"));
        // HeadNames, HeadTypes, PercentageorAmountstypes and PercentageorAmounts are parallel
        // comma lists, where the i-th entry of each forms one head: Basic Earning 15000 Amount,
        // HRA Earning 40 Percentage, and Canteen Deduction 250.5 Amount.
        var staff = new[] { ("StaffType", "Staff"), ("CategoryId", category), ("SWSelectedState", state), ("HeadNames", "Basic,HRA,Canteen"),
            ("HeadTypes", "Earning,Earning,Deduction"), ("PercentageorAmountstypes", "Amount,Percentage,Amount"), ("PercentageorAmounts", "15000,40,250.5"), ("EffectiveDate", "2026-04-01") };
        Assert.Equal("Saved", Text(hr.Json("/HR/SaveHRSalaryRules", staff), "Result"));
        // A second save for the same category and state is refused.
        Assert.Equal("Exist", Text(hr.Json("/HR/SaveHRSalaryRules", staff), "Result"));
        // The state drops out of the states offered for this category once its heads are saved.
        Assert.DoesNotContain(hr.Json("/HR/GetStatesListForSalary", ("CategoryId", category)).EnumerateArray(), s => s.GetProperty("State_ID").GetInt32().ToString() == state);
        // Values are printed with two decimals, so 15000 shows as 15000.00, 40 as 40.00 and 250.5
        // as 250.50.
        Assert.Contains("Basic (Earning) 15000.00 Amount, HRA (Earning) 40.00 Percentage, Canteen (Deduction) 250.50 Amount", hr.Page("/HR/GetAllBasicSalaryHeads"));
        Assert.Contains("<td>HRA</td><td>Earning</td><td>40.00 Percentage</td>", hr.Page($"/HR/ShowHeadGrid?Categoryid={category}&stateid={state}"));
        // The summary grid shows only the number of heads, 3 here.
        Assert.Contains("Tamil Nadu</td><td>Staff</td><td>3 heads</td>", hr.Page("/HR/GetAllSalaryHeads"));
        // Staff heads are deleted by category and state, not by an id.
        Assert.Equal("Deleted", Text(hr.Json("/HR/DeleteSalaryHeadMinWages", ("StaffType", "Staff"), ("CategoryId", category), ("StateId", state)), "Result"));

        // Wipes every High-Skilled wage in any state, so the first labour save is not refused and
        // the id lookup below finds this row alone.
        Db.Execute("delete from minwages where skilltype = 'High-Skilled'");
        // Labour wages are keyed by skill type and state instead of category, and carry an amount
        // and a DA value.
        var labour = new[] { ("StaffType", "Labour"), ("SkillType", "High-Skilled"), ("SWSelectedState", state), ("Amount", "712.25"), ("DA", "40"), ("EffectiveDate", "2026-04-01") };
        Assert.Equal("Saved", Text(hr.Json("/HR/SaveHRSalaryRules", labour), "Result"));
        Assert.Equal("Exist", Text(hr.Json("/HR/SaveHRSalaryRules", labour), "Result"));
        Assert.DoesNotContain(hr.Json("/HR/GetCostCenterStatesForMinWage", ("Skilltype", "High-Skilled")).EnumerateArray(), s => s.GetProperty("State_ID").GetInt32().ToString() == state);
        Assert.Contains("<td>Tamil Nadu</td><td>High-Skilled</td><td>712.25</td>", hr.Page("/HR/GetAllMinWages"));
        string id = Db.Scalar("select labourwageid from minwages where skilltype = 'High-Skilled'").ToString();
        // Labour rows are deleted by id, which is sent under the nested field name
        // MinimumWageData.LabourWageId.
        Assert.Equal("Deleted", Text(hr.Json("/HR/DeleteSalaryHeadMinWages", ("StaffType", "Labour"), ("MinimumWageData.LabourWageId", id)), "Result"));
        Assert.DoesNotContain("High-Skilled</td>", hr.Page("/HR/GetAllMinWages"));
    }

    [Fact]
    public void GratuityAndPFESIRulesInForceAreTheLatestSaved()
    {
        var hr = SignedIn(108);
        // Next(3, 99) gives 3 to 98; the random period lets the page text identify this save among
        // rules left by earlier runs, since the page must show the latest one.
        int years = Random.Shared.Next(3, 99);
        Assert.Equal("Saved", Text(hr.Json("/HR/SaveHRGratuityRule", ("ElgibilityInYear", years.ToString()), ("InDays", "15"), ("EffectiveDate", "2026-04-01")), "Result"));
        Assert.Contains("after " + years + " years, 15 days", hr.Page("/HR/GratuityRules"));

        Assert.Equal("Saved", Text(hr.Json("/HR/SaveHRPFESIRule", ("EmployeeContribution", "12"), ("EmployerContribution", "12"), ("PFAdminCharge", "0.5"),
            ("PFEffectDate", "2026-04-01"), ("ESISalaryLimit", "21000"), ("ESIPercentage", "0.75"), ("ESIEmployerPercentage", "3.25"), ("ESIEffectDate", "2026-04-01")), "Result"));
        // The ESI employer percentage from the last save appears as a field value on the rules
        // page.
        Assert.Contains("value=\"3.25\"", hr.Page("/HR/PFESIRules"));
        Assert.Contains("<td>21000.00</td><td>0.75</td><td>3.25</td>", hr.Page("/HR/PFESIHistoryGrid"));
        // Answers a bare JSON string for employee reference E1, which is expected to be Exist.
        Assert.Equal("Exist", hr.Json("/HR/CheckifESIExistforCC", ("EmpRefno", "E1")).GetString());
    }

    [Fact]
    public void ProfessionalTaxIsSavedOncePerCategoryAndStateAndDeleted()
    {
        var hr = SignedIn(108);
        string category = Category(), state = State("Karnataka");
        Assert.Contains(">Karnataka</option>", hr.Page("/HR/TaxRules"));
        // ApplicaleToWhome 15000 shows unchanged in the grid, while 1.5 shows as 1.50.
        var fields = new[] { ("CategoryId", category), ("PTSelectedState", state), ("ApplicaleToWhome", "15000"), ("PercentageInSalary", "1.5"), ("EffectiveDate", "2026-04-01") };
        Assert.Equal("Saved", Text(hr.Json("/HR/SaveHRTaxRule", fields), "Result"));
        Assert.Equal("Exist", Text(hr.Json("/HR/SaveHRTaxRule", fields), "Result"));
        // Once a tax rule holds the state for this category, the state is no longer offered for
        // it.
        Assert.DoesNotContain(hr.Json("/HR/GetStatesListForTax", ("CategoryId", category)).EnumerateArray(), s => s.GetProperty("State_ID").GetInt32().ToString() == state);
        string id = Db.Scalar("select professionaltaxid from professionaltaxrules where categoryid = @c", ("c", int.Parse(category))).ToString();
        Assert.Contains("<td>Karnataka</td><td>15000</td><td>1.50</td>", hr.Page("/HR/ProfessionalTaxGrid"));
        Assert.Equal("Deleted", Text(hr.Json("/HR/DeleteProfessionalTax", ("ProfessionalTaxId", id)), "Result"));
    }

    [Fact]
    public void PayrollDaysAreSavedPerYearReplacedAndDeleted()
    {
        var hr = SignedIn(108);
        // Builds a label from the current year and the last two digits of the next year, so a year
        // Y reads Y-yy with yy taken from Y+1; the page must offer that label.
        string year = Db.Scalar("select extract(year from now())::int || '-' || right((extract(year from now())::int + 1)::text, 2)").ToString();
        Assert.Contains(">" + year + "</option>", hr.Page("/HR/Otherconfigurations"));
        Assert.Equal("Saved", Text(hr.Json("/HR/SavePayRoleDate", ("Year", year), ("PayroleDate", "25"), ("PaymentDay", "3"), ("EffectiveDate", "2026-04-01")), "status"));
        // A second save for the same year, without EffectiveDate, still answers Saved and replaces
        // both values, so the grid shows 26 and 5, not 25 and 3.
        Assert.Equal("Saved", Text(hr.Json("/HR/SavePayRoleDate", ("Year", year), ("PayroleDate", "26"), ("PaymentDay", "5")), "status"));
        string grid = hr.Page("/HR/OtherRulesGrid");
        Assert.Contains("<td>" + year + "</td><td>PayRollGenerationDay</td><td>26</td>", grid);
        Assert.Contains("<td>" + year + "</td><td>PaymentDay</td><td>5</td>", grid);
        // Deletes only the PaymentDay key of that year and leaves the PayRollGenerationDay row in
        // place.
        Assert.Equal("Deleted", Text(hr.Json("/HR/DeleteOtherRules", ("Key", "PaymentDay"), ("Year", year)), "status"));
        Assert.DoesNotContain("<td>PaymentDay</td>", hr.Page("/HR/OtherRulesGrid"));
    }

    [Fact]
    public void BanksAndDesignationsAreAddedAndListed()
    {
        var hr = SignedIn(108);
        string bank = Unique("Bank ");
        Assert.Contains("BankName", hr.Page("/HR/AddEmployeeBank"));
        // Banks answer under JsonResponse, and a repeat of the same name is refused.
        Assert.Equal("Saved", Text(hr.Json("/HR/SaveEmployeeBank", ("BankName", bank)), "JsonResponse"));
        Assert.Equal("Exist", Text(hr.Json("/HR/SaveEmployeeBank", ("BankName", bank)), "JsonResponse"));
        Assert.Contains("<td>" + bank + "</td>", hr.Page("/HR/EmpBankGrid"));
        Assert.Contains(hr.Json("/HR/BindAllEmployeeBanks").EnumerateArray(), b => b.GetProperty("BankName").GetString() == bank);

        string designation = Unique("Surveyor ");
        Assert.Contains("/Home/SaveDesignation", hr.Page("/HR/AddEmpDesignation"));
        // The answer is not checked; the grid below shows whether the designation was saved.
        hr.Json("/Home/SaveDesignation", ("DesignationName", designation));
        Assert.Contains("<td>" + designation + "</td>", hr.Page("/HR/EmpDesignationGrid"));
    }
}
