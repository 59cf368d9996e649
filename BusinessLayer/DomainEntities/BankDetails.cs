namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class BankDetails
    {
    }
}
