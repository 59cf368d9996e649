namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ITCodes
    {
    }
}
