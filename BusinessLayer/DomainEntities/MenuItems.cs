namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class MenuItems
    {
    }
}
