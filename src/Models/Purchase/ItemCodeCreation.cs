/*
 * Holds the form behind item code creation. This covers item categories with their DCA, sub DCA
 * and HSN links, major and sub groups, specifications with units and a basic price, and the final
 * item code with its approval fields. Nine lists feed the selectors, and most of them are pairs of
 * strings. DCAS, SubDCAS and HSNCodes instead pair an int id with a string code. Three property
 * names here are also class names in this namespace: Majorgroupcode, Subgroupcode and Units.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Purchase
{
    public class ItemCodeCreation
    {
        [Display(Name = "Category Code/Name")]
        public string TransactionType { get; set; }

        [Display(Name = "Item Category Code")]
        public string ItemCategoryCode { get; set; }

        /// <summary>
        /// This pair holds the DCA and sub DCA chosen for a category. Itemdca and Itemsdca further
        /// down are separate strings, and nothing in this class keeps the two pairs in step.
        /// </summary>
        [Display(Name = "DCA Head")]
        public string ItemcodeDca { get; set; }

        [Display(Name = "Sub DCA Head")]
        public string ItemcodeSDca { get; set; }

        [Display(Name = "HSN Code")]
        public string HSNCode { get; set; }

        [Display(Name = "HSN Remarks")]
        public string HSNRemarks { get; set; }

        [Display(Name = "Item Category Name")]
        public string ItemCategoryName { get; set; }

        public string ItemCategoryRowid { get; set; }

        /// <summary>
        /// The class Majorgroupcode has the same name as this string property. The
        /// MajorgroupcodeList type still resolves to the class, because type names are looked up
        /// apart from members.
        /// </summary>
        [Display(Name = "MajorGroup Code/Name")]
        public string Majorgroupcode { get; set; }

        public string Majorgroupname { get; set; }

        /// <summary>
        /// The select value and the typed Subgrouptxtcode below are separate properties, and either
        /// can be empty on its own.
        /// </summary>
        [Display(Name = "Select Sub-Group Code")]
        public string Subgroupcode { get; set; }

        public string Subgroupname { get; set; }

        [Display(Name = "Sub-Group Code")]
        public string Subgrouptxtcode { get; set; }

        [Display(Name = "Specification Code")]
        public string Specificationcode { get; set; }

        [Display(Name = "Specification")]
        public string Specification { get; set; }

        /// <summary>
        /// This string property shares its name with the Units class that the UnitsList type uses.
        /// </summary>
        [Display(Name = "Units")]
        public string Units { get; set; }

        /// <summary>
        /// A string, so a blank or non-numeric price binds without error and only fails when
        /// parsed.
        /// </summary>
        [Display(Name = "Basic Price")]
        public string Basicprice { get; set; }

        [Display(Name = "Item Code Type")]
        public string ItemCodeType { get; set; }

        public string ItemCode { get; set; }

        public string ItemCodestartswith { get; set; }

        public string ItemCodecatname { get; set; }

        public string Itemdca { get; set; }

        public string Itemsdca { get; set; }

        [Display(Name = "Item Name")]
        public string Itemname { get; set; }

        public string RoleID { get; set; }

        public int MOID { get; set; }

        public string Createdby { get; set; }

        public string Rowid { get; set; }

        public string Status { get; set; }
        
        public string Remarks { get; set; }

        public string Appstatus { get; set; }

        public List<ItemCategoryType> ItemCategoryList { get; set; }

        public List<ItemCategorycode> ItemCategoryCodeList { get; set; }

        public List<DCAS> ItemDcaList { get; set; }

        public List<SubDCAS> ItemSdcaList { get; set; }

        /// <summary>
        /// Uses HSNCodes, with an int id, and not HSNcodes from HSN.cs, with a string id; the names
        /// differ only in letter case.
        /// </summary>
        public List<HSNCodes> HsnCodesList { get; set; }

        public List<Majorgroupcode> MajorgroupcodeList { get; set; }

        public List<Subgroupcode> SubgroupcodeList { get; set; }

        public List<Units> UnitsList { get; set; }

        public List<ItemcodeType> ItemCodeTypeList { get; set; }
    }

    public class ItemCategoryType
    {
        public string Categoryid { get; set; }
        public string CategoryValue { get; set; }
    }
    public class ItemCategorycode
    {
        public string Categorycodeid { get; set; }
        public string CategorycodeValue { get; set; }
    }

    /// <summary>
    /// Holds the id both as an int and as a string in SubDCAIDSTR. Nothing here derives one from
    /// the other, so each has to be set on its own.
    /// </summary>
    public class SubDCAS
    {
        public int SubDCAID { get; set; }
        public string SubDCACode { get; set; }
        public string SubDCAIDSTR { get;set;}
    }
    /// <summary>
    /// Like SubDCAS, it holds the id twice. DCAIDSTR is not computed from DCAID.
    /// </summary>
    public class DCAS
    {
        public int DCAID { get; set; }
        public string DCACode { get; set; }
        public string DCAIDSTR { get; set; }
    }
    /// <summary>
    /// The int id defaults to 0 when unset.
    /// </summary>
    public class HSNCodes
    {
        public int HSNID { get; set; }
        public string HSNCode { get; set; }
    }
    public class Majorgroupcode
    {
        public string Majorgroupval { get; set; }
        public string Majorgrouptext { get; set; }

    }

    public class Subgroupcode
    {
        public string Subgroupval { get; set; }
        public string Subgrouptext { get; set; }
    }
    
    public class Units
    {
        public string Unitsval { get; set; }
        public string Unitstext { get; set; }
    }
    public class ItemcodeType
    {
        public string Typeval { get; set; }
        public string Typetext { get; set; }
    }
}
