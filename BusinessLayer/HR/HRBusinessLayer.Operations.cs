/*
 * Runs the HR attendance and leave workflows against PostgreSQL through the Db helpers and hands
 * each saved record to the Approvals hierarchy. A save runs in one transaction: it inserts the
 * record with status '0', asks Approvals.Start for the first real status and writes that back.
 * Every approval goes through Decide, which changes the record's status and appends to its note
 * only when Approvals.Decide returns a status. The pending lists join pendingapprovals on the
 * operation number and the record key, which is the transaction number for attendance and the lid
 * as text for leave.
 */
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.HR;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// HR operations: attendance (operation 402) and leave (404). Saves answer "Submited" ("Exist" for a day already
    /// taken); approvals answer the record's new status ('0' waiting, Active, Returned, Rejected), null when not waiting for the role.
    /// </summary>
    public partial class HRBusinessLayer
    {
        /// <summary>
        /// Passed as moid to Approvals and used in the pendingapprovals joins, so the number used
        /// when a record is saved must be the same one used when it is read back for verification.
        /// </summary>
        private const int AttendanceOperation = 402;
        private const int LeaveOperation = 404;

        /// <summary>Appends the decision to a record's approval note ("Role:User:Note|").</summary>
        private static void Note(string table, string keyColumn, string key, int roleId, string user, string remark, NpgsqlTransaction tx)
        {
            // The role name is read inside the caller's transaction. Pipes and colons in the
            // remark become spaces so they cannot be confused with the note's separators, and a
            // null remark becomes empty; for example, role X, user u1 and remark "ok|done" append
            // "X:u1:ok done|".
            string note = (string)Db.Scalar("select rolename from userroles where roleid = @roleId", new { roleId }, tx) + ":" + user + ":"
                + (remark ?? "").Replace("|", " ").Replace(":", " ") + "|";
            // Comparing keyColumn::text with a string key lets one method serve both the integer
            // lid and the text transaction numbers.
            Db.Execute("update " + table + " set approvalnote = approvalnote || @note where " + keyColumn + "::text = @key", new { note, key }, tx);
        }

        /// <summary>
        /// The approval path shared by attendance, leave and payroll. It returns the new status, or
        /// null when the record is not waiting for the role.
        /// </summary>
        private static string Decide(string table, string keyColumn, int moid, string key, int roleId, string action, string remark, string user, string statusColumn = "status")
        {
            return Db.InTransaction(tx =>
            {
                string status = Approvals.Decide(moid, key, roleId, action, remark, user, tx);
                // When the status is null, nothing is written and the caller gets null back.
                if (status != null)
                {
                    Db.Execute("update " + table + " set " + statusColumn + " = @status where " + keyColumn + "::text = @key", new { status, key }, tx);
                    // The status update and the note run in the same transaction, so they are kept
                    // or rolled back together.
                    Note(table, keyColumn, key, roleId, user, remark, tx);
                }
                return status;
            });
        }

        // ---- Attendance
        public List<CostCenter> GetAllEmpCostCenters()
        {
            // Lists only cost centres whose code matches the joining cost centre of at least one
            // active employee.
            return Db.Query<CostCenter>(
                "select c.cc_id, c.cc_code, c.cc_name from costcenters c where exists(select 1 from employeeregistrations e where e.joiningcostcenter = c.cc_code and e.status = 'Active') order by c.cc_code");
        }

        /// <summary>The holidays of the cost centre's state.</summary>
        public CCHolidayRuleData GetCCHolidays(string ccCode)
        {
            // distinct drops a date that repeats for the state, and the date is cast to text to
            // fit the holiday field.
            var days = Db.Query<AllHolidayslist>(
                "select distinct h.holidaydate::text as holiday from holidays h join costcenters c on c.stateid = h.stateid where c.cc_code = @ccCode order by 1", new { ccCode });
            // "RuleExist" needs at least one holiday date.
            return new CCHolidayRuleData { RuleStatus = days.Count > 0 ? "RuleExist" : "RuleNotExist", AllHolidays = days };
        }

        /// <summary>The cost centre's active staff with the attendance saved for the day, if any.</summary>
        public List<CCEmployeeslist> GetCCEmpDataForAttendance(string ccCode, string date)
        {
            // The left joins keep every active employee even when no attendance is saved for the
            // day; such rows get an empty attendancetype.
            return Db.Query<CCEmployeeslist>(
                @"select row_number() over (order by e.emprefno) as rowno, trim(e.firstname || ' ' || coalesce(e.lastname, '')) as empname, e.emprefno as empid, coalesce(d.attendancetype, '') as attendancetype
                  from employeeregistrations e left join attendances a on a.costcenter = @ccCode and a.attendancedate = @date
                       left join attendancedetails d on d.attendanceid = a.attendanceid and d.empid = e.emprefno
                  where e.joiningcostcenter = @ccCode and e.status = 'Active' order by e.emprefno", new { ccCode, date });
        }

        /// <summary>The day's attendance (EmployeeIds and Attendancetypes as CSV); a returned day is taken again.</summary>
        public string SaveStaffAttendance(Attendance attendance)
        {
            return Db.InTransaction(tx =>
            {
                var values = new { attendance.CostCenter, attendance.AttendanceDate, attendance.Createdby };
                string existing = (string)Db.Scalar("select status from attendances where costcenter = @CostCenter and attendancedate = @AttendanceDate", values, tx);
                // A day in any status other than Returned blocks a new entry. A Returned day is
                // replaced.
                if (existing != null && existing != Approvals.Returned)
                    return "Exist";
                // Removes the returned header so the insert below does not add a second row for
                // the same cost centre and date.
                Db.Execute("delete from attendances where costcenter = @CostCenter and attendancedate = @AttendanceDate", values, tx);
                // Stored with '0' until Approvals.Start supplies the first status at the end of
                // the transaction.
                int id = (int)Db.Scalar("insert into attendances (costcenter, attendancedate, status, createdby) values (@CostCenter, @AttendanceDate, '0', @Createdby) returning attendanceid", values, tx);
                // The lists are paired by position: the i-th type belongs to the i-th id, and a
                // blank id skips its slot. If types has fewer items than ids, types[i] throws and
                // the whole transaction is not committed.
                List<string> ids = Items(attendance.EmployeeIds), types = Items(attendance.Attendancetypes);
                for (int i = 0; i < ids.Count; i++)
                    if (ids[i] != "")
                        Db.Execute("insert into attendancedetails values (@id, @empid, @type)", new { id, empid = ids[i], type = types[i] }, tx);
                // The insert does not supply transactionno, so it is read back from the stored
                // row; it is the key that Approvals and the approval screens use.
                string transactionno = (string)Db.Scalar("select transactionno from attendances where attendanceid = @id", new { id }, tx);
                Db.Execute("update attendances set status = @status where attendanceid = @id", new { status = Approvals.Start(AttendanceOperation, transactionno, attendance.Createdby, tx), id }, tx);
                return Submited;
            });
        }

        /// <summary>
        /// Adds the operation number as a moid column on each row. The trailing space lets callers
        /// append a join or a where clause.
        /// </summary>
        private const string AttendanceSql = "select a.*, c.cc_name as ccname, @moid as moid from attendances a join costcenters c on c.cc_code = a.costcenter ";

        public List<Attendance> GetVerificationAttendance(int roleId)
        {
            // Returns only the days with a pendingapprovals row for this role.
            return Db.Query<Attendance>(AttendanceSql + "join pendingapprovals p on p.moid = @moid and p.recordid = a.transactionno where p.roleid = @roleId order by a.attendanceid",
                new { moid = AttendanceOperation, roleId });
        }

        public Attendance GetAttendancebyTransactionNo(string transNo)
        {
            var attendance = Db.Single<Attendance>(AttendanceSql + "where a.transactionno = @transNo", new { moid = AttendanceOperation, transNo });
            // Db.Single gives null when no row matches, and the employee lines are loaded only
            // when a day is found.
            if (attendance != null)
                attendance.CCEmplistforDate = Db.Query<CCEmployeeslist>(
                    @"select row_number() over (order by d.empid) as rowno, trim(e.firstname || ' ' || coalesce(e.lastname, '')) as empname, d.empid, d.attendancetype
                      from attendancedetails d join employeeregistrations e on e.emprefno = d.empid where d.attendanceid = @AttendanceId order by d.empid", new { attendance.AttendanceId });
            return attendance;
        }

        public string ApproveStaffAttendance(Attendance attendance)
        {
            // Attendance decisions are keyed by transaction number, and the approver's remark
            // comes from ApprovalNote.
            return Decide("attendances", "transactionno", AttendanceOperation, attendance.TransactionNo, attendance.RoleId, attendance.Action, attendance.ApprovalNote, attendance.Createdby);
        }

        /// <summary>Staff whose reference number or first name starts with the prefix.</summary>
        public List<EmployeeRegistration> GetEmployeesForAttendanceReport(string prefix, string prefixType)
        {
            // ilike makes the prefix match case-insensitive on either the reference number or the
            // first name.
            return Db.Query<EmployeeRegistration>(
                "select * from employeeregistrationview where emprefno ilike @prefix || '%' or firstname ilike @prefix || '%' order by emprefno", new { prefix });
        }

        /// <summary>
        /// The shape of the report rows; the SQL aliases its columns to these property names.
        /// </summary>
        private class AttendanceRow
        {
            public string Date { get; set; }
            public string RefNo { get; set; }
            public string CCCode { get; set; }
            public string EmpID { get; set; }
            public string EmpName { get; set; }
            public string Attendance { get; set; }
            public string Status { get; set; }
        }

        /// <summary>Attendance between the dates of a cost centre (ReportType CCCode) or an employee (ID).</summary>
        public List<object> GetAttendanceData(string typeValue, string fromDate, string toDate, string reportType)
        {
            // The case expression filters on the employee id when reportType is 'ID'; any other
            // value filters on the cost centre. The date range includes both ends.
            return Db.Query<AttendanceRow>(
                @"select a.attendancedate as date, a.transactionno as refno, a.costcenter as cccode, d.empid, trim(e.firstname || ' ' || coalesce(e.lastname, '')) as empname,
                         d.attendancetype as attendance, a.status
                  from attendances a join attendancedetails d on d.attendanceid = a.attendanceid join employeeregistrations e on e.emprefno = d.empid
                  where a.attendancedate between @fromDate and @toDate and (case when @reportType = 'ID' then d.empid else a.costcenter end) = @typeValue
                  order by a.attendancedate, d.empid", new { typeValue, fromDate, toDate, reportType }).Cast<object>().ToList();
        }

        // ---- Leave
        private const string EmployeeRules =
            @"from employeeregistrations e join costcenters c on c.cc_code = e.joiningcostcenter
                   join leaverules l on l.categoryid = e.categoryid and l.stateid = c.stateid join leavetypes t on t.leavetypeid = l.leavetypeid ";

        /// <summary>The leave types with a rule for the signed-in employee's category and state.</summary>
        public List<EmpLeaveTypes> GetLeaveTypes(string createdby)
        {
            // Leave types are reached through the employee's category and the state of the cost
            // centre; an employee with no matching rule gets an empty list.
            return Db.Query<EmpLeaveTypes>("select t.leavetypeid as leaveid, t.leavetypename as leavename " + EmployeeRules + "where e.username = @createdby order by t.leavetypeid", new { createdby });
        }

        /// <summary>
        /// The employee's balance of the leave type this year: the leaves credited so far (all at once when Yearly, per month or
        /// quarter passed otherwise, up to the year's number) less the leaves applied for that are not returned or rejected.
        /// </summary>
        public List<LeaveApplication> GetLeaveCount(string leaveType, string empid)
        {
            // The credited amount is capped at noofleaves. With 12 leaves a year and 1 credited
            // per period, Monthly in May gives least(12, 1*5) = 5, and any other creditedby gives
            // (5+2)/3 = 2 quarters, so 2. Yearly, or 0 per period, gives the full 12. Applications
            // count toward this year when the first four characters of fromdate match the current
            // year. Carry-forward is only reported, and empid is matched against username.
            return Db.Query<LeaveApplication>(
                @"select t.leavetypeid::text as leavetypeid, t.leavetypename as leavetype, e.emprefno as employeeid, l.carryforwardtonextyear as carryforward, l.noofleaves::text as noofdays,
                         (least(l.noofleaves, case when l.nofleavesforcredited = 0 or coalesce(l.creditedby, 'Yearly') = 'Yearly' then l.noofleaves
                                                   when l.creditedby = 'Monthly' then l.nofleavesforcredited * extract(month from now())::int
                                                   else l.nofleavesforcredited * ((extract(month from now())::int + 2) / 3) end)
                          - coalesce((select sum(a.noofleaves) from leaveapplications a where a.employeeid = e.emprefno and a.leavetypeid = l.leavetypeid
                                      and a.status not in ('Returned', 'Rejected') and left(a.fromdate, 4) = to_char(now(), 'YYYY')), 0))::text as balanceleaves
                  " + EmployeeRules + "where e.username = @empid and t.leavetypeid::text = @leaveType", new { leaveType, empid });
        }

        /// <summary>The application waits for approval; "Exceeded" when it asks for more than the balance.</summary>
        public string SaveLeavedetails(LeaveApplication newAttendanceDetails)
        {
            var l = newAttendanceDetails;
            // The balance is looked up for the Createdby username; no matching rule gives null,
            // which is answered with "Exceeded".
            var count = GetLeaveCount(l.LeaveTypeid, l.Createdby).FirstOrDefault();
            // Parsed with the invariant culture, so "1.5" is read the same on every machine. A
            // non-numeric value throws before anything is written.
            decimal asked = decimal.Parse(l.Noofleaves, System.Globalization.CultureInfo.InvariantCulture);
            if (count == null || asked > decimal.Parse(count.Balanceleaves, System.Globalization.CultureInfo.InvariantCulture))
                return "Exceeded";
            return Db.InTransaction(tx =>
            {
                // The employee id comes from the balance row, not from the request.
                int lid = (int)Db.Scalar(
                    @"insert into leaveapplications (employeeid, leavetypeid, fromdate, todate, noofleaves, remarks, status, createdby)
                      values (@Employeeid, @leavetypeid, @FromDate, @ToDate, @asked, @Remarks, '0', @Createdby) returning lid",
                    new { count.Employeeid, leavetypeid = int.Parse(l.LeaveTypeid), l.FromDate, l.ToDate, asked, l.Remarks, l.Createdby }, tx);
                // lid as text becomes the recordid that the pending-leave query joins on.
                Db.Execute("update leaveapplications set status = @status where lid = @lid", new { status = Approvals.Start(LeaveOperation, lid.ToString(), l.Createdby, tx), lid }, tx);
                return Submited;
            });
        }

        /// <summary>
        /// Ids and numbers are cast to text to match the string properties of LeaveApplication.
        /// </summary>
        private const string LeaveSql =
            @"select a.lid::text as lid, a.employeeid, trim(e.firstname || ' ' || coalesce(e.lastname, '')) as employeename, e.joiningcostcenter as cccode, a.leavetypeid::text as leavetypeid,
                     t.leavetypename as leavetype, a.fromdate, a.todate, a.noofleaves::text as noofleaves, a.remarks, a.status, a.createdby
              from leaveapplications a join employeeregistrations e on e.emprefno = a.employeeid join leavetypes t on t.leavetypeid = a.leavetypeid ";

        public List<LeaveApplication> GetVerificationLeaveApplicationDetails(string roleid)
        {
            // roleid arrives as a string, so it is compared with roleid::text.
            return Db.Query<LeaveApplication>(LeaveSql + "join pendingapprovals p on p.moid = @moid and p.recordid = a.lid::text where p.roleid::text = @roleid order by a.lid",
                new { moid = LeaveOperation, roleid });
        }

        public List<LeaveApplication> VerifyLeaveApplicationView(string lvid)
        {
            return Db.Query<LeaveApplication>(LeaveSql + "where a.lid::text = @lvid", new { lvid });
        }

        /// <summary>The decision (Status) of the signed-in approver (Createdby) on the application (lid).</summary>
        public string Verifyleaveapplication(LeaveApplication newlvDetails)
        {
            // The approver's role is taken from their username; when Scalar returns null, role 0
            // is passed to Decide.
            int roleId = System.Convert.ToInt32(Db.Scalar("select roleid from users where username = @Createdby", new { newlvDetails.Createdby }) ?? 0);
            // Status carries the action and no remark is passed, so the approval note records an
            // empty remark.
            return Decide("leaveapplications", "lid", LeaveOperation, newlvDetails.lid, roleId, newlvDetails.Status, null, newlvDetails.Createdby);
        }

        public List<LeaveApplication> ViewLeaveReportGrid(string fromDate, string toDate)
        {
            // Filters by the stored fromdate, with both ends of the range included.
            return Db.Query<LeaveApplication>(LeaveSql + "where a.fromdate between @fromDate and @toDate order by a.fromdate, a.lid", new { fromDate, toDate });
        }
    }
}
