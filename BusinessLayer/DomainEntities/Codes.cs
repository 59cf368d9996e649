/*
 * Pairs a codeid string with a codevalue string, with no behaviour.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Codes
    {
        public string codeid { get; set; }
        public string codevalue { get; set; }
    }
}
