/*
 * Carries an item transfer between a sending and a receiving cost center. It holds the search
 * filters and a day-count choice, one row of item fields including issued and available
 * quantities, and a block of CSK and depreciation figures stored as strings. Lists of string pairs
 * feed the cost center, category, search type and day selectors. FromCCList and ToCCList use two
 * distinct types of identical shape.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Purchase
{
    public class ItemsTransfer
    {
        [Display(Name = "Transfer Cost Center")]
        public string FromCC { get; set; }

        [Display(Name = "Recieved Cost Center")]
        public string ToCC { get; set; }

        [Display(Name = "Search By Category")]
        public string ItemCategoryCode { get; set; }

        [Display(Name = "Search By Type")]
        public string SelectionType { get; set; }

        [Display(Name = "Search Here")]
        public string SearchItem { get; set; }

        /// <summary>
        /// Days is an int, while NoofDays offers string ids. A posted id that is not an integer
        /// fails to bind, which adds a model-state error and leaves Days at 0.
        /// </summary>
        [Display(Name = "No Of Days")]
        public int Days { get; set; }

        /// <summary>
        /// These level counters are ints, as in Indent, so an unset level reads 0.
        /// </summary>
        public int IndentPresentLevel { get; set; }

        public int IndentDefineLevel { get; set; }

        public int NewItemDefineLevel { get; set; }

        public string CCType { get; set; }

        public string ItemCode { get; set; }

        public string ItemName { get; set; }

        public string Specification { get; set; }

        public string DcaCode { get; set; }

        public string SubDcaCode { get; set; }

        public string Units { get; set; }

        public string IssQuantity { get; set; }

        public string AvlQuantity { get; set; }

        public string ItId { get; set; }

        public string Date { get; set; }

        public string Remarks { get; set; }

        public string StockType { get; set; }

        public string Createdby { get; set; }

        public string RoleID { get; set; }
    
        public string Refno { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// Here MOID is a string, while Indent, HSN and ItemCodeCreation type it as int, so copying
        /// it between these models needs a conversion.
        /// </summary>
        public string MOID { get; set; }

        public string IndentTypeDefine { get; set; }
		
        public string Basic { get; set; }

        public string ItemStatus { get; set; }

        public string Amount { get; set; }
        /// <summary>
        /// These depreciation-related fields are all strings. Nothing in the class computes
        /// AfterDep or EffAmount from the others, so any such values arrive already worked out.
        /// </summary>
        public string CskPercent { get; set; }
        public string CskDep { get; set; }
        public string Rowid { get; set; }
        public string Appstatus { get; set; }
        public string AfterDep { get; set; }
        public string DepAmounts { get; set; }
        public string EffAmount { get; set; }
        public string Depcsk { get; set; }
        public string IndentNo { get; set; }

        /// <summary>
        /// Totals before and after depreciation, kept as strings with no link to the row fields in
        /// this class.
        /// </summary>
        public string SumbeforeDep { get; set; }
        public string SumAfterDep { get; set; }
        public List<FromCC> FromCCList { get; set; }

        public List<ToCC> ToCCList { get; set; }

        public List<ItemCategoryTypeIndent> ItemCategoryList { get; set; }

        public List<ItemSelectionType> ItemSelectionTypeList { get; set; }

        public List<NoofDays> NoofDaysList { get; set; }

    }

    /// <summary>
    /// FromCC and ToCC have the same members but are separate types, so a list of one cannot be
    /// assigned to a property of the other.
    /// </summary>
    public class FromCC
    {
        public string CCID { get; set; }
        public string CCVAL { get; set; }
    }
   
    public class ToCC
    {
        public string CCID { get; set; }
        public string CCVAL { get; set; }
    }

    public class NoofDays
    {
        public string Daysid { get; set; }
        public string DaysVal { get; set; }
    }
}
