/*
 * Form model for raising a supplier PO from new or part indents. It has Display labels for MVC
 * views, vendor and indent pickers, invoice and site addresses, PO prices and totals, approval
 * state and report search fields. Per-item values appear twice: as flat strings for quantities,
 * item codes, prices and indent amounts, and as typed POQuantityData rows in PODataList. Small
 * option classes back the indent, report search and payment type lists, and CheckPOType holds two
 * existence flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Purchase
{
    /// <summary>
    /// Dates such as PODate, RefDate, POExpireDate, FromDate and ToDate are strings, and nothing
    /// here parses them.
    /// </summary>
    public class SupplierPO
    {

        /// <summary>
        /// New and part indents are two separate fields, each with its own SupplierIndent list
        /// below.
        /// </summary>
        [Display(Name = "New Indent")]
        public string IndentNo { get; set; }

        [Display(Name = "Part Indent")]
        public string PartIndentNo { get; set; }

        
        [Display(Name = "Vendor Code")]
        public string VendorCode { get; set; }

        
        [Display(Name = "PO No")]
        public string PONo { get; set; }

        
        [Display(Name = "PO Date")]
        public string PODate { get; set; }

        
        [Display(Name = "Ref No")]
        public string RefNo { get; set; }

        
        [Display(Name = "Ref Date")]
        public string RefDate { get; set; }

        
        [Display(Name = "Inv Address1")]
        public string InvAddress1 { get; set; }

        
        [Display(Name = "Inv Address2")]
        public string InvAddress2 { get; set; }

        
        [Display(Name = "GST No")]
        public string GstNo { get; set; }

        
        [Display(Name = "Mobile No")]
        public string MobileNo { get; set; }

        
        [Display(Name = "Site Address1")]
        public string SiteAddress1 { get; set; }

        
        [Display(Name = "Site Address2")]
        public string SiteAddress2 { get; set; }

        
        [Display(Name = "Contact Person")]
        public string Contact { get; set; }

        
        /// <summary>
        /// This shares the 'Mobile No' label with MobileNo, so views that use Display names show
        /// the same text for both.
        /// </summary>
        [Display(Name = "Mobile No")]
        public string SiteMobileNo { get; set; }
        public string VendorName { get; set; }

        
        [Display(Name = "Cost Center")]
        public string CCCode { get; set; }
        /// <summary>
        /// BasicPrice is a string, unlike the decimal price totals further down.
        /// </summary>
        public string BasicPrice { get; set; }

        
        [Display(Name = "PO Expire Date")]
        public string POExpireDate { get; set; }

        
        /// <summary>
        /// The single-MRR setting is held twice, as the string MRRType and the byte Issinglemrr,
        /// and nothing here keeps the two in step.
        /// </summary>
        [Display(Name = "Is Single MRR")]
        public string MRRType { get; set; }

        public List<Vendor> Vendorlist { get; set; }
        public List<SupplierIndent> Indentlist { get; set; }
        public List<SupplierIndent> PartIndentlist { get; set; }
        public string Indentlistids { get; set; }
        /// <summary>
        /// ExtraPOAmt, StandardpricePOtotal, NewpricePOTotal and IndentTotal are stored decimals
        /// that default to 0. They are not computed from PODataList.
        /// </summary>
        public decimal ExtraPOAmt { get; set; }
        public string Indent { get; set; }
        public byte Issinglemrr { get; set; }
        public string Remarks { get; set; }
        public decimal StandardpricePOtotal { get; set; }
        public decimal NewpricePOTotal { get; set; }
        public string DCACode { get; set; }
        /// <summary>
        /// Per-item values as single strings. This class neither splits them nor checks them
        /// against the rows in PODataList.
        /// </summary>
        public string POQtys { get; set; }
        public string Itemcodes { get; set; }
        public string Purchaseprices { get; set; }
        public string Standardprices { get; set; }
        public string Indentliststandardamount { get; set; }
        public string Indentlistidnewamount { get; set; }
        public string Quotedprices { get; set; }
        public string CreatedBy { get; set; }
        public int RoleId { get; set; }
        public int MOID { get; set; }
        public string ApprovedUser { get; set; }
        public List<POQuantityData> PODataList { get; set; }
        public List<ItemTerms> TermsList { get; set; }
        public List<ApprovedUserDetails> ApprUserList { get; set; }
        public string ApprovalNote { get; set; }
        public string Status { get; set; }
        public string Action { get; set; }
        public decimal IndentTotal {get; set;}
        /// <summary>
        /// Id, RoleId and MOID stay 0 unless a caller sets them.
        /// </summary>
        public int Id { get; set; }
        public List<CostCenter> CCList { get; set; }
        [Display(Name = "From Date")]
        public string FromDate { get; set; }
        [Display(Name = "To Date")]
        public string ToDate { get; set; }
        public string VendorAddress { get; set; }
        public string VendorGST { get; set; }

        [Display(Name = "Search By")]
        public string ReportSearchby { get; set; }
        public List<ReportSearchOption> SearchOptionlist { get; set; }
        [Display(Name = "Payment Type")]
        public string PaymentType { get; set; }

        public List<POPayType> PaymentTypelist { get; set; }
    }
    /// <summary>
    /// Indent id and number pair; Indentlist and PartIndentlist are made of these.
    /// </summary>
    public class SupplierIndent
    {
        public int IndentId { get; set; }
        public string IndentNo { get; set; }

    }
    /// <summary>
    /// Two flags, both false unless set.
    /// </summary>
    public class CheckPOType
    {
        public bool QtyExist { get; set; }
        public bool POExist { get; set; }
    }
    /// <summary>
    /// One PO item with requested quantity, ordered quantity, standard price, quoted price and new
    /// price, all decimals. Amount is stored and not derived here: for example, a quantity of 10
    /// and a NewBasicprice of 25 do not set Amount to 250 on their own.
    /// </summary>
    public class POQuantityData
    {
        public int IndentListId { get; set; }
        public string itemcode { get; set; }
        public string itemname { get; set; }
        public string specification { get; set; }
        public string dcacode { get; set; }
        public string subdcacode { get; set; }
        public decimal basicprice { get; set; }
        public string units { get; set; }
        public decimal quantity { get; set; }
        public decimal Requestedqty { get; set; }
        public decimal QuotedPrice { get; set; }
        public decimal NewBasicprice { get; set; }
        public decimal Amount { get; set; }

    }
    /// <summary>
    /// Option code with display text for the report Search By picker.
    /// </summary>
    public class ReportSearchOption
    {
        public string Option { get; set; }
        public string OptionDesc { get; set; }
    }
    /// <summary>
    /// Payment type code with display text; PaymentTypelist is made of these.
    /// </summary>
    public class POPayType
    {
        public string Type { get; set; }
        public string TypeDesc { get; set; }
    }
}
