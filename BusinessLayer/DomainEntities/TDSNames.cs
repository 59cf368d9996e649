/*
 * Holds one name option as a TDSId string and its TDSname text.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class TDSNames
    {
        public string TDSId { get; set; }
        public string TDSname { get; set; }
    }
}
