/*
 * Carries a service-type purchase order, or SPPO, and its line items. The header holds the vendor,
 * dates, cost center, account heads, value and balance, approval state, and the old DCA and PO
 * value for comparison. Line items arrive either as plural strings packed into single text values
 * or as a typed SPPOItems list, and terms come as ItemTerms. Monetary values are double while
 * quantities are decimal.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Purchase
{
    public class SPPO
    {
        public int SPPOId { get; set; }

        public string SPPONo { get; set; }

        [Display(Name = "Vendor")]
        public string VendorCode { get; set; }

        [Display(Name = "PO Start Date")]
        public string SPPOStartDate { get; set; }

        [Display(Name = "PO Completion Date")]
        public string SPPOEndDate { get; set; }

        /// <summary>
        /// TotalValue and Balance are doubles, so sums of many rates can carry binary rounding
        /// error.
        /// </summary>
        public double TotalValue { get; set; }

        public double Balance { get; set; }

        [Display(Name = "Cost Center")]
        public string CCCode { get; set; }

        [Display(Name = "Account Head")]
        public string DCACode { get; set; }

        [Display(Name = "Sub Account Head")]
        public string SubDcaCode { get; set; }

        public string ITCode { get; set; }

        /// <summary>
        /// An int on the header, while SPPOItems.Unit is a string, so a value cannot be copied from
        /// one to the other without conversion.
        /// </summary>
        public int Unit { get; set; }

        public double Rate { get; set; }

        /// <summary>
        /// Quantity is decimal and Rate is double, and C# has no implicit conversion between the
        /// two, so Quantity * Rate does not compile without an explicit cast.
        /// </summary>
        public decimal Quantity { get; set; }

        public string Remarks { get; set; }

        public string Status { get; set; }

        public string ApprovalNote { get; set; }

        public int WorkFlowLevelId { get; set; }

        public string CreatedBy { get; set; }

        public List<Vendor> VendorsList { get; set; }

        public List<CostCenter> CCList { get; set; }

        public List<DCA> DCAList { get; set; }

        public List<SubDCA> SubDCAList { get; set; }

        public int RoleId { get; set; }

        public string Action { get; set; }

        /// <summary>
        /// These seven plural strings mirror the Description, Unit, Quantity, Rate, ClientRate,
        /// PRWRate and Amount fields of SPPOItems in packed text form. Note ItemPWRRate here versus
        /// PRWRate there.
        /// </summary>
        public string ItemDescs { get; set; }

        public string ItemUnits { get; set; }

        public string ItemQtys { get; set; }

        public string ItemRates { get; set; }

        public string ItemClientRates { get; set; }

        public string ItemPWRRate { get; set; }

        public string ItemAmounts { get; set; }

        [Display(Name = "Vendor")]
        public string VendorName { get; set; }

        [Display(Name = "Cost Center")]
        public string CCName { get; set; }

        [Display(Name = "Account Head")]
        public string DCAName { get; set; }

        [Display(Name = "SubAccount Head")]
        public string SubDCAName { get; set; }

        public int MOID { get; set; }

        public List<SPPOItems> ItemDescList { get; set; }

        public List<ItemTerms> TermsList { get; set; }

        public List<ApprovedUserDetails> ApprUserList { get; set; }
        /// <summary>
        /// Old account head and PO value, held beside the current ones so that both can be carried
        /// in the same model.
        /// </summary>
        public string OldDCACode { get; set; }

        public double OldPOValue { get; set; }

        public string ApprovedUser { get; set; }

        public string POStatus { get; set; }

    }
    /// <summary>
    /// One line of a purchase order, with the same double and decimal split as the header.
    /// </summary>
    public class SPPOItems
    {
        public int SPPOItemId { get; set; }

        public string SPPONo { get; set; }

        public string Description { get; set; }

        public string Unit { get; set; }

        public double Rate { get; set; }

        public decimal Quantity { get; set; }

        public double ClientRate { get; set; }

        public double PRWRate { get; set; }

        /// <summary>
        /// Stored on the line itself and not derived from Rate and Quantity in this class.
        /// </summary>
        public double Amount { get; set; }

        public string Type { get; set; }

        public int POId { get; set; }

        public string POType { get; set; }

        public string Status { get; set; }

        public string ItemStatus { get; set; }

        public string ApprovalNote { get; set; }

        public int WorkFlowLevelId { get; set; }

        public string CreatedBy { get; set; }
    }
    /// <summary>
    /// Wraps one term so that terms can be bound as a list of objects.
    /// </summary>
    public class ItemTerms
    {
        public string Term { get; set; }
    }
}
