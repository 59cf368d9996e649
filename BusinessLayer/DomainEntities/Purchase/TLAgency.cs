/*
 * Agencycode and AgencyDesc string pair; SPPOInvoicePayment.TLAgencylist holds a list of these.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class TLAgency
    {
        public string Agencycode { get; set; }
        public string AgencyDesc { get; set; }
    }
}
