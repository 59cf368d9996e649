/*
 * Pairs a client id with its name, both strings.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class MiscClient
    {
        public string ClientId { get; set; }
        public string ClientName { get; set; }
    }
}
