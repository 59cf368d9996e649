/*
 * Holds one option as a TCSvalue string and its TCStext label.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class TCSApplicable
    {
        public string TCSvalue { get; set; }
        public string TCStext { get; set; }
    }
}
