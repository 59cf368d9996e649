/*
 * Carries one leave type's opening, availed and closing balances, all held as strings rather than
 * numbers.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class LeaveDetails
    {
        public string LeaveType { get; set; }
        public string OpeningBalance { get; set; }
        public string AvailedLeave { get; set; }
        public string ClosingBalance { get; set; }
    }
}
