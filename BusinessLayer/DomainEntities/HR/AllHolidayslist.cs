/*
 * Wraps a single holiday value held as a string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class AllHolidayslist
    {
        public string holiday { get; set; }
    }
}
