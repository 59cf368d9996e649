/*
 * Pairs an employee reference number with a first name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class ReporttoEmp
    {
        public string EmpRefNo { get; set; }
        public string FirstName { get; set; }
    }
}
