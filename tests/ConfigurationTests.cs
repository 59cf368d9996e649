using System.Text.Json;

namespace LanroMex.Tests;

public class ConfigurationTests
{
    private static Site Admin() => TaxTests.SignedIn(100);

    private static string Respid(JsonElement e) => e.GetProperty("respid").ToString();

    /// <summary>A new account head with one sub account head; returns their codes.</summary>
    private static (string Dca, string SubDca) NewSubDca()
    {
        string dca = TaxTests.Unique("D"), sub = TaxTests.Unique("S");
        Db.Execute("insert into dcas (dcacode, dcaname) values (@d, 'Assets ' || @d)", ("d", dca));
        Db.Execute("insert into subdcas (subdcacode, subdcaname, dcacode) values (@s, 'Vehicles ' || @s, @d)", ("s", sub), ("d", dca));
        return (dca, sub);
    }

    [Fact]
    public void PageSettingIsSavedPerCodeUpdatedAndRefusedWhileTheCodeWaitsForApproval()
    {
        var admin = Admin();
        Assert.Contains("<option value=\"CashPayment\">Cash payment</option>", admin.Page("/Accounts/PageLevelconfig"));
        Assert.Contains("CostCenter", admin.Json("/Accounts/Getcodes", ("code", "CashPayment")).ToString());
        string cc = TaxTests.Unique("C");
        Db.Execute("insert into costcenters (cc_code, cc_name, cc_type) values (@c, 'Site ' || @c, 'Performing')", ("c", cc));
        Assert.Contains(cc + " - Site " + cc, admin.Json("/Accounts/GetAllcodes", ("code", "CostCenter"), ("codetext", ""), ("codefor", "CashPayment")).ToString());
        Assert.Equal("False", Respid(admin.Json("/Accounts/Checkexistpending", ("AllCode", cc))));

        (string, string)[] setting = { ("Configurationfor", "CashPayment"), ("Code", "CostCenter"), ("AllCode", cc), ("ConfigValue", "Yes") };
        Assert.Equal("Saved", Respid(admin.Json("/Accounts/SavePLCDetails", setting)));
        Assert.Equal("Updated", Respid(admin.Json("/Accounts/SavePLCDetails", setting[..3].Append(("ConfigValue", "No")).ToArray())));
        var current = admin.Json("/Accounts/GetCheckconfigtype", ("code", "CostCenter"), ("codetext", cc), ("codefor", "CashPayment"));
        Assert.Equal("No", current[0].GetProperty("ConfigValue").GetString());
        Assert.Contains("<td>CostCenter</td><td>" + cc + "</td><td>No</td>", admin.Page("/Accounts/ViewConfiginfo?code=CashPayment"));

        Db.Execute("insert into approvals (moid, recordid, workflowlevelid, status) select 106, cc_id::text, 1, '0' from costcenters where cc_code = @c", ("c", cc));
        Assert.Equal("True", Respid(admin.Json("/Accounts/Checkexistpending", ("AllCode", cc))));
    }

    [Fact]
    public void CostCenterDayLimitIsSetAndChanged()
    {
        var admin = Admin();
        Assert.Contains("<option value=\"CC-02\">CC-02 - Site North</option>", admin.Page("/Accounts/CostCenterDayLimitconfig"));
        Assert.Equal("Saved", Respid(admin.Json("/Accounts/SaveCCDayLimitDetails", ("CostCenter", "CC-03"), ("DayLimit", "5000"))));
        Assert.Contains("<td>CC-03</td><td>Site South</td><td>5000.00</td>", admin.Page("/Accounts/ViewCCWithDayLimit"));
        admin.Json("/Accounts/SaveCCDayLimitDetails", ("CostCenter", "CC-03"), ("DayLimit", "7500.5"));
        Assert.Contains("<td>CC-03</td><td>Site South</td><td>7500.50</td>", admin.Page("/Accounts/ViewCCWithDayLimit"));
    }

    [Fact]
    public void CompanyDepreciationIsSetPerYearAndShownBesideThePreviousYear()
    {
        var admin = Admin();
        var (_, sub) = NewSubDca();
        Assert.Contains("<option value=\"2025-26\">2025-26</option>", admin.Page("/Accounts/CompanyDepreciationConfigure"));
        Assert.Equal("Saved", Respid(admin.Json("/Accounts/SaveCompanyDepreciationConfig", ("Fyear", "2025-26"), ("Type", "Company"), ("SubDCAs", sub), ("Percentages", "15"))));
        admin.Json("/Accounts/SaveCompanyDepreciationConfig", ("Fyear", "2026-27"), ("Type", "Company"), ("SubDCAs", sub), ("Percentages", "12.5"));
        Assert.Contains("<td>" + sub + "</td><td>Vehicles " + sub + "</td><td>15.00</td><td><input data-subdca=\"" + sub + "\" value=\"12.50\" /></td>",
            admin.Page("/Accounts/CompanyDepreciationConfigureGrid?FYear=2026-27&PrevYear=2025-26&Type=Company"));
        Assert.Contains("<td></td><td><input data-subdca=\"" + sub + "\" /></td>",
            admin.Page("/Accounts/CompanyDepreciationConfigureGrid?FYear=2026-27&PrevYear=2025-26&Type=IT"));
    }

    [Fact]
    public void AssetDepreciationRateIsChanged()
    {
        var admin = Admin();
        Assert.Contains("To Be Changed As", admin.Page("/Accounts/AssetDepPercentageConfigure"));
        Assert.Equal("Saved", Respid(admin.Json("/Accounts/SaveCCAssetDepDetails", ("ToBeChangedAs", "10"), ("ChangedNewValue", "250"))));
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
        string code = TaxTests.Unique("T");
        Assert.Equal("Saved", Respid(admin.Json("/Accounts/SaveTDSName", ("AddTdscode", code), ("AddTdsName", "Contractors " + code))));
        Assert.Equal("Exists", Respid(admin.Json("/Accounts/SaveTDSName", ("AddTdscode", code), ("AddTdsName", "Again"))));
        Assert.Contains("Contractors " + code, admin.Json("/Accounts/GetTDSNames").ToString());
        string screen = admin.Page("/Accounts/TDSConfigure");
        Assert.Contains("<option value=\"" + code + "\">Contractors " + code + "</option>", screen);
        Assert.Contains("<option value=\"" + dca + "\">", screen);
        Assert.Equal(sub, admin.Json("/Accounts/GetSDCA", ("code", dca))[0].GetProperty("TDSsdcaid").GetString());
        Assert.Equal("Saved", Respid(admin.Json("/Accounts/SaveTDSConfigDetails", ("TDSCode", code), ("DCACode", dca), ("SDCACode", sub),
            ("Date", "2026-04-01"), ("HUFRate", "1"), ("OtherRate", "2"))));
        Assert.Contains("<td>Contractors " + code + "</td><td>" + dca + "</td><td>" + sub + "</td><td>2026-04-01</td><td>1</td><td>2</td>",
            admin.Page("/Accounts/ViewTDSConfigGrid?code=" + code));
    }
}
