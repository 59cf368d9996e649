/*
 * Links one state, given by StateId and StateName, to its TaxNo string.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class VendorGSTDetails
    {
        public string StateName { get; set; }
        public int StateId { get; set; }
        public string TaxNo { get; set; }
    }
}
