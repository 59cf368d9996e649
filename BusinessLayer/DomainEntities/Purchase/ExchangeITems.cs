/*
 * Pairs an item code with its description; MRRVendorDetails.ExchangeITemslist holds these pairs.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class ExchangeITems
    {
        public string itemcode { get; set; }
        public string itemcodeDesc { get; set; }
    }
}
