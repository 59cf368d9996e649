/*
 * Holds one invoice row with its client invoice number, PONumber, InvoiceDate as a string, and a
 * decimal RetBalance.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class RetInvoiceDetails
    {
        public string ClientInvoiceNo { get; set; }
        public string PONumber { get; set; }
        public string InvoiceDate { get; set; }
        public decimal RetBalance { get; set; }
    }
}
