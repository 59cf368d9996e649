/*
 * One dated entry with a decimal Credit and a decimal Dabit, the date held as a string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmployeeLTAMonthlyData
    {
        public string SalaryPayDate { get; set; }
        public decimal Credit { get; set; }
        public decimal Dabit { get; set; }
    }
}
