/*
 * Wraps one subtype string, used by the SubType lists of the budget entities.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CC_SubTypes
    {
        public string CC_SubType { get; set; }
    }
}
