/*
 * Holds one SDCA option as a TDSsdcaid string and its TDSsdcaname text.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class TDSSDCAs
    {
        public string TDSsdcaid { get; set; }
        public string TDSsdcaname { get; set; }
    }
}
