/*
 * Holds a year as text, with a separate text value for it.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Years
    {
        public string Year { get; set; }
        public string YearValue { get; set; }
    }
}
