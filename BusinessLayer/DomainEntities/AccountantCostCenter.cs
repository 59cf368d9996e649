namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AccountantCostCenter
    {
    }
}
