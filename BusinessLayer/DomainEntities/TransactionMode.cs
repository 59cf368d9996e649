/*
 * Holds one payment mode as PaymentModeid and PaymentModeName strings.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class TransactionMode
    {
        public string PaymentModeid { get; set; }
        public string PaymentModeName { get; set; }
    }
}
