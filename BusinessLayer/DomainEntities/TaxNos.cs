/*
 * Declares no members, so an instance carries no data of its own.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class TaxNos
    {
    }
}
