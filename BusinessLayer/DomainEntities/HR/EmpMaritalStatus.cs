/*
 * Wraps the single string EMaritalStatus.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmpMaritalStatus
    {
        public string EMaritalStatus { get; set; }
    }
}
