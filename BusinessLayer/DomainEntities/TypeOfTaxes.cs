/*
 * Holds one tax type as an int TypeOfTaxID and its TypeOfTaxName.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class TypeOfTaxes
    {
        public int TypeOfTaxID { get; set; }
        public string TypeOfTaxName { get; set; }
    }
}
