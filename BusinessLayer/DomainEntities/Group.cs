/*
 * Pairs a group identifier with a name, both held as strings.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Group
    {
        public string GroupId { get; set; }
        public string GroupName { get; set; }
    }
}
