/*
 * Holds one DCA option as a TDSdcaid string and its TDSdcaname text.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class TDSDCAs
    {
        public string TDSdcaid { get; set; }
        public string TDSdcaname { get; set; }
    }
}
