/*
 * Carries per-operation role permission settings, a workflow's list of roles with a functional
 * area name, and a holder for a list of untyped objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models
{
    public class RoleOperationDetails
    {
        public int MasterOperationId { get; set; }
        /// <summary>
        /// The create, update, read and delete settings each come as an int status and a separate
        /// string field, and nothing here checks that each pair agrees.
        /// </summary>
        public int Createstatus { get; set; }
        public int Updatestatus { get; set; }
        public int Readstatus { get; set; }
        public int Deletestatus { get; set; }
        public string Createdby { get; set; }
        public string Createoperroleids { get; set; }
        public string Updateoperroleids { get; set; }
        public string Readoperroleids { get; set; }
        public string Deleteoperroleids { get; set; }
        public int WorkFlowType { get; set; }
    }

    public class WorkflowDetails
    {
        public List<UserRoles> WorlkFlowData { get; set; }
        public string FirmFunctionalAreaName { get; set; }
    }

    public class SampleDynamicModel
    {
        /// <summary>
        /// The items are typed as object, so readers must cast them or use reflection to reach
        /// their members.
        /// </summary>
        public List<Object> DynamicListData { get; set; }
    }
}
