/*
 * Pairs an invoice type code with its name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CCInvoiceType
    {
        public string InvoiceType { get; set; }
        public string InvoiceTypeName { get; set; }
    }
}
