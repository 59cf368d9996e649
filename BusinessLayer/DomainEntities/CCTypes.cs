namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CCTypes
    {
    }
}
