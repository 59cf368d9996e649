/*
 * Holds a designation's id, name, status, creator and an Action field, every one a string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Designations
    {
        public string DesignationId { get; set; }
        public string DesignationName { get; set; }
        public string Status { get; set; }
        public string Createdby { get; set; }
        public string Action { get; set; }
    }
}
