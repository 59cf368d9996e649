/*
 * Pairs an int group id, zero when unset, with its name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class NaturOfGroups
    {
        public int NatureGroupId { get; set; }
        public string NatureGroupName { get; set; }
    }
}
