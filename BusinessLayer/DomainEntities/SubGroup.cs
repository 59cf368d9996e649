/*
 * Holds one SubGroup record with its nature, master, parent and child group links, approval fields
 * and a MasterGroupsList of choices. Most group ids are strings, while Id and ChildGroupid are
 * ints. CreatedDate is a DateTime and defaults to DateTime.MinValue when unset.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class SubGroup
    {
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
        /// This is a single string, not a list, despite the NameList suffix, and the same holds for
        /// ChildGroupNameList.
        /// </summary>
        public string SubGroupNameList { get; set; }
        public string MasterGroupId { get; set; }
        public string Action { get; set; }
        public string ApprovalNote { get; set; }
        public string ChildGroupNameList { get; set; }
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
