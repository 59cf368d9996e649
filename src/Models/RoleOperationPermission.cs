/*
 * Pairs a list of UserRoles with a list of MasterOperations and four access flags for read, write,
 * update and delete. UserRoles describes one role with its code, verification level, status and
 * the CCTypes it applies to.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models
{
    public class RoleOperationPermission 
    {
        public int RoleOperationPermissionID { get; set; }

        public RoleOperationPermission()
        {
            // Only RoleList is created here, so RoleOperationList stays null until it is assigned.
            RoleList = new List<UserRoles>();
        }
        public List<UserRoles> RoleList { get; set; }
        public List<MasterOperations> RoleOperationList { get; set; }
        public bool RoleOperationReadAccess { get; set; }
        public bool RoleOperationWriteAccess { get; set; }
        public bool RoleOperationUpdateAccess { get; set; }
        public bool RoleOperationDeleteAccess { get; set; }
    }

    public class UserRoles
    {
        public int RoleID { get; set; }
        public string RoleCode { get; set; }

        public string RoleDescription { get; set; }

        public string LevelofVerification { get; set; }
        public string ApplicableForCC { get; set; }
        public string Status { get; set; }
        public List<CCTypes> ApplicableCCTypeslist { get; set; }
        /// <summary>
        /// CCTypes appear three ways, as objects, as ids and as names, in separate lists that
        /// nothing here keeps aligned.
        /// </summary>
        public List<int> CCTypeIDs { get; set; }
        public List<string> CCTypeNames { get; set; }
        public string ApplicableForCCType { get; set; }
    }
}
