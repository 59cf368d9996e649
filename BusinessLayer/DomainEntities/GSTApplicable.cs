/*
 * Pairs a GSTvalue string with a GSTtext string, and ClientInvoiceCreation holds a list of these.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class GSTApplicable
    {
        public string GSTvalue { get; set; }
        public string GSTtext { get; set; }
    }
}
