/*
 * Holds vendor, PO and CC codes, tax and exchange-item lists, an asset flag and an advance.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class MRRVendorDetails
    {
        public string VendorCode { get; set; }
        public string VendorName { get; set; }
        public string DcaCode { get; set; }
        public List<TaxNo> vendorTaxlist { get; set; }
        public string PONo { get; set; }
        public string CCCode { get; set; }
        public bool isAssetPO { get; set; }
        public string ExchangeItem { get; set; }
        public List<ExchangeITems> ExchangeITemslist { get; set; }
        /// <summary>
        /// Advance is a decimal that defaults to zero, and isAssetPO defaults to false.
        /// </summary>
        public decimal Advance { get; set; }
    }
}
