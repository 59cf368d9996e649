/*
 * Wraps a single month value in the lowercase name property.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class CMSMonth
    {
        public string name { get; set; }
    }
}
