/*
 * Holds the header values kept in PaySlipGeneration.PSReportData: employee code, name,
 * designation, bank, department, ACNO, CCCode, location, PF, UAN, ESI, day counts and birth date.
 * Every field, including TotalDays, PayableDays and LOP, is a string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class PSReportDetails
    {
        public string EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Designation { get; set; }
        public string Bankname { get; set; }
        public string Department { get; set; }
        public string ACNO { get; set; }
        public string CCCode { get; set; }
        public string PF { get; set; }
        public string Location { get; set; }
        public string UAN { get; set; }
        public string TotalDays { get; set; }
        public string ESI { get; set; }
        public string PayableDays { get; set; }
        public string LOP { get; set; }
        public string EmpDOB { get; set; }
    }
}
