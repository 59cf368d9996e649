/*
 * Wraps a single degree name string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmpDegrees
    {
        public string DegreeName { get; set; }
    }
}
