/*
 * ID and Text string pair; SPPOInvoice.TaxConfirmationList holds a list of these.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class SPPOTaxes
    {
        public string ID { get; set; }
        public string Text { get; set; }
    }
}
