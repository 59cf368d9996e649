/*
 * Pairs a report type with its name; it is the element type of CCOverheadDepreciation.TypesList.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CCODReporttypes
    {
        public string Type { get; set; }
        public string TypeName { get; set; }
    }
}
