/*
 * An id and name pair for one firm region.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class firmRegions
    {
        public int firmRegionID { get; set; }
        public string firmRegionName { get; set; }
    }
}
