/*
 * Holds one salary head line for an employee: head name, head type and decimal amount, tagged with
 * a transaction reference and a string IsEditable flag.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class MonthlySalaryDetails
    {
        public string EmployeeId { get; set; }
        public string SalaryHead { get; set; }
        public string HeadType { get; set; }
        public decimal HeadAmount { get; set; }
        public string TransactionRefno { get; set; }
        public string IsEditable { get; set; }
    }
}
