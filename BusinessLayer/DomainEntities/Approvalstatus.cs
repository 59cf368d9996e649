namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Approvalstatus
    {
    }
}
