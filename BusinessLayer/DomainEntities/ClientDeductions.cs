/*
 * Describes one deduction line on a client invoice: CCCode, DCACode and SubDcaCode, with their
 * names.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ClientDeductions
    {
        public int ClientDeducationsId { get; set; }
        public string ClientInvoiceNo { get; set; }
        public string CCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDcaCode { get; set; }
        /// <summary>
        /// DeducationValue is a string, so no number in it is checked here.
        /// </summary>
        public string DeducationValue { get; set; }
        public string DCAName { get; set; }
        public string SubDcaName { get; set; }
    }
}
