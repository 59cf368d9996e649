/*
 * Data carriers for supplier PO invoices. SPPOInvoice is the central form model: it has Display
 * labels for MVC views, flat string fields for tax, other-charge and deduction entries, typed
 * lists for those same entry kinds, stored totals, GST fields and approval state. The smaller
 * classes fill its lists or describe related rows: PO summaries, tax and deduction lines, approver
 * names, amendment items and a cost-center filter that carries invoices. No class has logic, so
 * callers set and read every value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace LanroMex.Models.Purchase
{
    /// <summary>
    /// Role and employee name pair; SPPOInvoice keeps a list of these in ApprUserList.
    /// </summary>
    public class ApprovedUserDetails
    {
        public string Rolename { get; set; }
        public string Empname { get; set; }
    }
    /// <summary>
    /// One line of a PO amendment. The numeric fields mix types: CurrentQuantity is a string,
    /// AmendQuantity is a decimal, and the rates and Amount are doubles. Any arithmetic across them
    /// needs a parse or an explicit cast.
    /// </summary>
    public class SPPOAmendItems
    {
        public int SPPOItemId { get; set; }
        public string SPPONo { get; set; }
        public string Description { get; set; }
        public string Unit { get; set; }
        public string CurrentQuantity { get; set; }
        public decimal AmendQuantity { get; set; }
        public double ClientRate { get; set; }
        public double PRWRate { get; set; }
        public double Rate { get; set; }
        public string Type { get; set; }
        public double Amount { get; set; }
        public int POId { get; set; }
        public string POType { get; set; }
        public string ItemStatus { get; set; }

    }
    public class AmendItemTerms
    {
        public string Term { get; set; }
        public string Type { get; set; }
    }
    /// <summary>
    /// Amounts are decimals, so an amount that is never set reads as 0 rather than null. Invoice
    /// dates are kept as strings, and nothing here parses or checks them.
    /// </summary>
    public class SPPOInvoice
    {
        public int InvoiceId { get; set; }
        [Display(Name = "Vendor")]
        public string VendorCode { get; set; }
        [Display(Name = "PO Number")]
        public string SPPONo { get; set; }
        [Display(Name = "Cost Center")]
        public string CCCode { get; set; }
        [Display(Name = "Account Head")]
        public string DCACode { get; set; }
        [Display(Name = "Sub Account Head")]
        public string SubDCACode { get; set; }
        [Display(Name = "Invoice No")]
        public string SPPOInvoiceNo { get; set; }
        [Display(Name = "Invoice Date")]
        public string SPPOInvoiceDate { get; set; }
        [Display(Name = "Invoice Making Date")]
        public string SPPOInvoiceMakingDate { get; set; }
        [Display(Name = "Basic Value")]
        public decimal SPPOBasicValue { get; set; }
        [Display(Name = "Invoice Value")]
        public decimal InvoiceValue { get; set; }
        [Display(Name = "NetAmount")]
        public decimal NetAmount { get; set; }
        [Display(Name = "Retention Value")]
        public decimal Retention { get; set; }
        [Display(Name = "Hold Value")]
        public decimal Hold { get; set; }
        [Display(Name = "Description")]
        public string Description { get; set; }
        [Display(Name = "Advance")]
        public decimal Advance { get; set; }
        /// <summary>
        /// Option lists for the vendor and PO pickers; the selected values go into VendorCode and
        /// SPPONo.
        /// </summary>
        public List<Vendor> VendorsList { get; set; }
        public List<PONumbers> POList { get; set; }
        /// <summary>
        /// These entry fields are single strings rather than lists, and nothing in this class
        /// splits or validates them.
        /// </summary>
        public string Taxtypes { get; set; }
        public string Taxdcas { get; set; }
        public string Taxsdcas { get; set; }
        public string Taxnos { get; set; }
        public string Taxamounts { get; set; }
        public string Otherchargedcas { get; set; }
        public string Otherchargesdcas { get; set; }
        public string Otherchargeamounts { get; set; }
        public string Deductiondcas { get; set; }
        public string Deductionsdcas { get; set; }
        public string Deductionamounts { get; set; }
        /// <summary>
        /// The int ids stay 0 unless a caller sets them.
        /// </summary>
        public int MOID { get; set; }
        public int RoleId { get; set; }
        public string CreatedBy { get; set; }
        public string ApprovedUser { get; set; }
        public List<ApprovedUserDetails> ApprUserList { get; set; }
        public string Status { get; set; }
        public string CCName { get; set; }
        public string VendorName { get; set; }
        public List<InvoiceTaxDetails> TaxList { get; set; }
        /// <summary>
        /// Other charges and deductions both use OtherDeductionDetails as their row type, so a
        /// change to that class affects both lists.
        /// </summary>
        public List<OtherDeductionDetails> OtherChargeList { get; set; }
        public List<OtherDeductionDetails> DeductionList { get; set; }
        /// <summary>
        /// The totals are stored values and are not computed from TaxList, OtherChargeList or
        /// DeductionList. A caller that changes a list must also refresh the matching total.
        /// </summary>
        public decimal TaxTotal { get; set; }
        public decimal ChargesTotal { get; set; }
        public decimal DeductionTotal { get; set; }
        public string ApprovalNote { get; set; }
        public string Action { get; set; }
        /// <summary>
        /// These balances are decimals, but PODetails.Balance is a double, so copying between them
        /// needs an explicit cast.
        /// </summary>
        public decimal Balance { get; set; }
        public decimal RetentionBalance { get; set; }
        public decimal HoldBalance { get; set; }
        public string InvoiceNo { get; set; }
        public string InvoiceNoDesc { get; set; }
        [Display(Name = "Vendor GST No")]
        public string VendorGST { get; set; }
        [Display(Name = "GST Type")]
        public string GSTType { get; set; }
        [Display(Name = "GST Nos")]
        public string CompanyGST { get; set; }
        public List<TaxNo> vendorTaxlist { get; set; }
        public List<TaxNo> CompanyGSTlist { get; set; }
        /// <summary>
        /// Each GST component pairs a sub account string with a decimal amount that defaults to 0.
        /// Statecheck below defaults to false.
        /// </summary>
        public string Cgstsdca { get; set; }
        public decimal Cgstsdcaamt { get; set; }
        public string Sgstsdca { get; set; }
        public decimal Sgstsdcaamt { get; set; }
        public string Igstsdca { get; set; }
        public decimal Igstsdcaamt { get; set; }
        public bool Statecheck { get; set; }
        [Display(Name = "Is Tax Applicable?")]
        public string TaxApplicable { get; set; }
        public List<SPPOTaxes> TaxConfirmationList { get; set; }

    }
    /// <summary>
    /// ID/Text pair for one entry in SPPOInvoice.TaxConfirmationList.
    /// </summary>
    public class SPPOTaxes
    {
        public string ID { get; set; }
        public string Text { get; set; }
    }
    /// <summary>
    /// PO summary row. Balance is a double while Advance is a decimal, so combining them needs a
    /// cast.
    /// </summary>
    public class PODetails
    {
        public string SPPONo { get; set; }
        public double Balance { get; set; }
        public string CCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDCACode { get; set; }
        public string VendorName { get; set; }
        public string POStartDate { get; set; }
        public string CCType { get; set; }
        public string CCSubType { get; set; }
        public decimal Advance { get; set; }
    }
    /// <summary>
    /// One tax line of an invoice, tied to a cost center, an account head and a sub account head,
    /// with a decimal amount.
    /// </summary>
    public class InvoiceTaxDetails
    {
        public string VendorTaxId { get; set; }
        public string TaxType { get; set; }
        public string CCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDCACode { get; set; }
        public string TaxNo { get; set; }
        public decimal Amount { get; set; }
    }
    /// <summary>
    /// It has the same members as InvoiceTaxDetails but is a separate type, so values cannot be
    /// assigned across the two without copying each field. SPPOInvoice uses it for both other
    /// charges and deductions.
    /// </summary>
    public class OtherDeductionDetails
    {
        public string VendorTaxId { get; set; }
        public string TaxType { get; set; }
        public string CCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDCACode { get; set; }
        public string TaxNo { get; set; }
        public decimal Amount { get; set; }
    }
    /// <summary>
    /// Cost-center filter model: CostCenter holds the chosen code, CCList holds the choices, and
    /// InvList holds the invoices shown for it.
    /// </summary>
    public class UserData
    {
        [Display(Name = "Cost Center")]
        public string CostCenter { get; set; }
        public string ApplicableForCC { get; set; }
        public List<CostCenter> CCList { get; set; }
        public List<SPPOInvoice> InvList { get; set; }
    }
    /// <summary>
    /// Tax or deduction row that carries both a Balance and an Amount. TaxDeductionData holds a
    /// list of these next to its BalanceTotal and FinalTotal.
    /// </summary>
    public class InvoiceTaxDeductionDetails
    {
        public string InvoiceNo { get; set; }
        public string CCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDCACode { get; set; }
        public string TaxNo { get; set; }
        public string TaxType { get; set; }
        public string Type { get; set; }
        public decimal Balance { get; set; }
        public decimal Amount { get; set; }
    }
    /// <summary>
    /// Lookup inputs for GST configuration. Every field is a string, including InvDate.
    /// </summary>
    public class InvoiceGSTConfigData
    {
        public string CompanyGST { get; set; }
        public string VendorClientGSTNo { get; set; }
        public string InvoiceType { get; set; }
        public string Cccode { get; set; }
        public string Taxtype { get; set; }
        public string PONO { get; set; }
        public string InvDate { get; set; }
        public string Configtype { get; set; }
    }
}
