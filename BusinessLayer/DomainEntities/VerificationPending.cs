namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class VerificationPending
    {
    }
}
