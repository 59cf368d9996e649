/*
 * Plain data classes for HR attendance entry, holiday rules and attendance reports, with no
 * behaviour of their own: each is a set of auto-properties that other code fills and reads.
 * Attendance nests a list of CCEmployeeslist rows and a list of ApprovedFlow entries next to its
 * own fields. AttendenceReport pairs its filter values with lists of their options, and
 * AttendanceReportData groups three lists of one row type.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;
namespace LanroMex.Models.HR
{
    public class Attendance
    {
        [Display(Name = "Cost Center")]
        public string CostCenter { get; set; }
        /// <summary>
        /// The date is kept as a string, so its format is whatever the filling code and the reader
        /// agree on; nothing here parses or checks it.
        /// </summary>
        [Display(Name = "Date")]
        public string AttendanceDate { get; set; }
        public List<CostCenter> CCList { get; set; }
        public int RoleId { get; set; }
        public string Createdby { get; set; }
        /// <summary>
        /// EmployeeIds and Attendancetypes are single strings. If they carry several entries, the
        /// writer packs them and the reader splits them, and both must use the same order so each
        /// type lines up with its employee.
        /// </summary>
        public string EmployeeIds { get; set; }
        public string Attendancetypes { get; set; }
        public string TransactionNo { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// MOID and AttendanceId are ints, so an unset value reads as 0, not null.
        /// </summary>
        public int MOID { get; set; }
        public int AttendanceId { get; set; }
        public string ApprovalNote { get; set; }
        public List<CCEmployeeslist> CCEmplistforDate { get; set; }
        public List<ApprovedFlow> ApprovedFlowData { get; set; }
        public string CCName { get; set; }
        public string Action { get; set; }
    }

    public class CCHolidayRuleData
    {
        public string RuleStatus { get; set; }
        /// <summary>
        /// RuleStatus travels with the holiday list, and each holiday is a single string inside an
        /// AllHolidayslist entry.
        /// </summary>
        public List<AllHolidayslist> AllHolidays { get; set; }
    }

    public class AllHolidayslist
    {
        public string holiday { get; set; }
    }



    public class CCEmployeeslist
    {
        public int RowNo { get; set; }
        public string EmpName { get; set; }
        public string EmpId { get; set; }
        public string AttendanceType { get; set; }
    }





    public class AttendenceReport
    {

        [Display(Name = "Report type")]
        public string ReportType { get; set; }
        [Display(Name = "Cost Center")]
        public string CostCenter { get; set; }
        [Display(Name = "Employee ID")]
        public string EmpRefNo { get; set; }
        [Display(Name = "Employee First Name")]
        public string EmpName { get; set; }
        /// <summary>
        /// FromDate and ToDate are strings, so nothing here checks their format or that From is not
        /// after To.
        /// </summary>
        [Display(Name = "From Date")]
        public string FromDate { get; set; }

        [Display(Name = "To Date")]
        public string ToDate { get; set; }

        public List<CostCenter> CCList { get; set; }
        public List<AttendanceReportype> AttendanceReportypeList { get; set; }
        [Display(Name = "Month")]
        public string Month { get; set; }
        [Display(Name = "Year")]
        public string Year { get; set; }
        public List<Years> yearlst { get; set; }
        public List<payrolemonth> monthlst { get; set; }
    }
    public class AttendanceReportype
    {
        public string TypeValue { get; set; }
        public string TypeName { get; set; }
    }
    public class AttendanceReportData
    {
        /// <summary>
        /// All three lists use AttendanceReportList as the element type, so only the property names
        /// tell dates, reference numbers and employees apart.
        /// </summary>
        public List<AttendanceReportList> Dateslist { get; set; }
        public List<AttendanceReportList> Refnolist { get; set; }
        public List<AttendanceReportList> Employeeslist { get; set; }
    }
}
