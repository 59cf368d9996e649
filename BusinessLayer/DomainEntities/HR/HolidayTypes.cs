/*
 * Wraps a single holiday type name string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class HolidayTypes
    {
        public string HolidayTypeName { get; set; }
    }
}
