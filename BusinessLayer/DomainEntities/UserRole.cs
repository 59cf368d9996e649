/*
 * Holds one role as an int RoleID with its RoleCode, RoleName and ApplicableForCC string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class UserRole
    {
        public int RoleID { get; set; }
        public string RoleCode { get; set; }
        public string RoleName { get; set; }
        public string ApplicableForCC { get; set; }
    }
}
