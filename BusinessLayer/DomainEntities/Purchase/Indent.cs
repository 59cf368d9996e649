/*
 * Holds one indent line and the header data around it: item, cost center, pricing and quantity
 * strings, level counters, transfer fields and option lists. Prices, quantities and amounts are
 * strings throughout, so any arithmetic needs parsing. Plural-named fields such as IndentListIds,
 * Quantitys and Amounts sit beside their singular forms, and this class does not set their format.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class Indent
    {
        public string ItemCode { get; set; }
        public string IndentListId { get; set; }
        public string ItemCategoryCode { get; set; }
        public string SelectionType { get; set; }
        public string SearchItem { get; set; }
        public string Costcenter { get; set; }
        public string ItemName { get; set; }
        public string Specification { get; set; }
        public string DcaCode { get; set; }
        public string SubDcaCode { get; set; }
        public string BasicPrice { get; set; }
        public string Units { get; set; }
        public string Quantity { get; set; }
        /// <summary>
        /// Amount is independent of BasicPrice and Quantity, and this class does not compute it.
        /// </summary>
        public string Amount { get; set; }
        public string IndentListIds { get; set; }
        public string Quantitys { get; set; }
        public string Amounts { get; set; }
        public string TotalAmount { get; set; }
        public string Date { get; set; }
        public string Remarks { get; set; }
        public string RoleID { get; set; }
        /// <summary>
        /// MOID is an int, zero until set.
        /// </summary>
        public int MOID { get; set; }
        public string Indentno { get; set; }
        public string Rowid { get; set; }
        public string CCApplicable { get; set; }
        public string IndentTypeDefine { get; set; }
        public string Status { get; set; }
        public string Appstatus { get; set; }
        public string Createdby { get; set; }
        public string Stock { get; set; }
        public string NewStock { get; set; }
        public string IndentType { get; set; }
        public string Qtys { get; set; }
        public string Basics { get; set; }
        public string Amts { get; set; }
        public string TotalQtys { get; set; }
        /// <summary>
        /// IndentPresentLevel, IndentDefineLevel and NewItemDefineLevel are ints that read zero
        /// until set; nothing here relates them to each other.
        /// </summary>
        public int IndentPresentLevel { get; set; }
        public int IndentDefineLevel { get; set; }
        public string IndentTypeTxt { get; set; }
        public int NewItemDefineLevel { get; set; }
        public string IssuedQty { get; set; }
        public string AvailableQty { get; set; }
        public string IndentFlow { get; set; }
        public string Jsondata { get; set; }
        /// <summary>
        /// TItemCodes, TCCCodes and TQtys are single strings whose layout this class does not
        /// define.
        /// </summary>
        public string TItemCodes { get; set; }
        public string TCCCodes { get; set; }
        public string TQtys { get; set; }
        public string TransferFrom { get; set; }
        public string CCType { get; set; }
        public string PurchasedQty { get; set; }
        public string TotalQty { get; set; }
        public string SumIssuedQty { get; set; }
        /// <summary>
        /// All six lists start null; IndentItemCategoryList and ItemSelectionTypeList share their
        /// element types with DailyIssue and ItemsTransfer.
        /// </summary>
        public List<ItemCategoryTypeIndent> IndentItemCategoryList { get; set; }
        public List<ItemSelectionType> ItemSelectionTypeList { get; set; }
        public List<IndentDefineType> IndentDefineTypeList { get; set; }
        public List<CentralCC> CentralCCTypeList { get; set; }
        public List<CostCenter> UserCCList { get; set; }
        public List<IndentCostCenter> lstIndentCostCenterCSK { get; set; }
    }
}
