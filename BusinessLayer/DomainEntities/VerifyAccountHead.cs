/*
 * A plain pair holding a DCA code and the name shown for it.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class VerifyAccountHead
    {
        public string DCACode { get; set; }
        public string DCAName { get; set; }
    }
}
