namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class PaymentTypes
    {
    }
}
