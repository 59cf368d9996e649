/*
 * Holds one item transfer between FromCC and ToCC: item details, issue and available quantities,
 * stock type, basic price and amount strings, Csk and Dep figures, level counters and option
 * lists.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class ItemsTransfer
    {
        public string FromCC { get; set; }
        public string ToCC { get; set; }
        public string ItemCategoryCode { get; set; }
        public string SelectionType { get; set; }
        public string SearchItem { get; set; }
        /// <summary>
        /// Days and the three level fields are ints that read zero until set.
        /// </summary>
        public int Days { get; set; }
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
        /// <summary>
        /// IssQuantity and AvlQuantity are strings, so comparing them requires parsing both.
        /// </summary>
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
        public string MOID { get; set; }
        public string IndentTypeDefine { get; set; }
        public string Basic { get; set; }
        public string ItemStatus { get; set; }
        public string Amount { get; set; }
        /// <summary>
        /// CskPercent, CskDep, AfterDep, DepAmounts, EffAmount, Depcsk, SumbeforeDep and
        /// SumAfterDep are all strings, and none is computed from another here.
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
        public string SumbeforeDep { get; set; }
        public string SumAfterDep { get; set; }
        /// <summary>
        /// The five lists start null; FromCCList and ToCCList use separate element types.
        /// </summary>
        public List<FromCC> FromCCList { get; set; }
        public List<ToCC> ToCCList { get; set; }
        public List<ItemCategoryTypeIndent> ItemCategoryList { get; set; }
        public List<ItemSelectionType> ItemSelectionTypeList { get; set; }
        /// <summary>
        /// NoofDaysList is separate from the int Days field, and nothing links a chosen entry to
        /// Days.
        /// </summary>
        public List<NoofDays> NoofDaysList { get; set; }
    }
}
