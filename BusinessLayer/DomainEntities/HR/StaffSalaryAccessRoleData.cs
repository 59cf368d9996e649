/*
 * Pairs a role name with its numeric role id.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class StaffSalaryAccessRoleData
    {
        public string RoleName { get; set; }
        public int RoleId { get; set; }
    }
}
