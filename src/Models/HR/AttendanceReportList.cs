/*
 * Carries one attendance report row: an integer Rowno, then Date, CCCode, RefNo, EmpID and
 * Attendance, all held as strings.
 */
namespace LanroMex.Models.HR
{
    public class AttendanceReportList
    {
        public int Rowno { get; set; }
        public string Date { get; set; }
        public string CCCode { get; set; }
        public string RefNo { get; set; }
        public string EmpID { get; set; }
        public string Attendance { get; set; }
    }
}
