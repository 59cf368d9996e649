namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ClientTax
    {
    }
}
