namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class BankDepositCostCenter
    {
    }
}
