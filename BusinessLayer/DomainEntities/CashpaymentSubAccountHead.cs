namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CashpaymentSubAccountHead
    {
    }
}
