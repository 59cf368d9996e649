/*
 * One approval step: a role, a user name and a note, all strings.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class ApprovedFlow
    {
        public string Role { get; set; }
        public string Username { get; set; }
        public string Note { get; set; }
    }
}
