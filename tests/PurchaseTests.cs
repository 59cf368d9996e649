/*
 * Drives the purchase masters through the running site over HTTP and checks results in the
 * database: HSN codes, item codes with their category and group lookups, vendors, and the GST
 * heads chosen for an invoice. The static Purchase helpers insert ready-made Active rows straight
 * into the tables. PurchaseMastersTests saves a record as role 100, then has the roles of a
 * freshly set approval hierarchy decide on it level by level. Each hierarchy test sets the
 * operation's levels with Levels before its try block and clears them in finally, so a failed
 * assertion still leaves the operation with no hierarchy. Grids are read by regex on the returned
 * HTML: Purchase.Link follows a row's link, and a hidden Rowid field gives the id to post back.
 */
using System.Text.RegularExpressions;

namespace LanroMex.Tests;

/// <summary>Sign-ins and approval hierarchies for the purchase tests.</summary>
public static class Purchase
{
    /// <summary>An approved item code (name "Item " + code) at the price.</summary>
    public static string Item(decimal price = 100, string dca = null)
    {
        // The code is "T" plus nine hex characters from a new GUID, ten characters in all. The row
        // is written already Active with fixed group codes. A null dca reaches the column as a
        // database null, because Db turns null parameters into DBNull.
        string code = "T" + Code(9);
        Db.Execute("insert into itemcodes (itemcode, itemname, itemcategorycode, majorgroupcode, subgroupcode, specificationcode, units, basicprice, itemdca, status) values (@c, 'Item ' || @c, '9', '01', '01', '001', 'Nos', @p, @d, 'Active')",
            ("c", code), ("p", price), ("d", dca));
        return code;
    }

    /// <summary>An approved indent of the cost centre for the quantity of the item at its price; returns its number and line id.</summary>
    public static (string Indent, string Line) ActiveIndent(string cc, string item, decimal qty)
    {
        // Indent numbers join the cost centre, "/IND/" and six hex characters, so cost centre
        // "CC1" gives something like "CC1/IND/3fa9c2".
        string indent = cc + "/IND/" + Code(6);
        Db.Execute("insert into indents (indentno, costcenter, moid, status) values (@i, @c, 278, 'Active')", ("i", indent), ("c", cc));
        // The line copies the item's price from itemcodes and stores price times quantity, so
        // price 100 and quantity 3 give amount 300. An unknown item code selects no row, so Scalar
        // returns null and ToString throws.
        string line = Db.Scalar("insert into indentitems (indentno, costcenter, itemcode, quantity, basicprice, amount) select @i, @c, itemcode, @q, basicprice, basicprice * @q from itemcodes where itemcode = @t returning indentlistid",
            ("i", indent), ("c", cc), ("q", qty), ("t", item)).ToString();
        return (indent, line);
    }

    /// <summary>An approved vendor of the type; returns its code.</summary>
    public static string Vendor(string type = "Service Provider")
    {
        // Vendor codes are "W" plus nine hex characters; the row is inserted Active, so it needs
        // no approval before use.
        string code = "W" + Code(9);
        Db.Execute("insert into vendors (vendorcode, type, vendorname, state, status) values (@c, @t, 'Vendor ' || @c, 'Maharashtra', 'Active')", ("c", code), ("t", type));
        return code;
    }

    /// <summary>
    /// Gives the financial year that starts in April as "start-end" with the end cut to two digits.
    /// Any day from April on uses the current year and January to March the year before. Because of
    /// the modulo 100, a start year ending in 99 gets "00" as its end.
    /// </summary>
    public static string Fy
    {
        get { var d = DateTime.Today; int y = d.Month >= 4 ? d.Year : d.Year - 1; return y + "-" + ((y + 1) % 100).ToString("00"); }
    }

    /// <summary>A new account head with this year's budget of the amount for the cost centre; returns its code.</summary>
    public static string Budget(string cc, decimal amount)
    {
        // Each call creates a fresh head, so the budget row is the only one for that cost centre,
        // head and year; its value and its balance both start at the amount.
        string dca = "D" + Code(9);
        Db.Execute("insert into dcas (dcacode, dcaname) values (@d, 'Head ' || @d)", ("d", dca));
        Db.Execute("insert into dcabudgets (cccode, dcacode, fyyear, dcabudgetvalue, dcabudgetbalance) values (@c, @d, @f, @a, @a)", ("c", cc), ("d", dca), ("f", Fy), ("a", amount));
        return dca;
    }

    /// <summary>
    /// Reads the remaining balance; the cast throws if no budget row matches, because Scalar then
    /// returns null.
    /// </summary>
    public static decimal BudgetLeft(string cc, string dca) =>
        (decimal)Db.Scalar("select dcabudgetbalance from dcabudgets where cccode = @c and dcacode = @d", ("c", cc), ("d", dca));

    /// <summary>
    /// Takes the first length characters of a GUID's 32 hex digits, so length must be 0 to 32; the
    /// default of 8 gives codes like "9f2c0b1e".
    /// </summary>
    public static string Code(int length = 8) => Guid.NewGuid().ToString("N")[..length];

    /// <summary>The href of the grid row holding the text.</summary>
    public static string Link(string grid, string text) =>
        Regex.Match(grid, Regex.Escape(text) + @"(?:.|\n)*?href=""([^""]*)""").Groups[1].Value.Replace("&amp;", "&");
}

/// <summary>
/// Every call to SignedIn makes a new login and a new Site, so each role here acts in its own
/// cookie session.
/// </summary>
public class PurchaseMastersTests
{
    /// <summary>
    /// Posts a complete HSN form under the given code, with CGST and SGST at 9 and IGST at 18, and
    /// returns the JSON Result text, such as "Submitted" or the duplicate message.
    /// </summary>
    private static string SaveHsn(Site site, string code) =>
        site.Json("/Purchase/SaveHSNDetails", ("TransactionType", "1"), ("Category", "Goods"), ("HSNCategory", "Iron and Steel"), ("HSNCode", code),
            ("Cgstrate", "9"), ("Sgstrate", "9"), ("Igstrate", "18"), ("Remarks", "Bars " + code)).GetProperty("Result").GetString();

    /// <summary>
    /// Loads the grid, follows the link of the row that contains code, and reads the numeric Rowid
    /// from a hidden input whose name comes before its value. It then posts the decision with
    /// remarks "r " plus the decision, which later edit pages show. If the row or the input is
    /// absent, an empty Rowid is posted.
    /// </summary>
    private static string Decide(Site site, string grid, string code, string decision, string handler)
    {
        string view = site.Page(Purchase.Link(site.Page(grid), code));
        string rowid = Regex.Match(view, @"name=""Rowid"" value=""(\d+)""").Groups[1].Value;
        return site.Json(handler, ("Rowid", rowid), ("appstatus", decision), ("Remarks", "r " + decision)).GetProperty("Result").GetString();
    }

    /// <summary>
    /// Operation 286 gets two levels, role 102 then role 108. The code must pass the first level
    /// before the second sees it, and it is listed for selection only after the last level
    /// approves.
    /// </summary>
    [Fact]
    public void HsnCodeWaitsAtEachLevelAndIsOfferedWhenApproved()
    {
        var admin = SignedIn(100);
        Assert.Contains("Iron and Steel", admin.Page("/Purchase/HSNCreation"));
        Assert.Contains("Purchase/HSNCreation", admin.Json("/Home/GetMenuItems").ToString());
        Assert.Contains("HSN codes", admin.Page("/Purchase/Index") + admin.Page("/Purchase/VerifyHSNCreation"));
        Levels(286, 102, 108);
        try
        {
            string code = Purchase.Code();
            Assert.Equal("Submitted", SaveHsn(admin, code));
            // A second save of the same code is refused, which shows that the first save was
            // stored while it waits.
            Assert.Equal("HSN Code Already Exists", SaveHsn(admin, code));
            var chief = SignedIn(102);
            var hr = SignedIn(108);
            // Until the first level has verified, the second-level user's grid must not show the
            // code.
            Assert.DoesNotContain(code, hr.Page("/Purchase/VerifyHSNCreationGrid"));
            Assert.Equal("Verified", Decide(chief, "/Purchase/VerifyHSNCreationGrid", code, "Verified", "/Purchase/ApproveHSNCode"));
            Assert.DoesNotContain(code, admin.Json("/Purchase/GetHSNCodes").ToString());
            // The last level's approval answers "Active" rather than "Approved"; only after it do
            // GetHSNCodes and the Goods list include the code.
            Assert.Equal("Active", Decide(hr, "/Purchase/VerifyHSNCreationGrid", code, "Approved", "/Purchase/ApproveHSNCode"));
            Assert.Contains(code, admin.Json("/Purchase/GetHSNCodes").ToString());
            Assert.Contains(code, admin.Json("/Purchase/GetHsn", ("id", "Goods")).ToString());
        }
        finally
        {
            // Levels with no roles only deletes the hierarchy, which restores operation 286 even
            // after a failed assertion.
            Levels(286);
        }
    }

    /// <summary>
    /// With a single level, a Returned decision sends the code back to its creator, who opens it
    /// from the same grid, edits it and resubmits.
    /// </summary>
    [Fact]
    public void ReturnedHsnCodeIsEditedAndSubmittedAgain()
    {
        var admin = SignedIn(100);
        Levels(286, 102);
        try
        {
            string code = Purchase.Code();
            SaveHsn(admin, code);
            var chief = SignedIn(102);
            Assert.Equal("Returned", Decide(chief, "/Purchase/VerifyHSNCreationGrid", code, "Returned", "/Purchase/ApproveHSNCode"));
            string edit = admin.Page(Purchase.Link(admin.Page("/Purchase/VerifyHSNCreationGrid"), code));
            Assert.Contains("r Returned", edit);
            // The edit form writes type="hidden" between name and value, so this pattern differs
            // from the one in Decide.
            string rowid = Regex.Match(edit, @"name=""Rowid"" type=""hidden"" value=""(\d+)""").Groups[1].Value;
            // Only the rates are posted with the Rowid; the chief's grid then shows the new IGST
            // of 12 in its own cell.
            Assert.Equal("Submitted", admin.Json("/Purchase/UpdateHSNData", ("Rowid", rowid), ("Cgstrate", "6"), ("Sgstrate", "6"), ("Igstrate", "12"))
                .GetProperty("Result").GetString());
            Assert.Contains("<td>12</td>", chief.Page("/Purchase/VerifyHSNCreationGrid"));
        }
        finally
        {
            Levels(286);
        }
    }

    /// <summary>
    /// An item code joins the category, major group, subgroup and specification codes, so category
    /// 7 with 01, 01 and 001 gives "70101001". The test first builds each part through its own save
    /// endpoint.
    /// </summary>
    [Fact]
    public void ItemCodeIsBuiltFromItsGroupsAndApproved()
    {
        var admin = SignedIn(100);
        // A category one above the highest numeric one is unused. Tests run one at a time, because
        // parallelization is disabled for the assembly.
        string cat = Db.Scalar("select coalesce(max(categorycode::int), 0) + 1 from itemcategorys").ToString();
        // On conflict do nothing lets a rerun meet the head and subhead rows left by an earlier
        // run for the same category number.
        Db.Execute("insert into dcas (dcacode, dcaname) values (@c, 'Materials') on conflict do nothing", ("c", "DCA-P" + cat));
        Db.Execute("insert into subdcas (subdcacode, subdcaname, dcaid) select @s, 'Steel', dcaid from dcas where dcacode = @c on conflict do nothing", ("s", "SDCA-P" + cat), ("c", "DCA-P" + cat));
        Assert.Equal("Saved", admin.Json("/Purchase/SaveItemCategory", ("ItemCategoryCode", cat), ("ItemCategoryName", "Cat " + cat), ("ItemcodeDca", "DCA-P" + cat))
            .GetProperty("Result").GetString());
        // A second save of the same category code is refused, even under a different name.
        Assert.Equal("Category Code Already Exists", admin.Json("/Purchase/SaveItemCategory", ("ItemCategoryCode", cat), ("ItemCategoryName", "x")).GetProperty("Result").GetString());
        Assert.Equal("Saved", admin.Json("/Purchase/SaveMajorGroup", ("ItemCategoryCode", cat), ("Majorgroupcode", "01"), ("Majorgroupname", "Steel")).GetProperty("Result").GetString());
        string unit = "U" + Purchase.Code(6);
        Assert.Equal("Saved", admin.Json("/Purchase/SaveUnits", ("Units", unit)).GetProperty("Result").GetString());
        string form = admin.Page("/Purchase/ItemCodeCreation");
        Assert.Contains("Cat " + cat, form);
        Assert.Contains(unit, form);
        Assert.Equal("DCA-P" + cat, admin.Json("/Purchase/GetDcas", ("id", cat))[0].GetProperty("DCACode").GetString());
        Assert.Contains("SDCA-P" + cat, admin.Json("/Purchase/GetSDcas", ("id", "DCA-P" + cat)).ToString());
        Assert.Contains("Steel", admin.Json("/Purchase/GetMajougroupcode", ("val", cat), ("txt", "")).ToString());
        // Before any item exists under this category, 01 and 01, the next specification offered is
        // 001; after the save below it becomes 002.
        Assert.Equal("001", admin.Json("/Purchase/GetSpecificationcode", ("Cat", cat), ("MGrp", "01"), ("SGrp", "01"))[0].GetProperty("Specificationcode").GetString());
        Assert.Contains("VerifyItemCodeCreationGrid", admin.Page("/Purchase/VerifyItemCodeCreation"));
        // Operation 288 gets a single level, so the chief's approval makes the item Active
        // directly, as both the reply and the stored row confirm.
        Levels(288, 102);
        try
        {
            Assert.Equal("Submitted", admin.Json("/Purchase/SaveItemCodeDetails", ("ItemCategoryCode", cat), ("Majorgroupcode", "01"), ("Subgrouptxtcode", "01"),
                ("Subgroupname", "Bars"), ("Specificationcode", "001"), ("Specification", "TMT 12mm"), ("Units", unit), ("Basicprice", "55.5"),
                ("ItemCodeType", "Vendor"), ("Itemdca", "DCA-P" + cat), ("Itemsdca", "SDCA-P" + cat)).GetProperty("Result").GetString());
            Assert.Contains("Bars", admin.Json("/Purchase/GetMajorsubgroups", ("Cat", cat), ("Grp", "01")).ToString());
            Assert.Equal("002", admin.Json("/Purchase/GetSpecificationcode", ("Cat", cat), ("MGrp", "01"), ("SGrp", "01"))[0].GetProperty("Specificationcode").GetString());
            var chief = SignedIn(102);
            Assert.Equal("Active", Decide(chief, "/Purchase/VerifyItemCodeCreationGrid", cat + "0101001", "Approved", "/Purchase/ApproveItemCode"));
            Assert.Equal("Active", Db.Scalar("select status from itemcodes where itemcode = @c", ("c", cat + "0101001")));
        }
        finally
        {
            Levels(288);
        }
    }

    [Fact]
    public void ReturnedItemCodeIsEditedAndSubmittedAgain()
    {
        var admin = SignedIn(100);
        // This uses the same fresh-category step. The item goes under major group 02 and subgroup
        // 03, so its code is the category followed by "0203001".
        string cat = Db.Scalar("select coalesce(max(categorycode::int), 0) + 1 from itemcategorys").ToString();
        admin.Json("/Purchase/SaveItemCategory", ("ItemCategoryCode", cat), ("ItemCategoryName", "Cat " + cat));
        Levels(288, 102);
        try
        {
            admin.Json("/Purchase/SaveItemCodeDetails", ("ItemCategoryCode", cat), ("Majorgroupcode", "02"), ("Subgrouptxtcode", "03"), ("Subgroupname", "Pipes"),
                ("Specificationcode", "001"), ("Specification", "GI pipe"), ("Units", "Nos"), ("Basicprice", "10"));
            var chief = SignedIn(102);
            Assert.Equal("Returned", Decide(chief, "/Purchase/VerifyItemCodeCreationGrid", cat + "0203001", "Returned", "/Purchase/ApproveItemCode"));
            string edit = admin.Page(Purchase.Link(admin.Page("/Purchase/VerifyItemCodeCreationGrid"), cat + "0203001"));
            Assert.Contains("r Returned", edit);
            string rowid = Regex.Match(edit, @"name=""Rowid"" type=""hidden"" value=""(\d+)""").Groups[1].Value;
            // Only the price is posted with the Rowid, and the chief's grid then shows 12.75.
            Assert.Equal("Submitted", admin.Json("/Purchase/UpdateItemCodeData", ("Rowid", rowid), ("Basicprice", "12.75")).GetProperty("Result").GetString());
            Assert.Contains("12.75", chief.Page("/Purchase/VerifyItemCodeCreationGrid"));
        }
        finally
        {
            Levels(288);
        }
    }

    /// <summary>
    /// Saves a supplier whose two GST numbers pair by position with the two states. It then reads
    /// the new vendor code from the "V"-and-digits cell just before the cell that starts with the
    /// name, and returns an empty string if no row matches.
    /// </summary>
    private static string SaveVendor(Site site, string name)
    {
        Assert.Equal("Submitted", site.Json("/Purchase/SaveNewVendor", ("Type", "Supplier"), ("VendorName", name), ("Address", "Pune"), ("PanNo", "ABCDE1234F"),
            ("State", "Maharashtra"), ("GstApplicable", "Yes"), ("GSTStatesList", "Maharashtra,Karnataka"), ("GSTNoList", "27ABCDE1234F1Z5,29ABCDE1234F1Z5"),
            ("TDSApplicable", "Yes"), ("TDSCode", "194C"), ("BankName", "SBI"), ("AccountNo", "1234")).GetProperty("success").GetString());
        return Regex.Match(site.Page("/Purchase/ViewVendorGrid"), @"<td>(V\d+)</td><td>" + name).Groups[1].Value;
    }

    [Fact]
    public void VendorWaitsAtEachLevelAndIsActiveWhenApproved()
    {
        var admin = SignedIn(100);
        Assert.Contains("194C", admin.Page("/Purchase/AddNewVendor"));
        Assert.Contains(">Liabilities</option>", admin.Page("/Purchase/AddNewVendor"));
        // Inserts a group under nature 2 and a Suppliers subgroup, so that the nature-to-group and
        // group-to-subgroup lookups have rows to return. The id from returning is a string here,
        // so the subgroup insert casts it to int.
        string group = Db.Scalar("insert into mastergroups (naturegroupid, groupname) values (2, 'Creditors ' || @c) returning id", ("c", Purchase.Code())).ToString();
        Db.Execute("insert into subgroups (groupid, name) values (@g::int, 'Suppliers')", ("g", group));
        Assert.Contains("Creditors", admin.Json("/Purchase/GetMasterGroupbsbyNature", ("NatureGroupId", "2")).ToString());
        Assert.Contains("Suppliers", admin.Json("/Purchase/GetAllSubGroupsbyGroupid", ("GropupId", group)).ToString());
        Assert.Contains("ViewVendorGrid", admin.Page("/Purchase/VendorCreation") + admin.Page("/Purchase/VerifyVendor"));
        // Operation 290 has two levels; the second-level user must not see the vendor until the
        // first level has verified it.
        Levels(290, 102, 108);
        try
        {
            string name = "Vendor " + Purchase.Code();
            string code = SaveVendor(admin, name);
            var chief = SignedIn(102);
            var hr = SignedIn(108);
            Assert.DoesNotContain(name, hr.Page("/Purchase/ViewApproveVendorGrid"));
            // Opening the vendor from the approver's grid shows the second GST number.
            Assert.Contains("29ABCDE1234F1Z5", chief.Page(Purchase.Link(chief.Page("/Purchase/ViewApproveVendorGrid"), name)));
            Assert.Equal("Verified", chief.Json("/Purchase/ApproveVendor", ("VendorCode", code), ("Action", "Verified"), ("Remarks", "fine")).GetProperty("success").GetString());
            Assert.Equal("Active", hr.Json("/Purchase/ApproveVendor", ("VendorCode", code), ("Action", "Approved")).GetProperty("success").GetString());
            // After the final approval, the first level can no longer act and is told the record
            // is not waiting for its role.
            Assert.Equal("Not waiting for this role", chief.Json("/Purchase/ApproveVendor", ("VendorCode", code), ("Action", "Verified")).GetProperty("success").GetString());
            Assert.Equal("Active", admin.Json("/Purchase/GetVendorbyCode", ("VendorCode", code)).GetProperty("Status").GetString());
            Assert.Contains("Chief Director:", admin.Json("/Purchase/GetVendorbyCode", ("VendorCode", code)).GetProperty("ApprovalNote").GetString());
            // The GST list pairs each number with its state by position in the submitted lists,
            // giving "29ABCDE1234F1Z5 (Karnataka)".
            Assert.Contains("29ABCDE1234F1Z5 (Karnataka)", admin.Json("/Purchase/GetVendorClientGSTNos", ("Taxtype", "Vendor"), ("Taxfor", code)).ToString());
        }
        finally
        {
            Levels(290);
        }
    }

    [Fact]
    public void ReturnedVendorIsEditedAndSubmittedAgain()
    {
        var admin = SignedIn(100);
        Levels(290, 102);
        try
        {
            string name = "Vendor " + Purchase.Code();
            string code = SaveVendor(admin, name);
            var chief = SignedIn(102);
            // The return remarks "bad PAN" must show on the creator's view of the row.
            Assert.Equal("Returned", chief.Json("/Purchase/ApproveVendor", ("VendorCode", code), ("Action", "Returned"), ("Remarks", "bad PAN")).GetProperty("success").GetString());
            Assert.Contains("bad PAN", admin.Page(Purchase.Link(admin.Page("/Purchase/ViewApproveVendorGrid"), name)));
            // Updating a returned vendor resubmits it, and the chief then sees the new name.
            Assert.Equal("Submitted", admin.Json("/Purchase/UpdateVendor", ("VendorCode", code), ("Type", "Supplier"), ("VendorName", name + " Ltd"), ("PanNo", "ABCDE9999F"))
                .GetProperty("success").GetString());
            Assert.Contains(name + " Ltd", chief.Page("/Purchase/ViewApproveVendorGrid"));
            // A further update of the now resubmitted vendor answers "Updated" rather than
            // "Submitted".
            Assert.Equal("Updated", admin.Json("/Purchase/UpdateVendor", ("VendorCode", code), ("Type", "Supplier"), ("VendorName", name)).GetProperty("success").GetString());
        }
        finally
        {
            Levels(290);
        }
    }

    [Fact]
    public void InvoiceGstGoesToTheConfiguredHeadsAndIsIntraStateWhenTheStateCodesMatch()
    {
        var admin = SignedIn(100);
        // On conflict do nothing keeps any existing Purchase config row, and the checks below
        // expect one config to be found.
        Db.Execute("insert into gstconfigs (configtype, dcacode, cgstsubdca, sgstsubdca, igstsubdca) values ('Purchase', 'DCA-GST', 'S-C', 'S-S', 'S-I') on conflict do nothing");
        // Both GST numbers start with 27, so SameState is true. The second call pairs 27 with 29
        // and gets false, and a config type with no row gives ConfigCount 0.
        var same = admin.Json("/Purchase/GetInvoiceGSTConfigDCASDCA", ("CompanyGST", "27AAA"), ("VendorClientGSTNo", "27BBB"), ("Configtyp", "Purchase"));
        Assert.True(same.GetProperty("SameState").GetBoolean());
        Assert.Equal("S-C", same.GetProperty("CGSTSubDCA").GetString());
        Assert.Equal(1, same.GetProperty("ConfigCount").GetInt32());
        var other = admin.Json("/Purchase/GetInvoiceGSTConfigDCASDCA", ("CompanyGST", "27AAA"), ("VendorClientGSTNo", "29BBB"), ("Configtyp", "Purchase"));
        Assert.False(other.GetProperty("SameState").GetBoolean());
        Assert.Equal(0, admin.Json("/Purchase/GetInvoiceGSTConfigDCASDCA", ("Configtyp", "Nothing")).GetProperty("ConfigCount").GetInt32());
    }
}
