/*
 * Holds the form for creating or updating an HSN/SAC tax code entry: its category, code, CGST,
 * SGST and IGST rates, remarks and the approval fields. Four lists of string pairs hold the
 * choices for the transaction type, the categories and the existing codes. Every rate is a string,
 * so numeric checks on the rates need parsing first.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Purchase
{
    public class HSN
    {

        /// <summary>
        /// The label offers a choice between creating and updating, but the property is a free
        /// string, so any value can be bound.
        /// </summary>
        [Display(Name = "Create/Update")]
        public string TransactionType { get; set; }

        [Display(Name = "Type Category")]
        public string Category { get; set; }

        /// <summary>
        /// The class HSNCategory in this namespace has the same name as this string property. In
        /// type positions, such as the list type further down, the name still refers to the class.
        /// </summary>
        [Display(Name = "HSN Category")]
        public string HSNCategory { get; set; }

        [Display(Name = "HSN/SAC Code")]
        public string HSNCode { get; set; }

        [Display(Name = "CGST Rate")]
        public string Cgstrate { get; set; }

        [Display(Name = "SGST Rate")]
        public string Sgstrate { get; set; }

        [Display(Name = "IGST Rate")]
        public string Igstrate { get; set; }

        [Display(Name = "Remarks")]
        public string Remarks { get; set; }

        public string Type { get; set; }

        public string RoleID { get; set; }

        /// <summary>
        /// Being a non-nullable int, it is 0 whenever nothing binds to it, so 0 cannot be told
        /// apart from a missing value.
        /// </summary>
        public int MOID { get; set; }

        public string Createdby { get; set; }

        public string  Rowid { get; set; }

        public string Status { get; set; }

        public string CodeType { get; set; }

        public string Appstatus { get; set; }

        [Display(Name = "Return Remarks")]
        public string ReturnRemarks { get; set; }

        public List<HSNUpdType> UPTypeList { get; set; }

        public List<HSNCategory> HsnCategoryList { get; set; }

        public List<HSNTypeCategory> HsnTypeCategoryList { get; set; }

        public List<HSNcodes> HSNCodeList { get; set; }

    }

    public class HSNUpdType
    {
        public string Typeid { get; set; }
        public string TypeValue { get; set; }
    }
    public class HSNCategory
    {
        public string CategoryId { get; set; }
        public string CategoryValue { get; set; }

    }

    public class HSNTypeCategory
    {
        public string Typecategoryid { get; set; }
        public string Typecategoryvalue { get; set; }

    }

    /// <summary>
    /// Differs from HSNCodes in ItemCodeCreation only in letter case and holds a string id rather
    /// than an int, so the two types are not interchangeable.
    /// </summary>
    public class HSNcodes
    {
        public string hsnid { get; set; }
        public string hsnvalue { get; set; }
    }
}
