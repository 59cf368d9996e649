/*
 * Pairs a code value with its display text.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CCodes
    {
        public string Codevalue { get; set; }
        public string CodeText { get; set; }
    }
}
