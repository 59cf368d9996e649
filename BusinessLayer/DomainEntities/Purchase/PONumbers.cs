/*
 * Pairs an SPPONo with an SPPONoDesc string; SPPOAmend, SPPOInvoice and SPPOInvoicePayment hold
 * lists of it.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class PONumbers
    {
        public string SPPONo { get; set; }
        public string SPPONoDesc { get; set; }
    }
}
