/*
 * Pairs a code string with a name string; both start null.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class NamebyCode
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
