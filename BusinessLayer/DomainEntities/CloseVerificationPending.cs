/*
 * Declares an empty class with no members, and DCAdetails holds a list of it.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CloseVerificationPending
    {
    }
}
