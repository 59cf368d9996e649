/*
 * One leave application with type, date range, counts, balance, carry-forward, employee and type
 * IDs, status, names and a CC code. Every field is a string, including Noofleaves, NoofDays and
 * both IDs, so any counting or comparison needs the caller to parse first.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class LeaveApplication
    {
        public string LeaveType { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string Noofleaves { get; set; }
        public string Remarks { get; set; }
        public string Balanceleaves { get; set; }
        public string CarryForward { get; set; }
        public string Employeeid { get; set; }
        public string LeaveTypeid { get; set; }
        public string NoofDays { get; set; }
        public string Createdby { get; set; }
        public string EmployeeName { get; set; }
        public string Status { get; set; }
        public string Name { get; set; }
        public string lid { get; set; }
        public string cccode { get; set; }
    }
}
