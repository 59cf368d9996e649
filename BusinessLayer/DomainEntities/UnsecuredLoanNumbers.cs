namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class UnsecuredLoanNumbers
    {
    }
}
