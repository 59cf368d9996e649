/*
 * Holds a role name, employee name and remarks for one approval entry.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ApprovedData
    {
        public string Rolename { get; set; }
        public string Empname { get; set; }
        public string Remarks { get; set; }
    }
}
