/*
 * Holds a sub group with string keys for its group, parent and nature of group, along with its
 * name, type, status, creation data, workflow fields and a list of master groups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models
{
    public class SubGroup
    {
        /// <summary>
        /// Id is an int, while the keys that point at other records are strings.
        /// </summary>
        public int Id { get; set; }
        public string NatureGroupId { get; set; }
        public string GroupId { get; set; }
        public string ParentId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string SubGrouptype { get; set; }

        public string Status { get; set; }
        public string Createdby { get; set; }
        public DateTime CreatedDate { get; set; }
        
        /// <summary>
        /// SubGroupNameList and ChildGroupNameList are single strings, not collections.
        /// </summary>
        public string SubGroupNameList { get; set; }
        public string MasterGroupId { get; set; }

        public string Action { get; set; }
        public string ApprovalNote { get; set; }
        public string ChildGroupNameList { get; set; }

        /// <summary>
        /// ChildGroupid is an int unlike ParentId, so the parent and child links use different
        /// types.
        /// </summary>
        public int ChildGroupid { get; set; }
        public string MasterGroupName { get; set; }
        public string NatureGroupName { get; set; }
        public string ParentSubGroup { get; set; }
        public int RoleId { get; set; }
        public List<MasterGroup> MasterGroupsList { get; set; }

        public int MOID { get; set; }
        public string Grouptype { get; set; }
    }
}
