/*
 * Pairs a payment type id string with its name string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class PaymentModes1
    {
        public string paymenttypeid { get; set; }
        public string paymenttypeName { get; set; }
    }
}
