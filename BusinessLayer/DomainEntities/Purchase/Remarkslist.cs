/*
 * Wraps one Remarks string; SPPOInvoicePayment.RemarksList holds a list of these.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class Remarkslist
    {
        public string Remarks { get; set; }
    }
}
