/*
 * Drives HR staff registration: draft lists of family members, documents, qualifications and
 * experience are built on one Site across requests, then submitted and run through approval
 * operation 400. CategoryWithSalary prepares a category, a Telangana cost centre and a salary
 * rule, which Register's salary totals depend on. Register builds the draft and saves it. Decide
 * checks the approver's grid and view, then posts the decision for the reference number read from
 * the database. The endpoints report success with the word "Submited".
 */
using System.Text.RegularExpressions;

namespace LanroMex.Tests;

/// <summary>HR staff records: registration with its lists and documents, approval (operation 400), edit, directory.</summary>
public class HRStaffTests
{
    /// <summary>
    /// One fixed base64 payload is posted for every image and PDF document; previews are checked to
    /// return the same text.
    /// </summary>
    private const string Photo = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==";

    /// <summary>A category reporting to Management with a salary rule in a new cost centre's state; (category id, cost centre).</summary>
    private static (string, string) CategoryWithSalary()
    {
        string code = "C" + Guid.NewGuid().ToString("N")[..8];
        string category = HRTests.Category();
        // The cost centre is inserted straight into the table with no approval step, in the state
        // the salary rule is saved for.
        Db.Execute("insert into costcenters (cc_code, cc_name, cc_type, stateid) values (@c, 'Site ' || @c, 'Performing', (select state_id from states where state_name = 'Telangana'))", ("c", code));
        // Basic is a fixed 20000; HRA 40 and PF 12 are percentages.
        SignedIn(108).Json("/HR/SaveHRSalaryRules", ("StaffType", "Staff"), ("CategoryId", category), ("SWSelectedState", Db.Scalar("select state_id from states where state_name = 'Telangana'").ToString()),
            ("HeadNames", "Basic,HRA,PF"), ("HeadTypes", "Earning,Earning,Deduction"), ("PercentageorAmountstypes", "Amount,Percentage,Percentage"), ("PercentageorAmounts", "20000,40,12"));
        return (category, code);
    }

    private static string Message(Site site, string path, params (string, string)[] fields) => site.Json(path, fields).GetProperty("ValidationMessage").GetString();

    /// <summary>HR opens the form, adds a family member and the three required documents, and saves; the name.</summary>
    private static string Register(Site hr, string category, string cc)
    {
        string name = "N" + Guid.NewGuid().ToString("N")[..8];
        Assert.Contains("AddNewEmployee", hr.Page("/HR/StaffRegistration"));
        Assert.Contains("Site " + cc, hr.Page($"/HR/AddNewEmployee?EmpCategoryId={category}&JoiningType=New&Appointmenttype=Normal"));
        // A second member with the same name but another relation gets "Exist", so duplicates are
        // decided by name.
        Assert.Equal("Submited", hr.Json("/HR/InsertFamilyMemberData", ("FMName", "Asha"), ("FMRelation", "Mother")).GetProperty("Result").GetString());
        Assert.Equal("Exist", hr.Json("/HR/InsertFamilyMemberData", ("FMName", "Asha"), ("FMRelation", "Sister")).GetProperty("Result").GetString());
        foreach (string doc in new[] { "BankDetails", "Photo", "Aadhar Card" })
        {
            // The check names what is still missing. Replace folds the message
            // "AadharCardBankDetails" into "NotExists" so one expectation covers it. Only the
            // check just before the Photo upload must read "PhotoNotExists".
            Assert.Equal(doc == "Photo" ? "PhotoNotExists" : "NotExists", hr.Json("/HR/CheckDocuments").GetProperty("msg").GetString().Replace("AadharCardBankDetails", "NotExists"));
            Assert.Equal("Submited", Message(hr, "/HR/InsertEmpDocumentData", ("name", doc), ("ImageData", Photo), ("Path", doc + ".png"), ("filetype", "Image"), ("Pdfbase64", Photo)));
        }
        // With all three documents stored, the check answers "Exists".
        Assert.Equal("Exists", hr.Json("/HR/CheckDocuments").GetProperty("msg").GetString());
        Assert.Contains(Photo, hr.Page("/HR/DocumentPreview?Name=Photo"));
        Assert.Contains("name=\"FamilyMemberData[0].FMName\" value=\"Asha\"", hr.Page("/HR/FamilyMembersGrid"));

        // The totals match percentages taken of Basic: HRA 40% of 20000 is 8000, so gross is 20000
        // + 8000 = 28000. PF 12% of 20000 is 2400, so net is 28000 - 2400 = 25600.
        var salary = hr.Json("/HR/GetSalaryHeadsForCategory", ("CategoryId", category), ("CCCode", cc));
        Assert.Equal("28000.00", salary.GetProperty("GrossAmount").GetString());
        Assert.Equal("25600.00", salary.GetProperty("NetAmount").GetString());
        // The posted heads and amounts repeat those computed figures.
        Assert.Equal("Submited", hr.Json("/HR/SaveStaffRegistration", ("CategoryId", category), ("FirstName", name), ("LastName", "Rao"), ("DateofBirth", "1990-05-06"),
            ("Gender", "Female"), ("WorkEmail", name + "@lanromex.local"), ("JoiningDate", "2026-04-01"), ("JoiningCostCenter", cc), ("DesignationId", "3"), ("DepartmentId", "3"),
            ("FamilyMemberData[0].FMName", "Asha"), ("FamilyMemberData[0].FMRelation", "Mother"),
            ("SalaryHeads", "Basic,HRA,PF"), ("SalaryHeadTypes", "Earning,Earning,Deduction"), ("SalHeadAmounts", "20000,8000,2400")).GetProperty("msg").GetString());
        return name;
    }

    /// <summary>
    /// First names are random, so the lookup by first name finds one registration.
    /// </summary>
    private static string RefNo(string name) => Db.Scalar("select emprefno from employeeregistrations where firstname = @n", ("n", name)).ToString();

    private static string Decide(Site approver, string name, string action, params (string, string)[] more)
    {
        string grid = approver.Page("/HR/VerifyStaffRegistrationGrid");
        Assert.Contains(name, grid);
        string refno = RefNo(name);
        Assert.Contains("Verify " + refno, approver.Page("/HR/VerifyStaffRegistrationView?EmpRefNo=" + refno + "&Status=0"));
        // Extra fields from more are sent first, followed by the reference number, action and
        // note; the endpoint's answer comes back in Data.
        return approver.Json("/HR/ApproveStaffRegistration", more.Concat(new[] { ("EmpRefNo", refno), ("Action", action), ("ApprovalNote", "checked") }).ToArray())
            .GetProperty("Data").GetString();
    }

    [Fact]
    public void StaffIsRegisteredWithDetailsVerifiedApprovedMailedAndSignsIn()
    {
        var (category, cc) = CategoryWithSalary();
        var hr = SignedIn(108);
        Levels(400, 102, 108);
        try
        {
            string name = Register(hr, category, cc);
            var chief = SignedIn(102);
            // HR is the second level, so the registration must not reach its grid before the chief
            // verifies it.
            Assert.DoesNotContain(name, hr.Page("/HR/VerifyStaffRegistrationGrid"));
            Assert.Equal("Submited", Decide(chief, name, "Verified"));
            Assert.DoesNotContain(name, chief.Page("/HR/VerifyStaffRegistrationGrid"));

            Assert.Contains("Sign-in name", hr.Page("/HR/VerifyStaffRegistrationView?EmpRefNo=" + RefNo(name) + "&Status=0"));
            // Final approval with UsernameAccess "Exist" and a user name, password and email
            // creates the sign-in and sends the mail.
            Assert.Equal("Submited", Decide(hr, name, "Approved", ("UsernameAccess", "Exist"), ("UserName", name), ("NormalPwd", "np9"), ("WorkEmail", name + "@lanromex.local")));
            // Mail is read as .eml files from the folder named by LANROMEX_MAIL; exactly one must
            // be addressed to the new work email.
            string mail = Directory.GetFiles(Environment.GetEnvironmentVariable("LANROMEX_MAIL"), "*.eml").Select(File.ReadAllText).Single(m => m.Contains("<" + name + "@lanromex.local>"));
            Assert.Contains("password : np9", mail);
            Assert.NotNull(new Site().SignIn(name, "np9"));

            Assert.Contains("<td>" + RefNo(name) + "</td><td>" + name + " Rao</td>", hr.Page("/HR/StaffDetailsView"));
            string detail = hr.Page("/HR/StaffIndividualView?EmpRefNo=" + RefNo(name));
            Assert.Contains("Asha (Mother)", detail);
            Assert.Contains("Basic 20000.00, HRA 8000.00, PF 2400.00", detail);
            Assert.Contains("Photo", hr.Page("/HR/EmpDocumentGrid"));
            // The category's report-to lookup answers "Exist" once this approved employee is in
            // it.
            Assert.Equal("Exist", hr.Json("/HR/GetReportToEmpForDirectEmp", ("CategoryId", category)).GetProperty("Status").GetString());
            // A category reporting to the test category is created so that the new employee is
            // offered as its report-to.
            string below = Db.Scalar("insert into empcategorys (categorycode, categoryname, reporttoid) values (@c, @c, @r) returning categoryid", ("c", "B" + name), ("r", int.Parse(category))).ToString();
            Assert.Contains(hr.Json("/HR/GetReportToEmpid", ("CategoryId", below)).EnumerateArray(), e => e.GetProperty("FirstName").GetString() == name);
        }
        finally
        {
            Levels(400);
        }
    }

    [Fact]
    public void ReturnedStaffIsEditedAndWaitsAgainRejectedStaysOut()
    {
        var (category, cc) = CategoryWithSalary();
        var hr = SignedIn(108);
        var chief = SignedIn(102);
        Levels(400, 102);
        try
        {
            string returned = Register(hr, category, cc), rejected = Register(hr, category, cc);
            Assert.Equal("Submited", Decide(chief, returned, "Returned"));
            // The update form for a returned registration is marked "(Returned)".
            string form = hr.Page("/HR/UpdateStaffData?EmpRegno=" + RefNo(returned));
            Assert.Contains("(Returned)", form);
            // Opening that form reloads the saved family members into the draft grid.
            Assert.Contains("Asha", hr.Page("/HR/FamilyMembersGrid"));
            // StoreDocuments answers with a bare JSON string rather than an object.
            Assert.Equal("Submited", hr.Json("/HR/StoreDocuments", ("Pdfbase64", Photo), ("name", "PAN Card"), ("path", "pan.png"), ("filetype", "Image")).GetString());
            Assert.Contains(">PAN Card<", hr.Page("/HR/EmpDocumentGrid"));
            // The update variant takes the cost centre as JoiningCostCenter and must give the same
            // 28000 gross.
            Assert.Equal("28000.00", hr.Json("/HR/GetSalaryHeadsForCategoryUpdate", ("CategoryId", category), ("JoiningCostCenter", cc)).GetProperty("GrossAmount").GetString());
            Assert.Equal("Submited", hr.Json("/HR/UpdateStaffRegistration", ("EmpRefNo", RefNo(returned)), ("CategoryId", category), ("FirstName", returned), ("LastName", "Fixed"),
                ("JoiningCostCenter", cc), ("FamilyMemberData[0].FMName", "Asha"), ("FamilyMemberData[0].FMRelation", "Mother")).GetProperty("msg").GetString());
            // The resubmitted registration is back on the chief's grid under its new last name.
            Assert.Contains(returned + " Fixed", chief.Page("/HR/VerifyStaffRegistrationGrid"));
            Assert.Contains("Edit " + RefNo(returned), hr.Page("/HR/UpdateStaffFromView?EmpRefNo=" + RefNo(returned)));

            Assert.Equal("Submited", Decide(chief, rejected, "Rejected"));
            Assert.Contains("<td>" + rejected + " Rao</td><td>" + Db.Scalar("select categoryname from empcategorys where categoryid = @c", ("c", int.Parse(category))) + "</td><td>Engineer</td><td>Site " + cc + "</td><td>Rejected</td>",
                hr.Page("/HR/StaffDetailsView"));
            // A second decision on a rejected registration returns null Data.
            Assert.Null(chief.Json("/HR/ApproveStaffRegistration", ("EmpRefNo", RefNo(rejected)), ("Action", "Approved")).GetProperty("Data").GetString());
            // Marking the rejected staff as Left directly makes them a candidate for rejoining.
            Db.Execute("update employeeregistrations set status = 'Left' where emprefno = @r", ("r", RefNo(rejected)));
            // The search uses the first four characters of the name, "N" plus three hex
            // characters.
            Assert.Contains(hr.Json("/HR/GetOldEmpForRejoin", ("Category", category), ("Prefix", rejected[..4])).EnumerateArray(), e => e.GetProperty("FirstName").GetString() == rejected);
        }
        finally
        {
            Levels(400);
        }
    }

    [Fact]
    public void DetailListsAndDocumentsAreAddedAndDeletedOnTheForm()
    {
        var hr = SignedIn(108);
        // The draft lists that follow are built on this Site after the form is opened for category
        // 2.
        hr.Page("/HR/AddNewEmployee?EmpCategoryId=2");
        Assert.Equal("Submited", Message(hr, "/HR/InsertChildMemberData", ("ChildName", "Ravi"), ("ChildAge", "4")));
        Assert.Equal("Submited", Message(hr, "/HR/InsertAcademicQualificationData", ("AcademicClass", "B.Tech"), ("NameofUniversity", "JNTU")));
        Assert.Equal("Submited", Message(hr, "/HR/InsertTechnicalQualificationData", ("TechnicalSkill", "AutoCAD"), ("ExperienceYears", "2.5")));
        Assert.Equal("Submited", Message(hr, "/HR/InsertExperienceHistoryData", ("OrganisationName", "Acme"), ("FromYear", "2015"), ("ToYear", "2020")));
        Assert.Equal("Exists", hr.Json("/HR/CheckExperience").GetProperty("msg").GetString());
        // Clearing the experience list makes the check report "NotExists" again.
        hr.Json("/HR/ClearExperienceData");
        Assert.Equal("NotExists", hr.Json("/HR/CheckExperience").GetProperty("msg").GetString());
        Assert.Equal("New", hr.Json("/HR/SetEmployeeAction", ("Action", "New")).GetProperty("msg").GetString());
        // None of the required documents have been added yet, so the check still reports something
        // missing.
        Assert.Contains("NotExists", hr.Json("/HR/CheckDocuments").GetProperty("msg").GetString());
        Assert.Equal("Submited", hr.Json("/HR/StoreDocuments", ("Pdfbase64", Photo), ("name", "Resume"), ("path", "cv.pdf"), ("filetype", "Pdf")).GetString());
        Assert.Contains("AutoCAD", hr.Page("/HR/TechnicalQualificationGrid"));
        foreach (var (insert, field, grid) in new[] { ("InsertFamilyMemberData", "FMName", "FamilyMembersGrid"), ("InsertChildMemberData", "ChildName", "ChildrenGrid"),
            ("InsertTechnicalQualificationData", "TechnicalSkill", "TechnicalQualificationGrid"), ("InsertExperienceHistoryData", "OrganisationName", "ExperienceHistoryGrid") })
        {
            hr.Json("/HR/" + insert, (field, "D'Souza"));
            Assert.Contains("'D\\u0027Souza' })\">Delete", hr.Page("/HR/" + grid));
        }
        Assert.Contains(">Resume<", hr.Page("/HR/EmpDocumentGrid"));
        // A document stored with filetype "Pdf" is previewed as an application/pdf data URL of the
        // same base64 text.
        Assert.Contains("application/pdf;base64," + Photo, hr.Page("/HR/DocumentPreview?Name=Resume"));
        Assert.Equal("Deleted", Message(hr, "/HR/DeleteChildMemberData", ("Name", "Ravi")));
        // Deleting the same child twice gives "Not Exist" the second time.
        Assert.Equal("Not Exist", Message(hr, "/HR/DeleteChildMemberData", ("Name", "Ravi")));
        Assert.Equal("Deleted", Message(hr, "/HR/DeleteEmpDocumentData", ("DocName", "Resume")));
        Assert.DoesNotContain("Resume", hr.Page("/HR/EmpDocumentGrid"));
        // A GET with only a name answers with an empty ValidationMessage, checked in the raw page
        // text.
        Assert.Contains("\"ValidationMessage\":\"\"", hr.Page("/HR/InsertEmpDocumentData?name=Photo"));
    }

    [Fact]
    public void SamplePicturesAreKeptForTheVisit()
    {
        var hr = SignedIn(108);
        Assert.Contains("Sample pictures", hr.Page("/HR/SamplePictures"));
        Assert.Equal("Submited", Message(hr, "/HR/InsertSampleData", ("DocName", "logo"), ("DocBinaryData", Photo), ("Path", "logo.png")));
        // A second sample with the same DocName is refused with "Exist", even without any data.
        Assert.Equal("Exist", Message(hr, "/HR/InsertSampleData", ("DocName", "logo")));
        Assert.Contains("<td>logo</td><td>logo.png</td>", hr.Page("/HR/SamplePictureGrid"));
    }
}
