/*
 * Wraps a single employee user name string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmpData
    {
        public string EmpUserName { get; set; }
    }
}
