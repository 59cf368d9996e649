namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CCInvoiceType
    {
    }
}
