/*
 * Carries two integer flags, WFExist and SubClientCExist, both defaulting to zero.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CheckSubClient
    {
        public int WFExist { get; set; }
        public int SubClientCExist { get; set; }
    }
}
