/*
 * Holds one daily issue entry: a source CC, item details, quantities, and creator, role, Tranno,
 * MOID and Status strings, plus three option lists. Every scalar is a string, including Basic, Qty
 * and AvailableQty.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class DailyIssue
    {
        public string FromCC { get; set; }
        public string ItemCategoryCode { get; set; }
        public string SelectionType { get; set; }
        public string SearchItem { get; set; }
        public string Date { get; set; }
        public string Remarks { get; set; }
        public string CCCode { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string Specification { get; set; }
        public string DcaCode { get; set; }
        public string SubDCAcode { get; set; }
        public string Basic { get; set; }
        public string Units { get; set; }
        /// <summary>
        /// Qty and AvailableQty are strings, so a check that Qty does not exceed AvailableQty must
        /// parse both first, and this class makes no such check.
        /// </summary>
        public string Qty { get; set; }
        public string AvailableQty { get; set; }
        public string Rid { get; set; }
        public string RoleID { get; set; }
        public string Createdby { get; set; }
        public string Tranno { get; set; }
        public string MOID { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// The three lists start null; DailyFromCCList takes DailyIssueCC pairs, and the other two
        /// use the category and selection types shared with Indent.
        /// </summary>
        public List<DailyIssueCC> DailyFromCCList { get; set; }
        public List<ItemCategoryTypeIndent> DailyItemCategoryList { get; set; }
        public List<ItemSelectionType> DailyItemSelectionTypeList { get; set; }
    }
}
