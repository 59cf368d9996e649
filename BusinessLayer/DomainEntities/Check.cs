/*
 * Declares an empty public class Check with no members or behaviour.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Check
    {
    }
}
