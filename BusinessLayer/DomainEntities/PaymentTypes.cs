/*
 * Pairs an int PaytypeId, zero when unset, with a PaymentType string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class PaymentTypes
    {
        public int PaytypeId { get; set; }
        public string PaymentType { get; set; }
    }
}
