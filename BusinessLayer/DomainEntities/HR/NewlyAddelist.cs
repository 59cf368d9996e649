/*
 * Has the shape of a monthly salary head line, but HeadAmount is a string and the employee key is
 * EmpReno, so moving values between them needs conversion.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class NewlyAddelist
    {
        public string EmpReno { get; set; }
        public string SalaryHead { get; set; }
        public string HeadType { get; set; }
        public string HeadAmount { get; set; }
        public string TransactionRefNo { get; set; }
        public string IsEditable { get; set; }
    }
}
