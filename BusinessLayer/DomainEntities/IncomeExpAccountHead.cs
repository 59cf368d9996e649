namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class IncomeExpAccountHead
    {
    }
}
