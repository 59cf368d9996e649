/*
 * Has the same two string properties as Refund_PaymentCategory, under a separate type name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class RefundpaymentType
    {
        public string PaymentCatId { get; set; }
        public string PaymentCatName { get; set; }
    }
}
