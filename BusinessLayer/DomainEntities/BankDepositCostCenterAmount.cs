namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class BankDepositCostCenterAmount
    {
    }
}
