/*
 * Holds an attendance entry keyed by CostCenter and AttendanceDate. Alongside the approval fields
 * it carries lists of CC choices, per-employee rows for the date and approval-flow entries.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class Attendance
    {
        public string CostCenter { get; set; }
        public string AttendanceDate { get; set; }
        public List<CostCenter> CCList { get; set; }
        public int RoleId { get; set; }
        public string Createdby { get; set; }
        /// <summary>
        /// These are plural-named but typed as single strings. Several IDs or types must therefore
        /// be encoded into the text by whichever code fills them.
        /// </summary>
        public string EmployeeIds { get; set; }
        public string Attendancetypes { get; set; }
        public string TransactionNo { get; set; }
        public string Status { get; set; }
        public int MOID { get; set; }
        public int AttendanceId { get; set; }
        public string ApprovalNote { get; set; }
        public List<CCEmployeeslist> CCEmplistforDate { get; set; }
        public List<ApprovedFlow> ApprovedFlowData { get; set; }
        public string CCName { get; set; }
        public string Action { get; set; }
    }
}
