/*
 * Pairs an agency code with its name as two string properties.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AgencyCode
    {
        public string Agencycode { get; set; }
        public string AgencyName { get; set; }
    }
}
