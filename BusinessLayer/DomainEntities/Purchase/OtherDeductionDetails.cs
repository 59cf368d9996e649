/*
 * Describes one charge or deduction line: tax, code and number strings plus a decimal Amount.
 * SPPOInvoice and SupplierPOInvoice hold lists of it as OtherChargeList and DeductionList.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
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
}
