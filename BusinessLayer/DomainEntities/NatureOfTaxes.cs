/*
 * Pairs an int tax id, zero when unset, with its name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class NatureOfTaxes
    {
        public int NatureOfTaxID { get; set; }
        public string NatureOfTaxName { get; set; }
    }
}
