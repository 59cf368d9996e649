/*
 * Carries one invoice raised against an SPPO: vendor, PO and code strings, invoice dates as text,
 * and decimal values for basic value, invoice value, net amount, retention, hold, advance and
 * balances. Tax, other-charge and deduction data each appear twice, as groups of single strings
 * and as typed lists, with a stored total beside each. It also holds GST fields, lookup lists for
 * vendors, POs, tax numbers and approvers, and workflow fields such as Status, RoleId and Action.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class SPPOInvoice
    {
        public int InvoiceId { get; set; }
        public string VendorCode { get; set; }
        public string SPPONo { get; set; }
        public string CCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDCACode { get; set; }
        public string SPPOInvoiceNo { get; set; }
        public string SPPOInvoiceDate { get; set; }
        public string SPPOInvoiceMakingDate { get; set; }
        /// <summary>
        /// Money values here are decimal, unlike the double TotalValue and Balance on SPPO, so
        /// copying those across needs an explicit cast.
        /// </summary>
        public decimal SPPOBasicValue { get; set; }
        public decimal InvoiceValue { get; set; }
        public decimal NetAmount { get; set; }
        public decimal Retention { get; set; }
        public decimal Hold { get; set; }
        public string Description { get; set; }
        public decimal Advance { get; set; }
        public List<Vendor> VendorsList { get; set; }
        public List<PONumbers> POList { get; set; }
        /// <summary>
        /// Each Tax* string holds all tax rows in one string; nothing here checks that the five
        /// agree in row count.
        /// </summary>
        public string Taxtypes { get; set; }
        public string Taxdcas { get; set; }
        public string Taxsdcas { get; set; }
        public string Taxnos { get; set; }
        public string Taxamounts { get; set; }
        /// <summary>
        /// The other-charge and deduction strings follow the same pattern, three strings per group,
        /// also unchecked.
        /// </summary>
        public string Otherchargedcas { get; set; }
        public string Otherchargesdcas { get; set; }
        public string Otherchargeamounts { get; set; }
        public string Deductiondcas { get; set; }
        public string Deductionsdcas { get; set; }
        public string Deductionamounts { get; set; }
        public int MOID { get; set; }
        public int RoleId { get; set; }
        public string CreatedBy { get; set; }
        public string ApprovedUser { get; set; }
        public List<ApprovedUserDetails> ApprUserList { get; set; }
        public string Status { get; set; }
        public string CCName { get; set; }
        public string VendorName { get; set; }
        /// <summary>
        /// The list forms sit beside the string forms; nothing in this class fills one from the
        /// other.
        /// </summary>
        public List<InvoiceTaxDetails> TaxList { get; set; }
        public List<OtherDeductionDetails> OtherChargeList { get; set; }
        public List<OtherDeductionDetails> DeductionList { get; set; }
        /// <summary>
        /// These totals are stored values, not computed, so ChargesTotal and DeductionTotal can
        /// differ from the sums of Amount over OtherChargeList and DeductionList.
        /// </summary>
        public decimal TaxTotal { get; set; }
        public decimal ChargesTotal { get; set; }
        public decimal DeductionTotal { get; set; }
        public string ApprovalNote { get; set; }
        public string Action { get; set; }
        public decimal Balance { get; set; }
        public decimal RetentionBalance { get; set; }
        public decimal HoldBalance { get; set; }
        public string InvoiceNo { get; set; }
        public string InvoiceNoDesc { get; set; }
        public string VendorGST { get; set; }
        public string GSTType { get; set; }
        public string CompanyGST { get; set; }
        public List<TaxNo> vendorTaxlist { get; set; }
        public List<TaxNo> CompanyGSTlist { get; set; }
        /// <summary>
        /// Each sdca string is paired with the decimal amount that follows it.
        /// </summary>
        public string Cgstsdca { get; set; }
        public decimal Cgstsdcaamt { get; set; }
        public string Sgstsdca { get; set; }
        public decimal Sgstsdcaamt { get; set; }
        public string Igstsdca { get; set; }
        public decimal Igstsdcaamt { get; set; }
        /// <summary>
        /// Statecheck is a plain bool, false until set.
        /// </summary>
        public bool Statecheck { get; set; }
        public string TaxApplicable { get; set; }
        public List<SPPOTaxes> TaxConfirmationList { get; set; }
    }
}
