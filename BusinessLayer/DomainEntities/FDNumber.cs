namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class FDNumber
    {
    }
}
