/*
 * Wraps the single string EJobType.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmpJobType
    {
        public string EJobType { get; set; }
    }
}
