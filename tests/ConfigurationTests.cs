/*
 * Exercises the accounts and master configuration screens: page settings per code, cost center day
 * limits, depreciation rates, TDS names and rates, close requests for masters and bank accounts,
 * accrued interest, overhead and depreciation values. Data the screens need is seeded straight
 * into the database through Db, often under codes from TaxTests.Unique. Results are read back
 * through the JSON replies, the rendered HTML and SQL queries. Two small helpers read a reply's
 * respid or Status. The close tests that pass through approvers set levels with Levels and reset
 * them in a finally block.
 */
using System.Text.Json;

namespace LanroMex.Tests;

public class ConfigurationTests
{
    /// <summary>
    /// Every test here enters data as the session for 100.
    /// </summary>
    private static Site Admin() => SignedIn(100);

    /// <summary>
    /// Uses JsonElement.ToString, which returns a string's value as is and a JSON true or false as
    /// "True" or "False", so boolean replies can be compared as text.
    /// </summary>
    private static string Respid(JsonElement e) => e.GetProperty("respid").ToString();

    /// <summary>A new account head with one sub account head; returns their codes.</summary>
    private static (string Dca, string SubDca) NewSubDca()
    {
        string dca = TaxTests.Unique("D"), sub = TaxTests.Unique("S");
        Db.Execute("insert into dcas (dcacode, dcaname) values (@d, 'Assets ' || @d)", ("d", dca));
        // The sub head is linked through an insert-select on the head's dcaid, so it must run
        // after the head's insert. Names are built with the SQL || operator, for example 'Vehicles
        // ' followed by the code.
        Db.Execute("insert into subdcas (subdcacode, subdcaname, dcaid) select @s, 'Vehicles ' || @s, dcaid from dcas where dcacode = @d", ("s", sub), ("d", dca));
        return (dca, sub);
    }

    [Fact]
    public void PageSettingIsSavedPerCodeUpdatedAndRefusedWhileTheCodeWaitsForApproval()
    {
        var admin = Admin();
        Assert.Contains("<option value=\"CashPayment\">Cash payment</option>", admin.Page("/Accounts/PageLevelconfig"));
        // Getcodes lists the kinds of code a configuration can target, and for CashPayment that
        // includes CostCenter.
        Assert.Contains("CostCenter", admin.Json("/Accounts/Getcodes", ("code", "CashPayment")).ToString());
        string cc = TaxTests.Unique("C");
        Db.Execute("insert into costcenters (cc_code, cc_name, cc_type) values (@c, 'Site ' || @c, 'Performing')", ("c", cc));
        // GetAllcodes shows each cost center as its code, a dash and its name, so the new one
        // appears as the code followed by " - Site " and the code again.
        Assert.Contains(cc + " - Site " + cc, admin.Json("/Accounts/GetAllcodes", ("code", "CostCenter"), ("codetext", ""), ("codefor", "CashPayment")).ToString());
        // An approvals row for module 120, keyed by the cost center's numeric id, does not make
        // the code count as pending. "on conflict do nothing" lets the insert pass if that row
        // already exists.
        Db.Execute("insert into approvals (moid, recordid, workflowlevelid, status) select 120, cc_id::text, 1, '0' from costcenters where cc_code = @c on conflict do nothing", ("c", cc));
        Assert.Equal("False", Respid(admin.Json("/Accounts/Checkexistpending", ("AllCode", cc))));

        (string, string)[] setting = { ("Configurationfor", "CashPayment"), ("Code", "CostCenter"), ("AllCode", cc), ("ConfigValue", "Yes") };
        // The first save of a setting replies Saved. Saving the same first three fields again with
        // another value replies Updated instead of adding a row. setting[..3] keeps those three
        // pairs, and LINQ Append adds ConfigValue No.
        Assert.Equal("Saved", Respid(admin.Json("/Accounts/SavePLCDetails", setting)));
        Assert.Equal("Updated", Respid(admin.Json("/Accounts/SavePLCDetails", setting[..3].Append(("ConfigValue", "No")).ToArray())));
        var current = admin.Json("/Accounts/GetCheckconfigtype", ("code", "CostCenter"), ("codetext", cc), ("codefor", "CashPayment"));
        // The stored value read back is the updated No.
        Assert.Equal("No", current[0].GetProperty("ConfigValue").GetString());
        Assert.Contains("<td>CostCenter</td><td>" + cc + "</td><td>No</td>", admin.Page("/Accounts/ViewConfiginfo?code=CashPayment"));

        // A 106 row keyed by the code text itself turns the pending check True.
        Db.Execute("insert into approvals (moid, recordid, workflowlevelid, status) values (106, @c, 1, '0')", ("c", cc));
        Assert.Equal("True", Respid(admin.Json("/Accounts/Checkexistpending", ("AllCode", cc))));
    }

    [Fact]
    public void CostCenterDayLimitIsSetAndChanged()
    {
        var admin = Admin();
        // CC-02 and CC-03, named Site North and Site South, are expected to exist already; this
        // test creates no cost center.
        Assert.Contains("<option value=\"CC-02\">CC-02 - Site North</option>", admin.Page("/Accounts/CostCenterDayLimitconfig"));
        Assert.Equal("Saved", Respid(admin.Json("/Accounts/SaveCCDayLimitDetails", ("CostCenter", "CC-03"), ("DayLimit", "5000"))));
        Assert.Contains("<td>CC-03</td><td>Site South</td><td>5000.00</td>", admin.Page("/Accounts/ViewCCWithDayLimit"));
        // Saving again for the same cost center overwrites the limit, and the grid shows amounts
        // with two decimals, so 7500.5 appears as 7500.50.
        admin.Json("/Accounts/SaveCCDayLimitDetails", ("CostCenter", "CC-03"), ("DayLimit", "7500.5"));
        Assert.Contains("<td>CC-03</td><td>Site South</td><td>7500.50</td>", admin.Page("/Accounts/ViewCCWithDayLimit"));
    }

    [Fact]
    public void CompanyDepreciationIsSetPerYearAndShownBesideThePreviousYear()
    {
        var admin = Admin();
        var (_, sub) = NewSubDca();
        Assert.Contains("<option value=\"2025-26\">2025-26</option>", admin.Page("/Accounts/CompanyDepreciationConfigure"));
        // Rates are kept per financial year and type: 15 for 2025-26 and 12.5 for 2026-27, both of
        // type Company.
        Assert.Equal("Saved", Respid(admin.Json("/Accounts/SaveCompanyDepreciationConfig", ("Fyear", "2025-26"), ("Type", "Company"), ("SubDCAs", sub), ("Percentages", "15"))));
        admin.Json("/Accounts/SaveCompanyDepreciationConfig", ("Fyear", "2026-27"), ("Type", "Company"), ("SubDCAs", sub), ("Percentages", "12.5"));
        // The 2026-27 grid shows the previous year's 15.00 as plain text and the current 12.50 in
        // an editable input tagged with the sub head code.
        Assert.Contains("<td>" + sub + "</td><td>Vehicles " + sub + "</td><td>15.00</td><td><input data-subdca=\"" + sub + "\" value=\"12.50\" /></td>",
            admin.Page("/Accounts/CompanyDepreciationConfigureGrid?FYear=2026-27&PrevYear=2025-26&Type=Company"));
        // Nothing was saved for type IT, so the previous-year cell is empty and the input has no
        // value.
        Assert.Contains("<td></td><td><input data-subdca=\"" + sub + "\" /></td>",
            admin.Page("/Accounts/CompanyDepreciationConfigureGrid?FYear=2026-27&PrevYear=2025-26&Type=IT"));
    }

    [Fact]
    public void AssetDepreciationRateIsChanged()
    {
        var admin = Admin();
        Assert.Contains("To Be Changed As", admin.Page("/Accounts/AssetDepPercentageConfigure"));
        Assert.Equal("Saved", Respid(admin.Json("/Accounts/SaveCCAssetDepDetails", ("ToBeChangedAs", "10"), ("ChangedNewValue", "250"))));
        // The second save replaces the first, so the current rate and value read 11 and 300 rather
        // than 10 and 250.
        admin.Json("/Accounts/SaveCCAssetDepDetails", ("ToBeChangedAs", "11"), ("ChangedNewValue", "300"));
        var current = admin.Json("/Accounts/GetDepPercentage")[0];
        Assert.Equal("11", current.GetProperty("CurrentDepreciationRate").GetString());
        Assert.Equal("300", current.GetProperty("CurrentDepreciationvalue").GetString());
    }

    [Fact]
    public void TdsNameIsAddedOnceAndItsRatesAreSetAgainstAnAccountHead()
    {
        var admin = Admin();
        var (dca, sub) = NewSubDca();
        // These two fields separate this head from the fresh one created further down, which the
        // TDS screen does not list.
        Db.Execute("update dcas set dcatypeid = 2, typeoftaxid = 2 where dcacode = @d", ("d", dca));
        string code = TaxTests.Unique("T");
        Assert.Equal("Saved", Respid(admin.Json("/Accounts/SaveTDSName", ("AddTdscode", code), ("AddTdsName", "Contractors " + code))));
        // A second save with the same TDS code replies Exists, whatever name is sent.
        Assert.Equal("Exists", Respid(admin.Json("/Accounts/SaveTDSName", ("AddTdscode", code), ("AddTdsName", "Again"))));
        Assert.Contains("Contractors " + code, admin.Json("/Accounts/GetTDSNames").ToString());
        string screen = admin.Page("/Accounts/TDSConfigure");
        Assert.Contains("<option value=\"" + code + "\">Contractors " + code + "</option>", screen);
        Assert.Contains("<option value=\"" + dca + "\">", screen);
        // NewSubDca().Dca makes another head without the type fields set above.
        Assert.DoesNotContain("<option value=\"" + NewSubDca().Dca + "\">", admin.Page("/Accounts/TDSConfigure"));
        // GetSDCA returns the head's sub head under the name TDSsdcaid.
        Assert.Equal(sub, admin.Json("/Accounts/GetSDCA", ("code", dca))[0].GetProperty("TDSsdcaid").GetString());
        // The HUF and other rates are saved from a date, and the grid row shows them in that order
        // after the date.
        Assert.Equal("Saved", Respid(admin.Json("/Accounts/SaveTDSConfigDetails", ("TDSCode", code), ("DCACode", dca), ("SDCACode", sub),
            ("Date", "2026-04-01"), ("HUFRate", "1"), ("OtherRate", "2"))));
        Assert.Contains("<td>Contractors " + code + "</td><td>" + dca + "</td><td>" + sub + "</td><td>2026-04-01</td><td>1</td><td>2</td>",
            admin.Page("/Accounts/ViewTDSConfigGrid?code=" + code));
    }

    /// <summary>
    /// Turns a JSON null Status into a C# null so Assert.Null can check a refused decision. Any
    /// other value must be a string, or GetString throws.
    /// </summary>
    private static string Status(JsonElement e) => e.GetProperty("Status").ValueKind == JsonValueKind.Null ? null : e.GetProperty("Status").GetString();

    [Fact]
    public void AgencyCloseWaitsAtEachLevelAndTheLastApprovalClosesIt()
    {
        var admin = Admin();
        // Levels is called for 236 with no approvers before the agency is saved. Module 907 then
        // gets two levels, 102 and then 108, for the close request.
        Levels(236);
        string name = TaxTests.Unique("A");
        admin.Json("/Home/SaveAgency", ("AgencyName", name));
        // The agency id is read back by its unique name and used as the code in the screen URL,
        // which passes AgencyId=0.
        string code = Db.Scalar("select agencyid from termloanagencies where agencyname = @n", ("n", name)).ToString();
        string screen = "/Home/ViewCloseAgency?AgencyId=0&AgencyCode=" + code + "&AgencyName=" + name;
        Levels(907, 102, 108);
        try
        {
            Assert.Contains("Closing date", admin.Page(screen));
            Assert.Equal("Submitted", Status(admin.Json("/Home/CloseAgencyNotifications", ("AgencyId", code), ("AgencyName", name), ("ClosingDate", "2026-12-31"), ("CloseRemarks", "repaid"))));
            // The screen reports the pending request as status 0 at level 1 of 2, matching the two
            // approvers set for 907.
            Assert.Contains("Close requested for 2026-12-31: repaid (status 0, level 1 of 2)", admin.Page(screen));
            var chief = SignedIn(102);
            var hr = SignedIn(108);
            Assert.DoesNotContain(code, hr.Page("/Home/VerifyCloseTLAgency"));
            Assert.Contains("<td>" + code + "</td><td>" + name + "</td><td>2026-12-31</td><td>repaid</td>", chief.Page("/Home/VerifyCloseTLAgency"));
            Assert.Contains("Decision", chief.Page(screen));
            // The second level posting before the first gets a null Status back, and the chief can
            // still verify afterwards.
            Assert.Null(Status(hr.Json("/Home/CloseAgencyNotifications", ("AgencyId", code))));
            Assert.Equal("Verified", Status(chief.Json("/Home/CloseAgencyNotifications", ("AgencyId", code), ("CloseRemarks", "ok"))));
            // The last level's approval replies Closed, and the agency grid and the all-masters
            // list both show it closed.
            Assert.Equal("Closed", Status(hr.Json("/Home/CloseAgencyNotifications", ("AgencyId", code), ("CloseRemarks", "ok"))));
            Assert.Contains(name + "</td><td></td><td>Closed</td><td>Closed</td>", admin.Page("/Home/ViewTLAgencyGrid"));
            // CloseDetailsForAll lists close requests across masters and labels this one
            // TermLoanAgency.
            Assert.Contains("<td>TermLoanAgency</td><td>" + code + "</td><td>" + name + "</td><td>2026-12-31</td><td>repaid</td><td>Closed</td>", admin.Page("/Home/CloseDetailsForAll"));
        }
        finally
        {
            Levels(907);
        }
    }

    [Fact]
    public void ReturnedCloseIsRequestedAgainRejectedLeavesTheRecordOpen()
    {
        var admin = Admin();
        var chief = SignedIn(102);
        string cc = BudgetTests.NewCC();
        Levels(901, 102);
        try
        {
            (string, string)[] request = { ("CCCode", cc), ("CCName", "Site"), ("ClosingDate", "2026-06-30") };
            // The same request array is posted both at first and again after the return, and each
            // time it replies Submitted.
            Assert.Equal("Submitted", Status(admin.Json("/Home/SaveCCCloseNotifications", request)));
            // The approver posts only the code and an Action, and the reply's Status echoes the
            // decision taken.
            Assert.Equal("Returned", Status(chief.Json("/Home/SaveCCCloseNotifications", ("CCCode", cc), ("Action", "Returned"))));
            Assert.Contains("Last close request: Returned", admin.Page("/Home/ViewCloseCostCenter?CCId=0&CCCode=" + cc + "&CCType=&CCName=Site"));
            Assert.Equal("Submitted", Status(admin.Json("/Home/SaveCCCloseNotifications", request)));
            Assert.Contains("<td>" + cc + "</td><td>Site</td><td>2026-06-30</td>", chief.Page("/Home/VerifyCloseCostCenter"));
            Assert.Equal("Rejected", Status(chief.Json("/Home/SaveCCCloseNotifications", ("CCCode", cc), ("Action", "Rejected"))));
            // A rejected close leaves the cost center Active.
            Assert.Equal("Active", Db.Scalar("select status from costcenters where cc_code = @c", ("c", cc)));
        }
        finally
        {
            Levels(901);
        }
    }

    [Fact]
    public void EveryMasterIsClosedAtOnceWithoutHierarchyABankAccountByItsFinalClose()
    {
        var admin = Admin();
        var (dca, sub) = NewSubDca();
        string cc = BudgetTests.NewCC(), code = TaxTests.Unique("X");
        Db.Execute("insert into itcodes (itcode, itname) values (@c, 'I')", ("c", code));
        Db.Execute("insert into clients (client_code, client_name) values (@c, 'C')", ("c", code));
        Db.Execute("insert into subclients (subclientcode, clientcode, branch) values (@c, @c, 'B')", ("c", code));
        // Each entry holds one master's close screen, save action, verify page and form fields.
        // The item code, client and sub-client share one code, each in its own table.
        var masters = new (string Screen, string Save, string Verify, (string, string)[] Fields)[]
        {
            ("ViewCloseCostCenter?CCId=0&CCType=&CCName=Site&CCCode=" + cc, "SaveCCCloseNotifications", "VerifyCloseCostCenter", new[] { ("CCCode", cc) }),
            ("ViewCloseDCA?DcaId=0&DCAType=&DCAName=D&DCACode=" + dca, "CloseDcaNotifications", "VerifyCloseDCA", new[] { ("DCACode", dca) }),
            ("ViewCloseSubDCA?Subdcaid=0&Dcaid=0&Sdcaname=S&Dcaname=D&SubDcacode=" + sub, "CloseSubDcaNotifications", "VerifyCloseSubDCA", new[] { ("SubDCACode", sub) }),
            ("ViewCloseITCode?ItId=0&Itname=I&ItCode=" + code, "CloseITNotifications", "VerifyCloseIT", new[] { ("ItCode", code) }),
            ("ViewCloseClient?ClientName=C&ClientCode=" + code, "CloseClientNotifications", "VerifyCloseClient", new[] { ("Client_Code", code) }),
            ("ViewCloseSubClient?SubClientCode=" + code, "CloseSubClientNotifications", "VerifyCloseSubClient", new[] { ("SubClientCode", code) }),
        };
        foreach (var m in masters)
        {
            Assert.Contains("Closing date", admin.Page("/Home/" + m.Screen));
            // No approver acts in between, so each save is expected to reply Closed at once, after
            // which the screen reports the last request as Closed.
            Assert.Equal("Closed", Status(admin.Json("/Home/" + m.Save, m.Fields)));
            Assert.Contains("Last close request: Closed", admin.Page("/Home/" + m.Screen));
            Assert.Contains("close requests waiting", admin.Page("/Home/" + m.Verify));
        }
        Assert.Equal("Closed", Db.Scalar("select status from costcenters where cc_code = @c", ("c", cc)));
        Assert.Equal("Closed", Db.Scalar("select status from dcas where dcacode = @c", ("c", dca)));
        Assert.Equal("Closed", Db.Scalar("select status from subdcas where subdcacode = @c", ("c", sub)));
        // Counts how many of the three rows sharing the code are Closed. count(*) comes back as a
        // long, hence 3L.
        Assert.Equal(3L, Db.Scalar(@"select count(*) from (select status from itcodes where itcode = @c union all select status from clients where client_code = @c
            union all select status from subclients where subclientcode = @c) s where status = 'Closed'", ("c", code)));
        Assert.Contains("Sub client code", admin.Page("/Home/CloseSubClientForClient"));

        string bank = Db.Scalar("insert into bankdetails (bankname, accountno) values ('B', '1') returning bankid").ToString(), screen = "/Home/ViewCloseBankAccount?BankName=B&Accno=1&BankId=" + bank;
        // Closing a bank account before any close request has been approved is refused with "Close
        // not approved".
        Assert.Equal("Close not approved", Status(admin.Json("/Home/CloseBankAccounts", ("Bankid", bank))));
        // The bank request replies Approved rather than Closed, and the screen then offers Close
        // now. The account closes only on the later CloseBankAccounts call.
        Assert.Equal("Approved", Status(admin.Json("/Home/SaveBankCloseNotifications", ("Bankid", bank), ("BankName", "B"), ("ClosingDate", "2026-01-31"))));
        Assert.Contains("Close now", admin.Page(screen));
        Assert.Contains("Bank accounts: close requests waiting", admin.Page("/Home/VerifyCloseBank"));
        Assert.Equal("Closed", Status(admin.Json("/Home/CloseBankAccounts", ("Bankid", bank))));
        Assert.Contains("Last close request: Closed", admin.Page(screen));
        // bankid is bound as an int, parsed from the text the insert returned.
        Assert.Equal("Closed", Db.Scalar("select status from bankdetails where bankid = @b", ("b", int.Parse(bank))));
    }

    [Fact]
    public void AccruedInterestAndOverheadPercentApplyFromTheirLatestDate()
    {
        var admin = Admin();
        string cc = BudgetTests.NewCC();
        Assert.Contains("<option value=\"" + cc + "\">" + cc + " - Site</option>", admin.Page("/Home/AccruedInterestConfig"));
        Assert.Equal("Saved", Status(admin.Json("/Home/SaveCCAccurateValues", ("CostCenter", cc), ("InterestRate", "8.5"), ("wefdate", "2026-04-01"))));
        // This rate has an earlier wef date, so the grid below still shows 8.50 from 2026-04-01:
        // the value with the latest date applies, not the one saved last.
        admin.Json("/Home/SaveCCAccurateValues", ("CostCenter", cc), ("InterestRate", "9"), ("wefdate", "2026-01-01"));
        Assert.Contains("<td>" + cc + "</td><td>Site</td><td>Accrued</td><td>8.50</td><td>0</td><td></td><td>2026-04-01</td>",
            admin.Page("/Home/CCOverheadAndDepreciationGrid?Type=Accrued"));

        Assert.Contains("Overhead %", admin.Page("/Home/OverHeadPercentageConfig"));
        Assert.Equal("Saved", Status(admin.Json("/Home/SaveCCOverheadValues", ("CostCenter", cc), ("overheadpercent", "12.5"), ("wefdate", "2026-05-01"))));
        // The percent comes back as text with two decimals, so 12.5 reads as 12.50.
        Assert.Equal("12.50", admin.Json("/Home/GetCCOverheadpercent", ("CCCvalue", cc))[0].GetProperty("overheadpercent").GetString());
        Assert.Contains("<td>" + cc + "</td><td>Site</td><td>Overhead</td><td>12.50</td>", admin.Page("/Home/OverHeadPercentageConfigGrid?Type=Overhead"));

        Assert.Contains("Overhead", admin.Page("/Home/CCOverheadAndDepreciation"));
        // The cost center appears in the Accrued list but not in the Depreciation list, since only
        // accrued interest was saved for it.
        Assert.Contains(cc + " - Site", admin.Json("/Home/GetAccurateDepreciationCC", ("Type", "Accrued")).ToString());
        Assert.DoesNotContain(cc, admin.Json("/Home/GetAccurateDepreciationCC", ("Type", "Depreciation")).ToString());
        Assert.Contains("\"wefdate\":\"2026-", admin.Json("/Home/Getwefdate").ToString());
    }

    [Fact]
    public void DepreciationIsAddedThenUpdatedAndAnUpdateNeedsOne()
    {
        var admin = Admin();
        string cc = BudgetTests.NewCC();
        Assert.Contains("DepreciationPercentage", admin.Page("/Home/DepreciationConfig"));
        (string, string)[] update = { ("Otype", "Update"), ("ReportType", "DepreciationValue"), ("CostCenter", cc), ("Value", "1200") };
        // An Update before any Add is refused with "No depreciation to update".
        Assert.Equal("No depreciation to update", Status(admin.Json("/Home/SaveCCDepValues", update)));
        Assert.Equal("Saved", Status(admin.Json("/Home/SaveCCDepValues", ("Otype", "Add"), ("ReportType", "DepreciationPercentage"), ("CostCenter", cc),
            ("Value", "10"), ("wefdate", "2026-04-01"))));
        // After the Add, the same Update replies Updated.
        Assert.Equal("Updated", Status(admin.Json("/Home/SaveCCDepValues", update)));
        var current = admin.Json("/Home/GetCCValue", ("CCCvalue", cc))[0];
        Assert.Equal("1200.00", current.GetProperty("ccvalue").GetString());
        // The grid row shows percentage 0, value 1200.00 and report type DepreciationValue. It
        // keeps the wef date 2026-04-01 from the Add, since the update sent none.
        Assert.Contains("<td>" + cc + "</td><td>Site</td><td>Depreciation</td><td>0</td><td>1200.00</td><td>DepreciationValue</td><td>2026-04-01</td>",
            admin.Page("/Home/DepriciationConfigGrid"));
    }
}
