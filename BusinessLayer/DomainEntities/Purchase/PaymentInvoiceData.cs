/*
 * Describes one invoice line for payment, with its codes and type as strings;
 * SPPOInvoicePayment.lstPayInvoiceData holds a list of these.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class PaymentInvoiceData
    {
        public string InvoiceNo { get; set; }
        public string CCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDcaCode { get; set; }
        public string ITCode { get; set; }
        /// <summary>
        /// Amount is a string here, so it must be parsed before any arithmetic.
        /// </summary>
        public string Amount { get; set; }
        public string Type { get; set; }
    }
}
