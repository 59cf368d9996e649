/*
 * One row: a row number, employee name, employee ID and attendance type.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class CCEmployeeslist
    {
        public int RowNo { get; set; }
        public string EmpName { get; set; }
        public string EmpId { get; set; }
        public string AttendanceType { get; set; }
    }
}
