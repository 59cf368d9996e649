/*
 * Holds one sub-client as an int SubClientId, a SubClientCode and a SubClientCodename string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class SubClient
    {
        public int SubClientId { get; set; }
        public string SubClientCode { get; set; }
        public string SubClientCodename { get; set; }
    }
}
