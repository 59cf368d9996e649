/*
 * Holds one HSN code entry with its category, three rate strings, remarks and status strings, plus
 * four option lists that start null.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class HSN
    {
        public string TransactionType { get; set; }
        public string Category { get; set; }
        public string HSNCategory { get; set; }
        public string HSNCode { get; set; }
        /// <summary>
        /// The three rates are strings, and nothing here parses or checks them.
        /// </summary>
        public string Cgstrate { get; set; }
        public string Sgstrate { get; set; }
        public string Igstrate { get; set; }
        public string Remarks { get; set; }
        public string Type { get; set; }
        public string RoleID { get; set; }
        /// <summary>
        /// MOID is an int here, defaulting to zero, while DailyIssue, EmployeeAssetAllocation and
        /// ItemsTransfer type MOID as a string.
        /// </summary>
        public int MOID { get; set; }
        public string Createdby { get; set; }
        public string Rowid { get; set; }
        public string Status { get; set; }
        public string CodeType { get; set; }
        public string Appstatus { get; set; }
        public string ReturnRemarks { get; set; }
        public List<HSNUpdType> UPTypeList { get; set; }
        public List<HSNCategory> HsnCategoryList { get; set; }
        public List<HSNTypeCategory> HsnTypeCategoryList { get; set; }
        /// <summary>
        /// HSNCodeList uses HSNcodes, which has string ids, not HSNCodes, which has an int HSNID.
        /// </summary>
        public List<HSNcodes> HSNCodeList { get; set; }
    }
}
