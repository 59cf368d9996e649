/*
 * Pairs an integer group ID with a name, unlike Group's string ID.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Groups
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
    }
}
