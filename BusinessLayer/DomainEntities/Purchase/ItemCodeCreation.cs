/*
 * Holds one item code record: transaction type, category, DCA and sub-DCA codes, HSN code, major
 * and sub group codes, specification, units, price, code type, and item code and name. It also
 * carries status strings and nine option lists. Every scalar except MOID is a string.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class ItemCodeCreation
    {
        public string TransactionType { get; set; }
        public string ItemCategoryCode { get; set; }
        /// <summary>
        /// ItemcodeDca with ItemcodeSDca and Itemdca with Itemsdca are two separate pairs, and this
        /// class does not keep them equal.
        /// </summary>
        public string ItemcodeDca { get; set; }
        public string ItemcodeSDca { get; set; }
        public string HSNCode { get; set; }
        public string HSNRemarks { get; set; }
        public string ItemCategoryName { get; set; }
        public string ItemCategoryRowid { get; set; }
        public string Majorgroupcode { get; set; }
        public string Majorgroupname { get; set; }
        public string Subgroupcode { get; set; }
        public string Subgroupname { get; set; }
        public string Subgrouptxtcode { get; set; }
        public string Specificationcode { get; set; }
        public string Specification { get; set; }
        public string Units { get; set; }
        /// <summary>
        /// Basicprice is a string, so parse it before any price calculation.
        /// </summary>
        public string Basicprice { get; set; }
        public string ItemCodeType { get; set; }
        public string ItemCode { get; set; }
        public string ItemCodestartswith { get; set; }
        public string ItemCodecatname { get; set; }
        public string Itemdca { get; set; }
        public string Itemsdca { get; set; }
        public string Itemname { get; set; }
        public string RoleID { get; set; }
        public int MOID { get; set; }
        public string Createdby { get; set; }
        public string Rowid { get; set; }
        public string Status { get; set; }
        public string Remarks { get; set; }
        public string Appstatus { get; set; }
        /// <summary>
        /// The nine lists start null; HsnCodesList uses HSNCodes, which has an int id, unlike HSN's
        /// list of HSNcodes.
        /// </summary>
        public List<ItemCategoryType> ItemCategoryList { get; set; }
        public List<ItemCategorycode> ItemCategoryCodeList { get; set; }
        public List<DCAS> ItemDcaList { get; set; }
        public List<SubDCAS> ItemSdcaList { get; set; }
        public List<HSNCodes> HsnCodesList { get; set; }
        public List<Majorgroupcode> MajorgroupcodeList { get; set; }
        public List<Subgroupcode> SubgroupcodeList { get; set; }
        /// <summary>
        /// UnitsList's element type is named Units, the same name as the Units string property
        /// above.
        /// </summary>
        public List<Units> UnitsList { get; set; }
        public List<ItemcodeType> ItemCodeTypeList { get; set; }
    }
}
