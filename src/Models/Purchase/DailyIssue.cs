/*
 * Backs a daily material issue form. The Display-labelled properties are the inputs the user picks
 * or types, the remaining properties describe one issued item line, and the three lists supply the
 * cost-center, category and selection-type choices. Quantities, prices and dates are all strings,
 * so comparing Qty with AvailableQty needs parsing first.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Purchase
{
    public class DailyIssue
    {
        [Display (Name = "Transfer Cost Center")]
        public string FromCC { get; set; }

        [Display(Name = "Search By Category")]
        public string ItemCategoryCode { get; set; }

        [Display(Name = "Search By Type")]
        public string SelectionType { get; set; }

        [Display(Name = "Search Here")]
        public string SearchItem { get; set; }

        [Display (Name = "Issued Date")]
        public string  Date { get; set; }

        [Display(Name = "Remarks")]
        public string Remarks { get; set; }

        public string CCCode { get; set; }

        public string ItemCode { get; set; }

        public string ItemName { get; set; }

        public string Specification { get; set; }

        public string DcaCode { get; set; }

        public string SubDCAcode { get; set; }

        public string Basic { get; set; }

        public string Units { get; set; }

        public string Qty { get; set; }

        public string AvailableQty { get; set; }

        public string Rid { get; set; }

        public string RoleID { get; set; }

        public string Createdby { get; set; }

        public string Tranno { get; set; }

        public string MOID { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// These option lists are null until set, so a view that enumerates them needs them filled
        /// first.
        /// </summary>
        public List<DailyIssueCC> DailyFromCCList { get; set; }

        public List<ItemCategoryTypeIndent> DailyItemCategoryList { get; set; }

        public List<ItemSelectionType> DailyItemSelectionTypeList { get; set; }
    }

    /// <summary>
    /// One cost-center option, pairing its identifier with its display value.
    /// </summary>
    public class DailyIssueCC
    {
        public string CCID { get; set; }
        public string CCVAL { get; set; }
    }

   
}
