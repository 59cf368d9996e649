/*
 * Holds the filters for a vendor invoice report (vendor type, vendor, cost center, year, date
 * range, PO number), their option lists, and results in two invoice shapes, SPPOInvoiceData and
 * SupplierInvoiceData, plus bank and cash payment lists and the single invoice records SPPOData
 * and SupplierData. Both row types share code, date, value and GST columns; supplier rows add an
 * MRR number and a net amount, while SPPO rows add a tax-applicable field.
 */
using System;
using System.Collections.Generic;
using System.Web;
using LanroMex.Models.Purchase;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.ReportParameters
{
    public class VendorInvoiceReport
    {
        [Display(Name = "Vendor Type")]
        public string VendorType { get; set; }

        [Display(Name = "Vendor Code")]
        public string VendorCode { get; set; }

        [Display(Name = "Cost Center")]
        public string CCCode { get; set; }

        [Display(Name = "Year")]
        public string Year { get; set; }

        [Display(Name = "From Date")]
        public string FromDate { get; set; }

        [Display(Name = "To Date")]
        public string ToDate { get; set; }

        [Display(Name = "PO Number")]
        public string PONumber { get; set; }

        public List<CostCenter> CCList { get; set; }

        public List<VendorType> VendorTypeList { get; set; }

        public List<Vendor> VendorList { get; set; }

        public List<PONumbers> POList { get; set; }

        public List<Years> FnyearsList { get; set; }

        public List<SPPOInvoiceData> SPPOInvoiceList { get; set; }

        public List<SupplierInvoiceData> SupplierInvoiceList { get; set; }

        /// <summary>
        /// Bank and cash payments share the SPPOInvoicePayment shape and are kept in separate
        /// lists.
        /// </summary>
        public List<SPPOInvoicePayment> BankPayList { get; set; }

        public List<SPPOInvoicePayment> CashPayList { get; set; }

        public SPPOInvoice SPPOData { get; set; }

        public SupplierPOInvoice SupplierData { get; set; }

        /// <summary>
        /// Defaults to false when never assigned; nothing here sets it from the GST fields.
        /// </summary>
        public bool SameState { get; set; }

    }

    /// <summary>
    /// InvoiceId is an int while invoice number and dates are strings; BasicValue and Balance are
    /// decimals.
    /// </summary>
    public class SPPOInvoiceData
    {
        public int InvoiceId { get; set; }
        public string InvoiceNo { get; set; }
        public string InvoiceDate { get; set; }
        public string InvMakingDate { get; set; }
        public string PONo { get; set; }
        public string CCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDCACode { get; set; }
        public string ITCode { get; set; }
        public string CCName { get; set; }
        public decimal BasicValue { get; set; }
        public decimal Balance { get; set; }

        public string TaxApplicable { get; set; }
        public string VendorGST { get; set; }
        public string GSTType { get; set; }
        public string CompanyGST { get; set; }
    }

    /// <summary>
    /// MRRNo and NetAmount appear here but not on the SPPO row.
    /// </summary>
    public class SupplierInvoiceData
    {
        public string MRRNo { get; set; }
        public int InvoiceId { get; set; }
        public string InvoiceNo { get; set; }
        public string InvoiceDate { get; set; }
        public string InvMakingDate { get; set; }
        public string PONo { get; set; }
        public string CCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDCACode { get; set; }
        public string ITCode { get; set; }
        public string CCName { get; set; }
        public decimal BasicValue { get; set; }
        public decimal Balance { get; set; }
        public string VendorGST { get; set; }
        public string GSTType { get; set; }
        public string CompanyGST { get; set; }

        public decimal NetAmount { get; set; }
    }
}
