namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ClosingDetailsForAll
    {
    }
}
