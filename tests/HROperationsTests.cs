/*
 * End-to-end tests that drive the running site's HR screens over HTTP sessions and arrange or
 * check rows directly in the database through Db. Each test builds fresh data (a unique cost
 * centre, employees, rules) and installs a one-level approval hierarchy for its operation with
 * Levels. It then takes a request through submission, return or rejection, and approval by a
 * role-102 session, and reads the resulting grids and reports. Each finally block calls Levels
 * with no roles so no hierarchy rows are left behind. The tests share those rows, which is why the
 * assembly disables test parallelization.
 */
using System.Text.Json;

namespace LanroMex.Tests;

/// <summary>HR operations: attendance (402), leave (404), advances (406), payroll (408), transfers (410), payslips, bank file.</summary>
public class HROperationsTests
{
    /// <summary>
    /// Appends the first 8 hex digits of a new GUID, so Unique("Q") gives a 9-character code that
    /// won't collide across runs.
    /// </summary>
    private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    /// <summary>A new cost centre in Maharashtra; its code.</summary>
    private static string CostCentre() =>
        (string)Db.Scalar("insert into costcenters (cc_code, cc_name, cc_type, stateid) values (@c, 'Site ' || @c, 'Performing', (select state_id from states where state_name = 'Maharashtra')) returning cc_code",
            ("c", Unique("Q")));

    /// <summary>An active employee of a new category (reporting to Management) in the cost centre, signing in as the given login; the ref no.</summary>
    private static string Employee(string cc, string username = null, string category = null)
    {
        // With no category given, a new one comes from HRTests.Category(); the string is parsed as
        // an int in the insert below.
        category ??= HRTests.Category();
        // The username may be null; Db.Scalar sends it as DBNull, giving an employee with no
        // login.
        return (string)Db.Scalar(
            @"insert into employeeregistrations (categoryid, firstname, lastname, dateofbirth, joiningdate, joiningcostcenter, username, bankname, bankaccountno, ifsccode, status)
              values (@cat, @n, 'Staff', '1988-02-03', '2020-01-01', @cc, @u, 'Canara Bank', '1234567890', 'CNRB0001', 'Active') returning emprefno",
            ("cat", int.Parse(category)), ("n", Unique("E")), ("cc", cc), ("u", username));
    }

    /// <summary>
    /// Db.Scalar returns object, so the id is turned into a string to match Employee's category
    /// parameter.
    /// </summary>
    private static string Category(string emprefno) => Db.Scalar("select categoryid from employeeregistrations where emprefno = @e", ("e", emprefno)).ToString();

    /// <summary>
    /// GetString yields null when Data is JSON null, which the attendance test asserts for a
    /// refused approval.
    /// </summary>
    private static string Data(JsonElement answer) => answer.GetProperty("Data").GetString();

    [Fact]
    public void AttendanceIsTakenVerifiedApprovedAndReported()
    {
        // Day 1–28 is valid in every month, so any random month gives a real date; emp and other
        // share the new cost centre.
        string cc = CostCentre(), emp = Employee(cc), other = Employee(cc), day = $"2030-{Random.Shared.Next(1, 13):00}-{Random.Shared.Next(1, 29):00}";
        // The holiday is tied to the cost centre's state by selecting stateid from costcenters
        // rather than naming the state.
        Db.Execute("insert into holidays (holidayname, holidaydate, holidaytype, stateid) select @n, '2030-08-15', 'Normal', stateid from costcenters where cc_code = @c", ("n", Unique("I")), ("c", cc));
        // SignedIn creates a new role-108 login, makes sure a firminfo row exists, and signs in
        // with "pass123".
        var hr = SignedIn(108);
        // Clears any levels for operation 402, then saves role 102 as the only approval level
        // through a role-100 session.
        Levels(402, 102);
        try
        {
            Assert.Contains(">Site " + cc + "</option>", hr.Page("/HR/StaffAttendance"));
            Assert.Contains("2030-08-15", hr.Json("/HR/GetCCHolidays", ("CCCode", cc)).GetProperty("AllHolidays")[0].GetProperty("holiday").GetString());
            Assert.Contains("<td>" + emp + "</td>", hr.Page($"/HR/StaffAttendanceGrid?CCCode={cc}&Date={day}"));
            // The employee and type lists are comma-separated and paired by position: emp is
            // marked P and other A.
            var take = new[] { ("CostCenter", cc), ("AttendanceDate", day), ("EmployeeIds", emp + "," + other), ("Attendancetypes", "P,A") };
            Assert.Equal("Submited", Data(hr.Json("/HR/SaveStaffAttendance", take)));
            // The same cost centre and date submitted again answer Exist instead of creating a
            // second attendance.
            Assert.Equal("Exist", Data(hr.Json("/HR/SaveStaffAttendance", take)));
            // Entry [0] is expected to be emp, whose type was submitted first as P.
            Assert.Equal("P", hr.Json("/HR/GetCCEmployeeDataForDate", ("CCCode", cc), ("Date", day))[0].GetProperty("AttendanceType").GetString());

            // This session's role matches the single level set above, so the transaction appears
            // in its verify grid.
            var chief = SignedIn(102);
            // The cost centre is new, so this query finds the attendance saved by this test.
            string trans = (string)Db.Scalar("select transactionno from attendances where costcenter = @c", ("c", cc));
            Assert.Contains("VerifyStaffAttendanceGrid", chief.Page("/HR/VerifyStaffAttendance"));
            Assert.Contains("<td>" + trans + "</td>", chief.Page("/HR/VerifyStaffAttendanceGrid"));
            Assert.Contains("<td>" + other + "</td>", chief.Page("/HR/VerifyStaffAttendanceView?TransNo=" + trans));
            Assert.Equal("Returned", Data(chief.Json("/HR/ApproveStaffAttendance", ("TransactionNo", trans), ("Action", "Returned"), ("ApprovalNote", "recount"))));
            // Once returned, the transaction can't be approved: Data comes back null until the
            // site user submits again.
            Assert.Null(Data(chief.Json("/HR/ApproveStaffAttendance", ("TransactionNo", trans), ("Action", "Approved"))));
            Assert.Equal("Submited", Data(hr.Json("/HR/SaveStaffAttendance", take)));
            // Read again after the resubmission so the approval below targets the transaction the
            // query now returns.
            trans = (string)Db.Scalar("select transactionno from attendances where costcenter = @c", ("c", cc));
            Assert.Equal("Active", Data(chief.Json("/HR/ApproveStaffAttendance", ("TransactionNo", trans), ("Action", "Approved"), ("ApprovalNote", "ok"))));

            Assert.Contains("CostCenter", hr.Page("/HR/StaffAttendenceView"));
            Assert.Contains(hr.Json("/HR/GetEmployeesForAttendanceReport", ("Prefix", emp), ("PrefixType", "ID")).EnumerateArray(), e => e.GetProperty("EmpRefNo").GetString() == emp);
            string report = hr.Page($"/HR/GetEmployeesReportData?TypeValue={cc}&FromDate={day}&ToDate={day}&ReportType=CCCode");
            // The report row joins the stored first name with the last name "Staff", then the P
            // type and the Active status set by approval.
            Assert.Contains("<td>" + emp + "</td><td>" + Db.Scalar("select firstname from employeeregistrations where emprefno = @e", ("e", emp)) + " Staff</td><td>P</td><td>Active</td>", report);
            // ReportType=ID takes an employee ref no as TypeValue, so this checks other's absence
            // mark alone.
            Assert.Contains("<td>A</td>", hr.Page($"/HR/GetEmployeesReportData?TypeValue={other}&FromDate={day}&ToDate={day}&ReportType=ID"));
        }
        finally
        {
            Levels(402);
        }
    }

    [Fact]
    public void LeaveFallsFromTheBalanceIsApprovedAndReportedRejectedLeaveIsGivenBack()
    {
        // The employee is created with the new login's username, so the role-106 session below
        // acts as that employee.
        string cc = CostCentre(), user = Db.NewUser(106), emp = Employee(cc, user);
        // Ten leaves a year of type 3 for the employee's category in the cost centre's state; the
        // screen below is expected to show this type as Casual Leave.
        Db.Execute("insert into leaverules (leavetypeid, categoryid, stateid, noofleaves, carryforwardtonextyear, creditedby) select 3, categoryid, (select stateid from costcenters where cc_code = @c), 10, 'No', 'Yearly' from employeeregistrations where emprefno = @e",
            ("c", cc), ("e", emp));
        var staff = SignedIn(106, user);
        Levels(404, 102);
        try
        {
            // The menu is read from the staff session's JSON so the leave screen is checked as
            // reachable for this role.
            Assert.Contains("HR/LeaveApplication", staff.Json("/Home/GetMenuItems").EnumerateArray().Select(m => m.GetProperty("Path").GetString()));
            Assert.Contains(">Casual Leave</option>", staff.Page("/HR/LeaveApplication"));
            // The balance comes as a decimal string such as "10.00"; only the part before the dot
            // is compared.
            Assert.Equal("10", staff.Json("/HR/GetLeaveCount", ("LeaveType", "3"))[0].GetProperty("Balanceleaves").GetString().Split('.')[0]);
            string year = DateTime.Now.Year.ToString();
            // Three days taken: the balance falls from 10 to 7 at submission, before any approval.
            Assert.Equal("Submited", Data(staff.Json("/HR/SaveLeaveDetails", ("LeaveTypeid", "3"), ("FromDate", year + "-03-02"), ("ToDate", year + "-03-04"), ("Noofleaves", "3"), ("Remarks", "travel"))));
            Assert.Equal("7", staff.Json("/HR/GetLeaveCount", ("LeaveType", "3"))[0].GetProperty("Balanceleaves").GetString().Split('.')[0]);
            // Asking for 8 when only 7 remain answers Exceeded.
            Assert.Equal("Exceeded", Data(staff.Json("/HR/SaveLeaveDetails", ("LeaveTypeid", "3"), ("FromDate", year + "-04-01"), ("Noofleaves", "8"))));
            // This second request leaves 5 while pending; the rejection below brings the balance
            // back to 7.
            Assert.Equal("Submited", Data(staff.Json("/HR/SaveLeaveDetails", ("LeaveTypeid", "3"), ("FromDate", year + "-05-01"), ("ToDate", year + "-05-02"), ("Noofleaves", "2"))));

            var chief = SignedIn(102);
            Assert.Contains("VerifyLeaveApplicationGrid", chief.Page("/HR/VerifyLeaveApplication"));
            string grid = chief.Page("/HR/VerifyLeaveApplicationGrid");
            // Ids in ascending order; the test takes ids[0] as the March request and ids[1] as the
            // May one.
            var ids = ((string)Db.Scalar("select string_agg(lid::text, ',' order by lid) from leaveapplications where employeeid = @e", ("e", emp))).Split(',');
            Assert.Contains("<td>" + ids[0] + "</td>", grid);
            Assert.Contains("travel", chief.Page("/HR/VerifyLeaveApplicationView?Lvid=" + ids[0]));
            Assert.Equal("Active", Data(chief.Json("/HR/ApproveLeaveApplication", ("Rowid", ids[0]), ("appstatus", "Approved"))));
            Assert.Equal("Rejected", Data(chief.Json("/HR/ApproveLeaveApplication", ("Rowid", ids[1]), ("appstatus", "Rejected"))));
            Assert.Equal("7", staff.Json("/HR/GetLeaveCount", ("LeaveType", "3"))[0].GetProperty("Balanceleaves").GetString().Split('.')[0]);
            Assert.Contains("ViewLeaveReportGrid", chief.Page("/HR/LeaveReport"));
            // The report lists the approved March leave with its dates, 3.0 days and Active status
            // within a March date range.
            Assert.Contains("<td>" + cc + "</td><td>Casual Leave</td><td>" + year + "-03-02</td><td>" + year + "-03-04</td><td>3.0</td><td>Active</td>",
                chief.Page($"/HR/ViewLeaveReportGrid?FromDate={year}-03-01&ToDate={year}-03-31"));
        }
        finally
        {
            Levels(404);
        }
    }

    [Fact]
    public void AdvanceIsReviewedByTheManagerApprovedIntoARunningLoanAndClosedEarly()
    {
        // Separate logins let the manager and the employee each act on their own screens.
        string cc = CostCentre(), managerUser = Db.NewUser(104), staffUser = Db.NewUser(106);
        string manager = Employee(cc, managerUser), emp = Employee(cc, staffUser), dca = Unique("D"), sub = Unique("S");
        // Setting reportto makes the manager the first reviewer, whose grid then lists the
        // employee's requests.
        Db.Execute("update employeeregistrations set reportto = @m where emprefno = @e", ("m", manager), ("e", emp));
        Db.Execute("insert into dcas (dcacode, dcaname) values (@d, 'Staff advances')", ("d", dca));
        Db.Execute("insert into subdcas (subdcacode, subdcaname, dcaid) select @s, 'Long-term', dcaid from dcas where dcacode = @d", ("s", sub), ("d", dca));
        // The rule needs 2 service years; employees join on 2020-01-01, so the manager view
        // reports service as satisfied.
        Db.Execute("insert into advancerules (categoryid, empserviceyears, ltaamountlimitexceed, ltadca, ltasubdca) values (@c, 2, 'No', @d, @s)", ("c", int.Parse(Category(emp))), ("d", dca), ("s", sub));
        var staff = SignedIn(106, staffUser);
        var managerSite = SignedIn(104, managerUser);
        Levels(406, 102);
        try
        {
            Assert.Contains("Salary Advance", staff.Page("/HR/LongTermAdvanceEmpRequest"));
            var ask = new[] { ("AdvanceType", "LTA"), ("LTAAmount", "30000"), ("NoOfInstallments", "3"), ("EmpRemarks", "house repair"), ("PaymentRequestDate", "2026-06-01") };
            // ask[..4] drops PaymentRequestDate; both forms are accepted, giving two separate
            // requests.
            Assert.Equal("Submited", Data(staff.Json("/HR/SaveEmployeeLTARequest", ask[..4])));
            Assert.Equal("Submited", Data(staff.Json("/HR/SaveEmployeeLTARequest", ask)));
            // Ordered by ltaid, refs[0] is the first request (approved by the manager) and refs[1]
            // the second (rejected).
            var refs = ((string)Db.Scalar("select string_agg(transactionrefno, ',' order by ltaid) from ltarequests where employeeid = @e", ("e", emp))).Split(',');

            Assert.Contains("LongTermAdvanceReportToMgrRequestGrid", managerSite.Page("/HR/LongTermAdvanceReportToMgrRequest"));
            Assert.Contains("<td>" + refs[0] + "</td>", managerSite.Page("/HR/LongTermAdvanceReportToMgrRequestGrid"));
            Assert.Contains("service Satisfied", managerSite.Page($"/HR/LongTermAdvanceRequestView?EmployeeID={emp}&TransactionRefNo={refs[0]}&AdvanceType=LTA"));
            Assert.Equal("Submited", Data(managerSite.Json("/HR/SaveReportToMgrLTARequest", ("TransactionRefNo", refs[0]), ("ReportToMgrStatus", "Approved"), ("ReportingMgrRemarks", "fine"))));
            Assert.Equal("Submited", Data(managerSite.Json("/HR/SaveReportToMgrLTARequest", ("TransactionRefNo", refs[1]), ("ReportToMgrStatus", "Rejected"))));
            // A request the manager has acted on no longer shows in the manager's grid.
            Assert.DoesNotContain(refs[0], managerSite.Page("/HR/LongTermAdvanceReportToMgrRequestGrid"));

            var chief = SignedIn(102);
            Assert.Contains("LongTermAdvanceVerificationGrid", chief.Page("/HR/LongTermAdvanceVerification"));
            string grid = chief.Page("/HR/LongTermAdvanceVerificationGrid");
            // The manager's rejection keeps refs[1] out of the next approver's grid.
            Assert.DoesNotContain(refs[1], grid);
            // Pulls the URL given to loadInto(...) for refs[0] from the grid HTML and decodes
            // &amp; so it can be requested directly.
            string open = System.Text.RegularExpressions.Regex.Match(grid, "loadInto\\('([^']*" + refs[0] + "[^']*)'").Groups[1].Value.Replace("&amp;", "&");
            // The view names the DCA and sub-DCA codes and names from the advance rule.
            Assert.Contains("account head " + dca + " Staff advances / " + sub + " Long-term", chief.Page(open));
            Assert.Equal("Active", Data(chief.Json("/HR/ApproveLTARequest", ("TransactionRefNo", refs[0]), ("CCCode", cc), ("LTADCA", dca), ("LTASubDCA", sub),
                ("DisbursementDate", "2026-06-02"), ("Action", "Approved"), ("ApprovalNote", "ok"))));

            var hr = SignedIn(108);
            Assert.Contains("LTAReportGrid", hr.Page("/HR/LTAReport"));
            // Approval turns the request into a Running loan of the full 30000.00.
            Assert.Contains("<td>Running</td><td>30000.00</td>", hr.Page("/HR/LTAReportGrid"));
            Assert.Contains("<td>2026-06-02</td><td>30000.00</td><td>0</td>", hr.Page("/HR/LTAReportView?TransactionRefNo=" + refs[0]));
            Assert.Contains("Close " + refs[0], hr.Page("/HR/ShowLTAPreCloseView?TransactionNo=" + refs[0]));
            // The first pre-close is accepted; calling it again answers NotRunning because the
            // loan is no longer running.
            Assert.Equal("Submited", hr.Json("/HR/SaveLTAPreClose", ("TransactionRefNo", refs[0]), ("ClosingDate", "2026-07-01"), ("ClosingRemarks", "paid back")).GetProperty("status").GetString());
            Assert.Equal("NotRunning", hr.Json("/HR/SaveLTAPreClose", ("TransactionRefNo", refs[0])).GetProperty("status").GetString());
            Assert.Contains("Closed, balance 0.00", hr.Page("/HR/LTAReportView?TransactionRefNo=" + refs[0]));
        }
        finally
        {
            Levels(406);
        }
    }

    [Fact]
    public void TransferWaitsForApprovalThenMovesTheEmployeeAndIsReported()
    {
        // A named maker login is created so the transfer's createdby can be checked against it.
        string from = CostCentre(), to = CostCentre(), emp = Employee(from), maker = Db.NewUser(108);
        var hr = SignedIn(108, maker);
        Levels(410, 102);
        try
        {
            Assert.Contains("GetEmployeeExtender", hr.Page("/HR/EmployeeTransfer"));
            Assert.Contains(hr.Json("/HR/GetEmployeeExtender", ("Prefix", emp)).EnumerateArray(), e => e.GetProperty("EmpRefNo").GetString() == emp);
            Assert.Equal(from, hr.Json("/HR/GetEmployeeCCCode", ("Empid", emp))[0].GetProperty("FromCC").GetString());
            // The destination list leaves out the employee's current cost centre.
            Assert.DoesNotContain(hr.Json("/HR/GetAllEmpCC", ("cc", from)).EnumerateArray(), c => c.GetProperty("CC_Code").GetString() == from);
            var move = new[] { ("EmployeeId", emp), ("ToCC", to), ("RelievingDate", "2026-05-31"), ("JoiningDate", "2026-06-03"), ("Remarks", "new site") };
            Assert.Equal("Submited", hr.Json("/HR/SaveEmployeeTransferDetails", move).GetProperty("result").GetString());
            // A second identical transfer while the first is pending answers Exist.
            Assert.Equal("Exist", hr.Json("/HR/SaveEmployeeTransferDetails", move).GetProperty("result").GetString());

            var chief = SignedIn(102);
            string lid = Db.Scalar("select lid from employeetransfers where employeeid = @e", ("e", emp)).ToString();
            // The transfer row records the maker's username.
            Assert.Equal(maker, Db.Scalar("select createdby from employeetransfers where lid::text = @l", ("l", lid)));
            Assert.Contains("VerifyEmployeeTransferGrid", chief.Page("/HR/VerifyEmployeeTransfer"));
            Assert.Contains("<td>" + lid + "</td><td>" + emp + "</td>", chief.Page("/HR/VerifyEmployeeTransferGrid"));
            Assert.Contains("from " + from + " to " + to, chief.Page("/HR/VerifyEmployeeTransferView?Lvid=" + lid));
            // This endpoint returns its outcome under JsonResponse; approval answers Active.
            Assert.Equal("Active", chief.Json("/HR/ApproveEmployeeTransfer", ("Rowid", lid), ("appstatus", "Approved"), ("Approvalnote", "ok")).GetProperty("JsonResponse").GetString());
            // After approval, the employee's current cost centre (FromCC) is the destination.
            Assert.Equal(to, hr.Json("/HR/GetEmployeeCCCode", ("Empid", emp))[0].GetProperty("FromCC").GetString());

            Assert.Contains("GetEmployeeExtenderReport", hr.Page("/HR/EmployeeTransferReport"));
            Assert.Contains(hr.Json("/HR/GetEmployeeExtenderReport", ("Prefix", emp)).EnumerateArray(), e => e.GetProperty("EmpRefNo").GetString() == emp);
            // Lvid carries the employee's ref no here, and the grid shows source, destination,
            // both dates and Active status.
            Assert.Contains("<td>" + from + "</td><td>" + to + "</td><td>2026-05-31</td><td>2026-06-03</td><td>Active</td>", hr.Page("/HR/ViewEmployeeTranferDetailsGrid?Lvid=" + emp));
        }
        finally
        {
            Levels(410);
        }
    }

    /// <summary>
    /// Prorates a monthly amount by paid days, rounding halves away from zero to 2 places, e.g.
    /// 20000 × 16 / 30 = 10666.666… becomes 10666.67.
    /// </summary>
    private static decimal Pro(decimal amount, int paid, int days) => Math.Round(amount * paid / days, 2, MidpointRounding.AwayFromZero);

    [Fact]
    public void PayrollIsWorkedOutFromHeadsAttendanceAndRulesEditedApprovedAndPaidWithPayslipAndBankFile()
    {
        string cc = CostCentre(), emp = Employee(cc);
        // A random far-future year and month keep each run's payroll date apart from earlier runs.
        int year = 2032 + Random.Shared.Next(0, 60), month = Random.Shared.Next(1, 13), days = DateTime.DaysInMonth(year, month);
        // Paid days are the 12 attended days plus every Sunday, capped at the month length; a
        // 30-day month with 4 Sundays gives 16.
        int sundays = Enumerable.Range(1, days).Count(d => new DateTime(year, month, d).DayOfWeek == DayOfWeek.Sunday), paid = Math.Min(days, 12 + sundays);
        string ym = $"{year}-{month:00}", date = ym + "-25", monthName = System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.MonthNames[month - 1];
        // Removes any payroll left for this date by an earlier run with the same random year and
        // month.
        Db.Execute("delete from payrolls where payrollforthedate = @d", ("d", date));
        // Values are positional: employee, head name, head type, monthly amount.
        Db.Execute("insert into employeesalaryheads values (@e, 'Basic', 'Earning', 20000), (@e, 'HRA', 'Earning', 6000), (@e, 'Canteen', 'Deduction', 500)", ("e", emp));
        Db.Execute("insert into pfesirules (employeecontribution, employercontribution) values (12, 12)");
        // Each of days 1–12 gets its own Active attendance and one detail row: days 1–10 are P and
        // days 11–12 are L.
        for (int d = 1; d <= 12; d++)
            Db.Execute(@"with a as (insert into attendances (costcenter, attendancedate, status) values (@c, @day, 'Active') returning attendanceid)
                         insert into attendancedetails select attendanceid, @e, @t from a", ("c", cc), ("day", $"{ym}-{d:00}"), ("e", emp), ("t", d <= 10 ? "P" : "L"));
        // A running 6000 loan in 3 instalments, so 2000 is expected as this month's advance
        // deduction.
        string loan = (string)Db.Scalar(@"insert into ltarequests (employeeid, advancetype, ltaamount, ltabalance, noofinstallments, noofbalanceinstallments, loanstatus, disbursementdate)
                                          values (@e, 'LTA', 6000, 6000, 3, 3, 'Running', '2030-01-01') returning transactionrefno", ("e", emp));
        int bank = (int)Db.Scalar("insert into bankdetails (bankname, accountno) values ('Firm Bank', '99887766') returning bankid");
        // For 30 days and 16 paid: basic 10666.67, HRA 3200.00, gross 13866.67, and PF 12% of
        // basic, 1280.0004, rounds to 1280.00.
        decimal basic = Pro(20000, paid, days), gross = basic + Pro(6000, paid, days), pf = Math.Round(basic * 12 / 100, 2, MidpointRounding.AwayFromZero);
        // Continuing that case: 13866.67 − 266.67 canteen − 1280.00 PF − 2000 advance = 10320.00.
        decimal net = gross - Pro(500, paid, days) - pf - 2000;
        var hr = SignedIn(108);
        Levels(408, 102);
        try
        {
            Assert.Contains("Generate", hr.Page("/HR/PayRollGeneration"));
            // The payroll row is read right after this grid loads, so opening the grid is what
            // generates it for the date.
            string main = hr.Page($"/HR/PayRollGenerationCCGrid?Type=CostCenter&PayRoleDate={date}");
            Assert.Contains("<td>" + cc + "</td>", main);
            string id = Db.Scalar("select transactionrefno from payrolls where payrollforthedate = @d", ("d", date)).ToString();
            // Expected columns: 10 present days, 2 leave days, paid days, and gross to two
            // decimals.
            Assert.Contains($"<td>10</td><td>2</td><td>{paid}</td><td>{gross:0.00}</td>", hr.Page($"/HR/PayRollGenerationEmpGrid?Type=CostCenter&Value={cc}"));
            string popup = hr.Page("/HR/PayRollGenerationEmpPopUp?EmpRefno=" + emp);
            Assert.Contains($"<td>PF</td><td>{pf:0.00}</td>", popup);
            Assert.Contains($"<td>Advance {loan}</td><td>2000.00</td>", popup);
            Assert.Contains(hr.Json("/HR/GetBonusHeadTypesForEmployee", ("Employeeid", emp)).EnumerateArray(), t => t.GetProperty("HeadType").GetString() == "Bonus");
            Assert.Equal(0, hr.Json("/HR/GetBonusHeadsForEmployee", ("Employeeid", emp), ("Type", "Earning")).GetArrayLength());
            // Fields named NewlyAddelistData[0].* post one extra head as the first item of a list
            // in the form.
            var bonus = new[] { ("EmpReno", emp), ("TransactionRefNo", id), ("NewlyAddelistData[0].EmpReno", emp),
                ("NewlyAddelistData[0].SalaryHead", "Bonus"), ("NewlyAddelistData[0].HeadType", "Bonus"), ("NewlyAddelistData[0].HeadAmount", "1000") };
            Assert.Equal("Submitted", hr.Json("/HR/SavePayRollForSingleEmp", bonus).GetProperty("status").GetString());
            // The cost-centre grid is loaded again before the sample payroll page, which then
            // shows net plus the 1000 bonus.
            hr.Page($"/HR/PayRollGenerationCCGrid?Type=CostCenter&PayRoleDate={date}");
            Assert.Contains($"<td>{net + 1000:0.00}</td>", hr.Page("/HR/ZSamplePayRoll"));
            Assert.Equal("Submitted", hr.Json("/HR/SavePayRoll", ("TransactionRefno", id), ("Remarks", "month")).GetProperty("status").GetString());
            // Saving a payroll that is already submitted answers Exist.
            Assert.Equal("Exist", hr.Json("/HR/SavePayRoll", ("TransactionRefno", id)).GetProperty("status").GetString());

            var chief = SignedIn(102);
            // A returned payroll comes back to the generation grid, and the bonus and payroll must
            // be saved again.
            Assert.Equal("Returned", chief.Json("/HR/ApprovePayRoll", ("TransactionRefno", id), ("Action", "Returned"), ("Note", "recheck")).GetProperty("result").GetString());
            Assert.Contains("<td>" + cc + "</td>", hr.Page($"/HR/PayRollGenerationCCGrid?Type=CostCenter&PayRoleDate={date}"));
            Assert.Equal("Submitted", hr.Json("/HR/SavePayRollForSingleEmp", bonus).GetProperty("status").GetString());
            Assert.Equal("Submitted", hr.Json("/HR/SavePayRoll", ("TransactionRefno", id), ("Remarks", "month")).GetProperty("status").GetString());
            Assert.Contains("Firm Bank", chief.Page("/HR/VerifyPayRoll"));
            Assert.Contains("<td>" + emp + "</td>", chief.Page("/HR/VerifyPayRollMainGrid?Type=AllEmployees"));
            Assert.Contains("<td>Bonus</td><td>1000.00</td>", chief.Page("/HR/VerifyPayRollGenerationEmpPopUp?EmpRefno=" + emp));
            // The approver raises the bonus to 1500, so the net checked next is net + 1500.
            Assert.Equal("Submitted", chief.Json("/HR/UpdatePayRollForSingleEmp", ("EmpReno", emp), ("TransactionRefNo", id), ("NewlyAddelistData[0].EmpReno", emp),
                ("NewlyAddelistData[0].TransactionRefNo", id), ("NewlyAddelistData[0].SalaryHead", "Bonus"), ("NewlyAddelistData[0].HeadType", "Bonus"), ("NewlyAddelistData[0].HeadAmount", "1500")).GetProperty("result").GetString());
            // The main grid is loaded with the CostCenter type before the employee grid for that
            // cost centre is read.
            chief.Page("/HR/VerifyPayRollMainGrid?Type=CostCenter");
            Assert.Contains($"<td>{net + 1500:0.00}</td>", chief.Page($"/HR/VerifyPayRollGenerationEmpGrid?Type=CostCenter&Value={cc}"));
            Assert.Contains("Total net amount", chief.Page("/HR/ShowTotalNetAmount"));
            Assert.DoesNotContain("<h3>", chief.Page("/HR/EmpPopUp"));
            Assert.Equal("Active", chief.Json("/HR/ApprovePayRoll", ("TransactionRefno", id), ("BankId", bank.ToString()), ("ModeofPay", "RTGS/E-Trans"), ("TransactionDate", date),
                ("Number", "UTR1"), ("Action", "Approved"), ("Note", "pay")).GetProperty("result").GetString());
            // Approval takes one instalment off the loan: 6000 − 2000 = 4000.
            Assert.Equal(4000m, (decimal)Db.Scalar("select ltabalance from ltarequests where transactionrefno = @l", ("l", loan)));

            // Invariant month names, e.g. month 3 gives "March", match the option text and the
            // Month query values.
            Assert.Contains(">" + monthName + "</option>", hr.Page("/HR/PaySlipGeneration"));
            string slip = hr.Page($"/HR/ViewPSReportGrid?Month={monthName}&Year={year}&EmpUID={emp}");
            Assert.Contains($"<td>Basic</td><td>{basic:0.00}</td>", slip);
            Assert.Contains($"Net pay {net + 1500:0.00}", slip);
            // FileContents arrives as a JSON array of numbers; each is cast back to a byte to
            // rebuild the file.
            var pdf = hr.Json("/HR/ExportPaySlippdf", ("NetInWords", "")).GetProperty("FileContents").EnumerateArray().Select(b => (byte)b.GetInt32()).ToArray();
            string text = System.Text.Encoding.ASCII.GetString(pdf);
            Assert.StartsWith("%PDF", text);
            // The PDF is expected to carry an /Encrypt entry.
            Assert.Contains("/Encrypt", text);

            Assert.Contains("ViewCMSReportGrid", hr.Page("/HR/CMSPaymentFormat"));
            Assert.Contains($"<td>99887766</td><td>1234567890</td>", hr.Page($"/HR/ViewCMSReportGrid?Month={monthName}&Year={year}"));
            var xlsx = hr.Json("/HR/CMSExportExcel").GetProperty("FileContents").EnumerateArray().Select(b => (byte)b.GetInt32()).ToArray();
            // An .xlsx file is a ZIP archive, so its first two bytes are "PK".
            Assert.Equal("PK", System.Text.Encoding.ASCII.GetString(xlsx, 0, 2));
        }
        finally
        {
            Levels(408);
            // Removes the PF/ESI rule inserted at the start by matching its values.
            Db.Execute("delete from pfesirules where employeecontribution = 12 and esisalarylimit = 0 and createdby is null");
        }
    }
}
