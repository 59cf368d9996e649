/*
 * Holds an id and a name, both strings.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ITCheck
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}
