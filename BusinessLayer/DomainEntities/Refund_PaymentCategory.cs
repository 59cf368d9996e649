/*
 * Holds one payment category as an id and a name, both strings.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Refund_PaymentCategory
    {
        public string PaymentCatId { get; set; }
        public string PaymentCatName { get; set; }
    }
}
