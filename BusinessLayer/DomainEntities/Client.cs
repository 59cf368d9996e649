/*
 * Pairs a numeric ClientID with its ClientCode string, with no behaviour.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Client
    {
        public int ClientID { get; set; }
        public string ClientCode { get; set; }
    }
}
