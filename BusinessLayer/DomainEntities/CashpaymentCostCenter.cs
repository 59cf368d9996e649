/*
 * Pairs a cost centre id with its code; the id is a string here.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CashpaymentCostCenter
    {
        public string CC_Id { get; set; }
        public string CC_Code { get; set; }
    }
}
