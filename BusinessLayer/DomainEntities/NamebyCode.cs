namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class NamebyCode
    {
    }
}
