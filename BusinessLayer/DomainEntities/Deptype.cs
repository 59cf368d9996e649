/*
 * Pairs a Type code string with its TypeName string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Deptype
    {
        public string Type { get; set; }
        public string TypeName { get; set; }
    }
}
