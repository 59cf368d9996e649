/*
 * Pairs an AmendPONO string with an AmendPOName; both start null.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class PONOamendList
    {
        public string AmendPONO { get; set; }
        public string AmendPOName { get; set; }
    }
}
