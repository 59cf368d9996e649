namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CC_FinancialYear
    {
    }
}
