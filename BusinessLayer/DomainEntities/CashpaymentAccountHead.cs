namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CashpaymentAccountHead
    {
    }
}
