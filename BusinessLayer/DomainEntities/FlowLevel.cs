/*
 * Links a MasterID and a LevelOfApproval number to a user role's id and code.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class FlowLevel
    {
        public int MasterID { get; set; }
        public int LevelOfApproval { get; set; }
        public int UserRoleID { get; set; }
        public string UserRoleCode { get; set; }
    }
}
