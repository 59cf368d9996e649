namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ClientInvoice
    {
    }
}
