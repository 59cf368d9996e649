/*
 * Pairs a GICashPaymentModeid string with its GICashPaymentModeName string, with no behaviour.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class GICash_TransactionMode
    {
        public string GICashPaymentModeid { get; set; }
        public string GICashPaymentModeName { get; set; }
    }
}
