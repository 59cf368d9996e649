/*
 * Holds three bool flags (isValidUser, IsFirstTimeLogin, IsFirmexist), the ints UID and
 * UserRoleId, UserRoleCode, and ccCodes, pmCodes and ccCodeswithnames as single strings.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class UserInformation
    {
        public bool isValidUser { get; set; }
        public bool IsFirstTimeLogin { get; set; }
        public bool IsFirmexist { get; set; }
        public int UID { get; set; }
        public int UserRoleId { get; set; }
        public string UserRoleCode { get; set; }
        public string ccCodes { get; set; }
        public string pmCodes { get; set; }
        public string ccCodeswithnames { get; set; }
    }
}
