/*
 * Pairs an integer leave ID with its leave name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmpLeaveTypes
    {
        public int LeaveId { get; set; }
        public string LeaveName { get; set; }
    }
}
