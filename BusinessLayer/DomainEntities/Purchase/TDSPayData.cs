/*
 * Groups one VendorTDSPayment as TransactionData with a list of VendorTDSPayment entries as
 * TaxDeductionData.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class TDSPayData
    {
        public VendorTDSPayment TransactionData { get; set; }
        public List<VendorTDSPayment> TaxDeductionData { get; set; }
    }
}
