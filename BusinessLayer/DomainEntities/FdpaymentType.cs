/*
 * Pairs an FDTran_id string with an FDTran_name string, and FDPayments lists these.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class FdpaymentType
    {
        public string FDTran_id { get; set; }
        public string FDTran_name { get; set; }
    }
}
