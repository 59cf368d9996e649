/*
 * Holds one store type as a Value string and its TypeName text.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class StoreTypes
    {
        public string Value { get; set; }
        public string TypeName { get; set; }
    }
}
