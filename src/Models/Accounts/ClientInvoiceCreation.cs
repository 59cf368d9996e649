/*
 * Holds the values for creating a client invoice in plain settable properties, with no logic of
 * its own. Single entered values sit beside lists of related records: codes, dates, amounts, tax
 * fields and approval fields. The three small classes at the end give the element types for the
 * GST, TCS and invoice category lists. The [Display] labels are what MVC label helpers show, while
 * model binding and form field names go by the property names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using AutoMapper;

namespace LanroMex.Models.Accounts
{
    public class ClientInvoiceCreation
    {
        /// <summary>
        /// An int, so an invoice that never sets it carries 0.
        /// </summary>
        public int ClientInvoiceId { get; set; }
        [Display(Name = "Purchase Order No")]
        public string PONumber { get; set; }
        [Display(Name = "Running Account No")]
        public string RANO { get; set; }

        [Display(Name = "Cost Center")]
        public string CCCode { get; set; }

        [Display(Name = "Invoice No")]
        public string ClientInvoiceNo { get; set; }

        /// <summary>
        /// Non-nullable DateTime, so it holds DateTime.MinValue rather than null when unset; under
        /// MVC's default validation a non-nullable value type is also treated as required.
        /// </summary>
        [Display(Name = "Invoice Date")]
        public DateTime InvoiceDate { get; set; }

        [Display(Name = "Invoice Making Date")]
        public DateTime InvoiceMakingDate { get; set; }

        [Display(Name = "Basic Value")]
        public decimal BasicValue { get; set; }
        /// <summary>
        /// Labelled "Invoice Value" but named Total, and separate from BasicValue; nothing in this
        /// class computes one from the other.
        /// </summary>
        [Display(Name = "Invoice Value")]
        public decimal Total { get; set; }

        [Display(Name = "Description")]
        public string InvoiceRemarks { get; set; }

        /// <summary>
        /// Labels are offset from the names: InvoiceType shows "Invoice Category", while
        /// InvoiceSubType below shows "Invoice Type".
        /// </summary>
        [Display(Name = "Invoice Category")]
        public string InvoiceType { get; set; }

        /// <summary>
        /// Labelled "Client Name" but named Clientcode; the ClientName property further down is a
        /// separate field.
        /// </summary>
        [Display(Name = "Client Name")]
        public string Clientcode { get; set; }
        [Display(Name = "Sub Client Name")]
        public string SubClientcode { get; set; }

        [Display(Name = "Invoice Type")]
        public string InvoiceSubType { get; set; }

        public string CreatedBy { get; set; }

        /// <summary>
        /// Tax entries are held in five separate strings rather than a list of objects, so keeping
        /// them consistent with one another falls to the code that fills them.
        /// </summary>
        public string Taxtypes { get; set; }
        public string Taxdcas { get; set; }
        public string Taxsdcas { get; set; }
        public string Taxnos { get; set; }
        public string Taxamounts { get; set; }
        /// <summary>
        /// Decimal balances default to 0 when not supplied.
        /// </summary>
        public Decimal RetentionBalance { get; set; }
        public Decimal HoldBalance { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public string Action { get; set; }
        public int Roleid { get; set; }
        /// <summary>
        /// No constructor creates these lists, so each stays null until assigned, and code that
        /// reads them must check for null or fill them first.
        /// </summary>
        public List<InvoiceCategory> InvoiceCategoryList { get; set; }
        public List<CCInvoiceType> InvoiceTypesList { get; set; }
        public List<CostCenter> CCCodesList { get; set; }
        public List<Client> ClientIdsList { get; set; }
        public List<SubClient> SubClientIDsList { get; set; }
        public List<ClientPO> PONumbersList { get; set; }
        public int MOID { get; set; }
        /// <summary>
        /// Dates held again as strings, independent of the DateTime InvoiceDate and
        /// InvoiceMakingDate; no conversion between them happens in this class.
        /// </summary>
        public string VerificationInvDate { get; set; }
        public string VerificationMakingDate { get; set; }
        public string ClientName { get; set; }
        public string SubClientName { get; set; }
        [Display(Name = "Client GST")]
        public string ClientGST { get; set; }
        [Display(Name = "GST Type")]
        public string GSTType { get; set; }
        [Display(Name = "Company GST")]
        public string CompanyGST { get; set; }
        /// <summary>
        /// Both GST lists use TaxNo elements, while the chosen ClientGST and CompanyGST are single
        /// strings.
        /// </summary>
        public List<TaxNo> ClientGSTlist { get; set; }
        public List<TaxNo> CompanyGSTlist { get; set; }
        /// <summary>
        /// Each sub-account string for CGST, SGST and IGST is paired with its own decimal amount;
        /// TaxTotal is a separate field and is not summed from them here.
        /// </summary>
        public string Cgstsdca { get; set; }
        public decimal Cgstsdcaamt { get; set; }
        public string Sgstsdca { get; set; }
        public decimal Sgstsdcaamt { get; set; }
        public string Igstsdca { get; set; }
        public decimal Igstsdcaamt { get; set; }
        /// <summary>
        /// A bool, false unless set.
        /// </summary>
        public bool Statecheck { get; set; }
        public int TaxId { get; set; }
        public decimal TaxTotal { get; set; }
        /// <summary>
        /// Held as a string rather than a bool; the matching GstApplicableList entries each carry a
        /// GSTvalue and a GSTtext.
        /// </summary>
        [Display(Name = "Is GST Applicable")]
        public string IsGstApplicable { get; set; }
        public List<GSTApplicable> GstApplicableList { get; set; }
        /// <summary>
        /// Same pattern for TCS: a string flag, with TCSDCA, TCSSDCA and TCSAmount beside it and
        /// TCSApplicableList holding the pairs.
        /// </summary>
        [Display(Name = "Is TCS Applicable")]
        public string IsTCSApplicable { get; set; }
        [Display(Name = "Account Head")]
        public string TCSDCA { get; set; }
        [Display(Name = "Sub-Account Head")]
        public string TCSSDCA { get; set; }
        [Display(Name = "TCS Amount")]
        public decimal TCSAmount { get; set; }
        public List<TCSApplicable> TCSApplicableList { get; set; }
    }

    /// <summary>
    /// One value and text pair for the GST list, both strings.
    /// </summary>
    public class GSTApplicable
    {
        public string GSTvalue { get; set; }
        public string GSTtext { get; set; }
    }

    /// <summary>
    /// Same shape as GSTApplicable, kept as a separate type for the TCS list.
    /// </summary>
    public class TCSApplicable
    {
       public string TCSvalue { get; set; }
        public string TCStext { get; set; }
    }

    /// <summary>
    /// Element type of InvoiceCategoryList, pairing InsCategory with its InsCategoryName.
    /// </summary>
    public class InvoiceCategory
    {
        public string InsCategory { get; set; }
        public string InsCategoryName { get; set; }
    }

}
