namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class DCABalance
    {
    }
}
