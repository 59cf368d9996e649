namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class centraldaybookamounts
    {
    }
}
