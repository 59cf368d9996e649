/*
 * Holds an approval hierarchy level with its role and amount, the lists used to choose roles and
 * master operations, and the ids to save.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class BusinessApprovalHierarchy
    {
        public string LevelOfHierarchy { get; set; }
        public string RoleName { get; set; }
        public int Amount { get; set; }
        public List<UserRoles> RoleList { get; set; }
        public List<MasterOperations> MasterOperationList { get; set; }
        public int MasterID { get; set; }
        /// <summary>
        /// MasterIds, RoleIds and LevelIds are single strings, distinct from the int MasterID and
        /// the typed lists.
        /// </summary>
        public string MasterIds { get; set; }
        public string RoleIds { get; set; }
        public string LevelIds { get; set; }
        public string Createdby { get; set; }
    }
}
