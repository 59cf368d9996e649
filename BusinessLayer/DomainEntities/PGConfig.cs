/*
 * Holds one id and value string pair; PageConfiguration1.pgconfiglist holds these.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class PGConfig
    {
        public string pfconfigid { get; set; }
        public string pfconfigvalue { get; set; }
    }
}
