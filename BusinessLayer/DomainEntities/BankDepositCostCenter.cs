/*
 * Pairs a cost-centre code with its name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class BankDepositCostCenter
    {
        public string CC_Code { get; set; }
        public string CC_Name { get; set; }
    }
}
