/*
 * Carries a supplier PO built from indents: indent and vendor choices, PO and reference dates,
 * invoice and site addresses, price totals, item data as single strings and as PODataList rows,
 * terms, approval workflow fields, and report filters with their option lists. Indentlist,
 * PartIndentlist, Vendorlist and CCList hold lookup entries beside the chosen IndentNo,
 * PartIndentNo, VendorCode and CCCode. Dates are text throughout, and no property checks its
 * value.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class SupplierPO
    {
        public string IndentNo { get; set; }
        public string PartIndentNo { get; set; }
        public string VendorCode { get; set; }
        public string PONo { get; set; }
        public string PODate { get; set; }
        public string RefNo { get; set; }
        public string RefDate { get; set; }
        public string InvAddress1 { get; set; }
        public string InvAddress2 { get; set; }
        public string GstNo { get; set; }
        public string MobileNo { get; set; }
        public string SiteAddress1 { get; set; }
        public string SiteAddress2 { get; set; }
        public string Contact { get; set; }
        public string SiteMobileNo { get; set; }
        public string VendorName { get; set; }
        public string CCCode { get; set; }
        /// <summary>
        /// BasicPrice is a string while ExtraPOAmt, StandardpricePOtotal, NewpricePOTotal and
        /// IndentTotal are decimal, so BasicPrice needs parsing before it can be summed with them.
        /// </summary>
        public string BasicPrice { get; set; }
        public string POExpireDate { get; set; }
        public string MRRType { get; set; }
        public List<Vendor> Vendorlist { get; set; }
        public List<SupplierIndent> Indentlist { get; set; }
        public List<SupplierIndent> PartIndentlist { get; set; }
        public string Indentlistids { get; set; }
        public decimal ExtraPOAmt { get; set; }
        public string Indent { get; set; }
        /// <summary>
        /// Issinglemrr is a byte, not a bool, so it holds 0 to 255 and starts at 0.
        /// </summary>
        public byte Issinglemrr { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// Both totals are stored values; nothing here computes them from PODataList.
        /// </summary>
        public decimal StandardpricePOtotal { get; set; }
        public decimal NewpricePOTotal { get; set; }
        public string DCACode { get; set; }
        /// <summary>
        /// POQtys through Quotedprices each hold all rows in one string; nothing here checks that
        /// they agree in count with each other or with Indentlistids.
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
        public decimal IndentTotal { get; set; }
        public int Id { get; set; }
        public List<CostCenter> CCList { get; set; }
        /// <summary>
        /// FromDate and ToDate are strings, so nothing here checks that they parse or that FromDate
        /// comes first.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string VendorAddress { get; set; }
        public string VendorGST { get; set; }
        public string ReportSearchby { get; set; }
        public List<ReportSearchOption> SearchOptionlist { get; set; }
        public string PaymentType { get; set; }
        public List<POPayType> PaymentTypelist { get; set; }
    }
}
