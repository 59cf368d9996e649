/*
 * Holds master group data in two shapes. MasterGroup carries the group's keys, descriptive fields,
 * status and workflow fields, several string fields named ...List, and a list of natures of group.
 * MasterGroups is a flat row of the descriptive fields, and each of its properties has a Display
 * label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models
{
    public class MasterGroup
    {
        /// <summary>
        /// Id is numeric while GroupId is a separate string key, so the two cannot be used in place
        /// of each other.
        /// </summary>
        public int Id { get; set; }
        public string GroupId { get; set; }
        [Display(Name = "Nature Of Group")]
        public string NatureGroupId { get; set; }

        [Display(Name = "Group Name")]
        public string GroupName { get; set; }
        public string GroupDesc { get; set; }
        public string Grouptype { get; set; }

        [Display(Name = "Gross Profit Calculation")]
        public string GrossProfitCalc { get; set; }
        public string Status { get; set; }
        public string Createdby { get; set; }
        public DateTime CreatedDate { get; set; }

        public string ApprovalNote { get; set; }
        /// <summary>
        /// GroupNameList, GrossProfitCalcList and GroupIdList are single strings, not collections.
        /// </summary>
        public string GroupNameList { get; set; }
        public string GrossProfitCalcList { get; set; }
        public string GroupIdList { get; set; }

        public string Action { get; set; }
        public string NatureGroupName { get; set; }
        /// <summary>
        /// IncomeExpenditure appears three times: as an int id, as a list string and as a value
        /// string, and nothing here ties them together.
        /// </summary>
        public int IncomeExpenditureId { get; set; }
        public string IncomeExpenditureList { get; set; }
        public string IncomeExpenditure { get; set; }
        public int RoleId { get; set; }
        /// <summary>
        /// NatureofGroupsList starts null until it is assigned.
        /// </summary>
        public List<NaturOfGroups> NatureofGroupsList { get; set; }

        public int MOID { get; set; }
    }

    public class MasterGroups
    {
        /// <summary>
        /// Helpers that read Display metadata show these labels instead of the property names.
        /// </summary>
        [Display(Name = "ID")]
        public int Id { get; set; }

        [Display(Name = "Group Id")]
        public string GroupId { get; set; }

        [Display(Name = "Nature Of Group")]
        public string NatureOfGroup { get; set; }

        [Display(Name = "Group Name")]
        public string GroupName { get; set; }

        [Display(Name = "Group Desc")]
        public string GroupDesc { get; set; }

        [Display(Name = "Group Type")]
        public string Grouptype { get; set; }

        [Display(Name = "Gross Profit Calculation")]
        public string GrossProfitCalc { get; set; }
    }
}
