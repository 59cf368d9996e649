/*
 * Carries an indent, a request for items against a cost center. It holds the search filters for
 * picking items, the fields of one item row, and the approval-level counters. Several string
 * properties named in the plural hold many rows packed into one text value, and TransferStock with
 * its list wrapper gives a typed form of the item, cost center and quantity triples. Five lists of
 * string pairs hold the choices for the search and cost center selectors.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Purchase
{
    public class Indent
    {
        public string ItemCode { get; set; }
        /// <summary>
        /// Singular form of IndentListIds; this one addresses a single row, while the plural field
        /// further down packs several rows into one string.
        /// </summary>
        public string IndentListId { get; set; }

        [Display(Name = "Search By Category")]
        public string ItemCategoryCode { get; set; }

        [Display(Name = "Search By Type")]
        public string SelectionType { get; set; }

        [Display(Name = "Search Here")]
        public string SearchItem { get; set; }

        [Display(Name = "Cost Center")]
        public string Costcenter { get; set; }

        public string ItemName { get; set; }

        public string Specification { get; set; }

        public string DcaCode { get; set; }

        public string SubDcaCode { get; set; }

        public string BasicPrice { get; set; }

        public string Units { get; set; }

        public string Quantity { get; set; }

        public string Amount { get; set; }

        /// <summary>
        /// This field and Quantitys and Amounts are plural-named yet typed as a single string, so
        /// the code that fills and reads them has to agree on how the values are joined and split.
        /// </summary>
        public string IndentListIds { get; set; }

        public string Quantitys { get; set; }

        public string Amounts { get; set; }

        public string TotalAmount { get; set; }
        
        public string Date { get; set; }

        public string Remarks { get; set; }

        public string RoleID { get; set; }

        /// <summary>
        /// A non-nullable int, so it reads 0 whenever it is not bound.
        /// </summary>
        public int MOID { get; set; }

        public string Indentno { get; set; }

        public string Rowid { get; set; }
        public string CCApplicable { get; set; }

        [Display(Name = "Indent Type Define")]
        public string IndentTypeDefine { get; set; }

        public string Status { get; set; }

        public string  Appstatus { get; set; }

        public string  Createdby { get; set; }

        public string  Stock { get; set; }

        public string NewStock { get; set; }

        public string IndentType { get; set; }

        public string Qtys { get; set; }

        public string Basics { get; set; }

        public string Amts { get; set; }

        public string TotalQtys { get; set; }

        /// <summary>
        /// This and the two level counters below are ints, so an unbound level is 0; any comparison
        /// between the present and defined levels must allow for that.
        /// </summary>
        public int IndentPresentLevel { get; set; }

        public int IndentDefineLevel { get; set; }

        public string IndentTypeTxt { get; set; }

        public int NewItemDefineLevel { get; set; }
        public string   IssuedQty { get; set; }

        public string AvailableQty { get; set; }
        public string IndentFlow { get; set; }
        /// <summary>
        /// Raw JSON text carried as a plain string. Nothing in this class parses or validates it.
        /// </summary>
        public string Jsondata { get; set; }
        /// <summary>
        /// These three plural strings match the Itemcode, CCCode and Quantity fields of
        /// TransferStock, in packed text form.
        /// </summary>
        public string TItemCodes { get; set; }
        public string TCCCodes { get; set; }
        public string TQtys { get; set; }
        public string TransferFrom { get; set; }
        public string CCType { get; set; }

        public string PurchasedQty { get; set; }

        public string TotalQty { get; set; }

        public string SumIssuedQty { get; set; }

        public List<ItemCategoryTypeIndent> IndentItemCategoryList { get; set; }

        public List<ItemSelectionType> ItemSelectionTypeList { get; set; }

        public List<IndentDefineType> IndentDefineTypeList { get; set; }

        public List<CentralCC> CentralCCTypeList { get; set; }

        public List<CostCenter> UserCCList { get; set; }

        public List<IndentCostCenter> lstIndentCostCenterCSK { get; set; }
    }

    /// <summary>
    /// One transfer line. All three fields are strings, so the quantity needs parsing before any
    /// arithmetic.
    /// </summary>
    public class TransferStock
    {
        public string Itemcode { get; set; }
        public string CCCode { get; set; }
        public string Quantity { get; set; }
    }

    /// <summary>
    /// Wraps the list so that a whole set of transfer lines can be bound or deserialized as a
    /// single object.
    /// </summary>
    public class TransferstockList
    {
        public List<TransferStock> TransferStockList { get; set; }
    }

    public class ItemCategoryTypeIndent
    {
        public string Categoryid { get; set; }
        public string CategoryValue { get; set; }
    }

    /// <summary>
    /// Same shape and property names as AllocationType, yet a distinct type, so values of the two
    /// types cannot be assigned to each other.
    /// </summary>
    public class ItemSelectionType
    {
        public string Selectionid { get; set; }
        public string SelectionValue { get; set; }
    }

    public class IndentDefineType
    {
        public string Defineid { get; set; }
        public string DefineValue { get; set; }
    }

    /// <summary>
    /// Has the same CCID/CCVAL shape as FromCC, ToCC and ItemStockCostCenters, but each is a
    /// separate type.
    /// </summary>
    public class CentralCC
    {
        public string CCID { get; set; }
        public string CCVAL { get; set; }
    }
}
