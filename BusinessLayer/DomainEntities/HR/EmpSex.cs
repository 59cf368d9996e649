/*
 * Wraps the single string ESex.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmpSex
    {
        public string ESex { get; set; }
    }
}
