/*
 * Pairs a numeric leave type id with its leave type name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class LeaveTypes
    {
        public int LeaveTypeid { get; set; }
        public string LeaveTypeName { get; set; }
    }
}
