namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ReporttoEmp
    {
        public string EmpRefNo { get; set; }
        public string FirstName { get; set; }
    }
}
