namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class TypeOfTaxes
    {
    }
}
