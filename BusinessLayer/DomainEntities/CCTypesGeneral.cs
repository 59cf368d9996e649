/*
 * Declares no members, so an instance carries no data.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CCTypesGeneral
    {
    }
}
