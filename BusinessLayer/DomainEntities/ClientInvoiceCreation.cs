/*
 * Carries the fields of one client invoice: identity, dates, amounts, tax and GST lines, TCS
 * fields and approval fields. It also carries choice lists for categories, types, CCCodes,
 * clients, sub-clients, PO numbers and GST numbers. It holds no logic, so Total and TaxTotal keep
 * whatever the caller stores.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ClientInvoiceCreation
    {
        public int ClientInvoiceId { get; set; }
        public string PONumber { get; set; }
        public string RANO { get; set; }
        public string CCCode { get; set; }
        public string ClientInvoiceNo { get; set; }
        /// <summary>
        /// InvoiceDate and InvoiceMakingDate are non-nullable and read as DateTime.MinValue when
        /// unset, while VerificationInvDate and VerificationMakingDate hold dates as text.
        /// </summary>
        public DateTime InvoiceDate { get; set; }
        public DateTime InvoiceMakingDate { get; set; }
        public decimal BasicValue { get; set; }
        public decimal Total { get; set; }
        public string InvoiceRemarks { get; set; }
        public string InvoiceType { get; set; }
        public string Clientcode { get; set; }
        public string SubClientcode { get; set; }
        public string InvoiceSubType { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// Taxtypes, Taxdcas, Taxsdcas, Taxnos and Taxamounts are each a single string, and this
        /// type neither splits them nor checks that they agree.
        /// </summary>
        public string Taxtypes { get; set; }
        public string Taxdcas { get; set; }
        public string Taxsdcas { get; set; }
        public string Taxnos { get; set; }
        public string Taxamounts { get; set; }
        public Decimal RetentionBalance { get; set; }
        public Decimal HoldBalance { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public string Action { get; set; }
        public int Roleid { get; set; }
        /// <summary>
        /// Every list property starts as null until a caller assigns it.
        /// </summary>
        public List<InvoiceCategory> InvoiceCategoryList { get; set; }
        public List<CCInvoiceType> InvoiceTypesList { get; set; }
        public List<CostCenter> CCCodesList { get; set; }
        public List<Client> ClientIdsList { get; set; }
        public List<SubClient> SubClientIDsList { get; set; }
        public List<ClientPO> PONumbersList { get; set; }
        public int MOID { get; set; }
        public string VerificationInvDate { get; set; }
        public string VerificationMakingDate { get; set; }
        public string ClientName { get; set; }
        public string SubClientName { get; set; }
        public string ClientGST { get; set; }
        public string GSTType { get; set; }
        public string CompanyGST { get; set; }
        public List<TaxNo> ClientGSTlist { get; set; }
        public List<TaxNo> CompanyGSTlist { get; set; }
        /// <summary>
        /// Each GST head is a pair of a string code and a decimal amount, and the amounts default
        /// to zero. Nothing here adds them into TaxTotal.
        /// </summary>
        public string Cgstsdca { get; set; }
        public decimal Cgstsdcaamt { get; set; }
        public string Sgstsdca { get; set; }
        public decimal Sgstsdcaamt { get; set; }
        public string Igstsdca { get; set; }
        public decimal Igstsdcaamt { get; set; }
        /// <summary>
        /// Statecheck is a plain bool defaulting to false, and nothing here sets it from ClientGST
        /// or CompanyGST.
        /// </summary>
        public bool Statecheck { get; set; }
        public int TaxId { get; set; }
        public decimal TaxTotal { get; set; }
        /// <summary>
        /// IsGstApplicable and IsTCSApplicable are strings, not bools, and GstApplicableList and
        /// TCSApplicableList hold their choices.
        /// </summary>
        public string IsGstApplicable { get; set; }
        public List<GSTApplicable> GstApplicableList { get; set; }
        public string IsTCSApplicable { get; set; }
        public string TCSDCA { get; set; }
        public string TCSSDCA { get; set; }
        public decimal TCSAmount { get; set; }
        public List<TCSApplicable> TCSApplicableList { get; set; }
    }
}
