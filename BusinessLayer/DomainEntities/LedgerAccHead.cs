/*
 * Pairs an account head value with its name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class LedgerAccHead
    {
        public string AccHeadVal { get; set; }
        public string AccHeadName { get; set; }
    }
}
