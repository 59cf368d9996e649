/*
 * Carries an amendment to an SPPO purchase order. It holds the order it targets, the actual value
 * and balance, the minus, plus and total amendment values, and the old and new item rows as plural
 * strings packed into single text values. It also holds a typed item list, old and amended terms,
 * and approval fields. Monetary fields are double except OldReturnAmount and OldAmendAmount, which
 * are decimal.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Purchase
{
    public class SPPOAmend
    {
        public int AmendId { get; set; }

        [Display(Name = "Vendor")]
        public string VendorCode { get; set; }

        [Display(Name = "Cost Center")]
        public string CCCode { get; set; }

        public string DCACode { get; set; }

        [Display(Name = "PO Number")]
        public string SPPONo { get; set; }

        [Display(Name = "Date")]
        public string AmendDate { get; set; }

        /// <summary>
        /// POValue and POBalance hold the order's figures before amendment, labelled as actual
        /// values.
        /// </summary>
        [Display(Name = "Actual PO Value")]
        public double POValue { get; set; }

        [Display(Name = "Actual PO Balance")]
        public double POBalance { get; set; }

        public string PODate { get; set; }

        /// <summary>
        /// The minus, plus and total values are separate doubles, and no relation among them is
        /// enforced here.
        /// </summary>
        [Display(Name = "Amendment (-) Value")]
        public double AmendMinusValue { get; set; }

        [Display(Name = "Amendment (+) Value")]
        public double AmendPlusValue { get; set; }

        [Display(Name = "Total PO Value")]
        public double AmendTotalValue { get; set; }

        public double SubstractAmount { get; set; }

        [Display(Name = "Requested PO Value")]
        public double AmendAmount { get; set; }

        public string Terms { get; set; }

        public int RoleId { get; set; }

        public string Action { get; set; }

        public string CreatedBy { get; set; }

        /// <summary>
        /// Old rows carry an id and an amend type, while the new rows have a separate NewItemIds
        /// further down. Each group's packed strings must share one order for the rows to match.
        /// </summary>
        public string OldItemIds { get; set; }

        public string OldItemDescs { get; set; }

        public string OldItemUnits { get; set; }

        public string OldItemQtys { get; set; }

        public string OldItemRates { get; set; }

        public string OldItemClientRates { get; set; }

        public string OldItemPWRRate { get; set; }

        public string OldItemAmounts { get; set; }

        public string OldItemAmendTypes { get; set; }

        /// <summary>
        /// New rows in packed text. ItemPWRRate in SPPO corresponds to the PWRRate spelling used
        /// here.
        /// </summary>
        public string NewItemDescriptions { get; set; }

        public string NewItemUnits { get; set; }

        public string NewItemQtys { get; set; }

        public string NewItemRates { get; set; }

        public string NewItemClientRates { get; set; }

        public string NewItemPWRRate { get; set; }

        public string NewItemAmounts { get; set; }

        public string ApprovedUser { get; set; }

        public string Status { get; set; }

        public int MOID { get; set; }

        public string VendorName { get; set; }

        public List<SPPOAmendItems> ItemDescList { get; set; }

        public List<Vendor> VendorsList { get; set; }

        public List<CostCenter> CCList { get; set; }

        public List<PONumbers> POList { get; set; }

        public List<ItemTerms> TermsList { get; set; }

        public List<ApprovedUserDetails> ApprUserList { get; set; }

        public List<AmendItemTerms> AmendTermsList { get; set; }

        [Display(Name = "New PO Value")]
        public double TotalPOValue { get; set; }

        [Display(Name = "Old PO Value")]
        public double OldPOValue { get; set; }

        public double ItemSubTotal { get; set; }

        public string ApprovalNote { get; set; }

        public double OldBalance { get; set; }

        public string OldTerms { get; set; }

        public string NewItemIds { get; set; }

        /// <summary>
        /// These two are decimal, while the other amounts here are double, so combining them needs
        /// an explicit cast.
        /// </summary>
        public decimal OldReturnAmount { get; set; }

        public decimal OldAmendAmount { get; set; }

    }
    /// <summary>
    /// Pairs a PO number with its description text for the PO selector.
    /// </summary>
    public class PONumbers
    {
        public string SPPONo { get; set; }
        public string SPPONoDesc { get; set; }
    }
}
