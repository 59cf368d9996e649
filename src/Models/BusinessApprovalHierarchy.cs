/*
 * Holds the fields of one hierarchy setup: level, role and amount, the role and master-operation
 * choices, and plural id fields kept as strings. MasterOperations pairs an operation with its
 * description and the role ids allowed for each action.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models
{
    public class BusinessApprovalHierarchy
    {
        /// <summary>
        /// RoleList is created here, but MasterOperationList is not and stays null until assigned.
        /// </summary>
        public BusinessApprovalHierarchy()
        {
            RoleList = new List<UserRoles>();
        }

       public string LevelOfHierarchy { get; set; }
        public string RoleName { get; set; }
        public int Amount { get; set; }
        public List<UserRoles> RoleList { get; set; }
        public List<MasterOperations> MasterOperationList { get; set; }
        public int MasterID { get; set; }
        public string MasterIds { get; set; }
        public string RoleIds { get; set; }
        public string LevelIds { get; set; }
        public string Createdby { get; set; }

    }

    public class MasterOperations
    {
        public int MasterOperationID { get; set; }
        public string MasterOperationDescription { get; set; }
        // The roles saved for the operation's create/update/read/delete (role-operation permissions).
        public string Createoperroleids { get; set; }
        public string Updateoperroleids { get; set; }
        public string Readoperroleids { get; set; }
        public string Deleteoperroleids { get; set; }

    }
}
