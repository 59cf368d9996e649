/*
 * Holds one pay mode as a Mode code and its Mode_Desc text.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Refund_PayMode
    {
        public string Mode { get; set; }
        public string Mode_Desc { get; set; }
    }
}
