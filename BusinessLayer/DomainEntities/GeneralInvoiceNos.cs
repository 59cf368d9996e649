/*
 * Pairs an InvoiceNo string with an InvoiceNoDesc string, and GeneralInvoicePayment lists these.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class GeneralInvoiceNos
    {
        public string InvoiceNo { get; set; }
        public string InvoiceNoDesc { get; set; }
    }
}
