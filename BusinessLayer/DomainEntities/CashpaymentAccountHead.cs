/*
 * Pairs a DCA code with its name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CashpaymentAccountHead
    {
        public string DCACode { get; set; }
        public string DCAName { get; set; }
    }
}
