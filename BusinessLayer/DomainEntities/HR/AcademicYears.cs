/*
 * Wraps a single integer year that reads zero when unset.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class AcademicYears
    {
        public int Year { get; set; }
    }
}
