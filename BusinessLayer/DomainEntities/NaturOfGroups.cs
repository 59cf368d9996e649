namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class NaturOfGroups
    {
    }
}
