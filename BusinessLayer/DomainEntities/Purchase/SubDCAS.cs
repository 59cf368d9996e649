/*
 * Holds an int SubDCAID, a SubDCACode and a separate string SubDCAIDSTR that nothing here ties to
 * the int; SupplierPOInvoice.listTransportSubDCA holds these.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class SubDCAS
    {
        public int SubDCAID { get; set; }
        public string SubDCACode { get; set; }
        public string SubDCAIDSTR { get; set; }
    }
}
