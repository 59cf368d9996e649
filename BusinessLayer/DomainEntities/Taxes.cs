/*
 * Holds one tax entry: TaxNoID and TaxType are ints, while StateId, TaxNo, SubDCA and TaxName are
 * strings.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Taxes
    {
        public int TaxNoID { get; set; }
        public string TaxFor { get; set; }
        public int TaxType { get; set; }
        public string StateId { get; set; }
        public string TaxNo { get; set; }
        public string SubDCA { get; set; }
        public string TaxName { get; set; }
    }
}
