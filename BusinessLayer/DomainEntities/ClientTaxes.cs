/*
 * Describes one tax line: the tax type name, CCCode, DCA and sub-DCA codes, tax number and value,
 * with TCS codes and value.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ClientTaxes
    {
        public string TypesOfTaxName { get; set; }
        public string CCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDCACode { get; set; }
        public string TaxNo { get; set; }
        /// <summary>
        /// TaxValue and TCSValue are strings, so nothing here parses them as numbers.
        /// </summary>
        public string TaxValue { get; set; }
        public string TCSDca { get; set; }
        public string TCSSDca { get; set; }
        public string TCSValue { get; set; }
    }
}
