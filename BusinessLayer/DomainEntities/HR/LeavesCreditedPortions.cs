/*
 * Holds a single string Type value and nothing else.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class LeavesCreditedPortions
    {
        public string Type { get; set; }
    }
}
