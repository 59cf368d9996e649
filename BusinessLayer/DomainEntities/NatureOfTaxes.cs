namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class NatureOfTaxes
    {
    }
}
