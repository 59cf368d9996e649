/*
 * Pairs the numeric ClientInvoiceId with the ClientInvoiceNo string, with no behaviour.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ClientInvoice
    {
        public int ClientInvoiceId { get; set; }
        public string ClientInvoiceNo { get; set; }
    }
}
