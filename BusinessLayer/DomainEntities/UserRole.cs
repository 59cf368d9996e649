namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class UserRole
    {
    }
}
