/*
 * Pairs a sub-DCA code with its name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CashpaymentSubAccountHead
    {
        public string SDCACode { get; set; }
        public string SDCAName { get; set; }
    }
}
