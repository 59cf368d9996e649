/*
 * Pairs a sub-client code with its name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class MiscSubClient
    {
        public string SubClientCode { get; set; }
        public string SubClientName { get; set; }
    }
}
