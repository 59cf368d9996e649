namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CashBookTotal
    {
    }
}
