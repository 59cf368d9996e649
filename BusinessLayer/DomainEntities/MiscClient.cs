namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class MiscClient
    {
    }
}
