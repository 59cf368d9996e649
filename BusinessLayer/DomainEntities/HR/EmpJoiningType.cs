/*
 * Wraps the single string EJoiningType.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmpJoiningType
    {
        public string EJoiningType { get; set; }
    }
}
