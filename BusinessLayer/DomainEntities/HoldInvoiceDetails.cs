/*
 * Holds one invoice's client invoice number, PO, string invoice date and decimal hold balance.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class HoldInvoiceDetails
    {
        public string ClientInvoiceNo { get; set; }
        public string PONumber { get; set; }
        public string InvoiceDate { get; set; }
        public decimal HoldBalance { get; set; }
    }
}
