/*
 * An id and name pair for one firm functional area.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class firmFunctionalAreas
    {
        public int firmFunctionalAreaID { get; set; }
        public string firmFunctionalAreaName { get; set; }
    }
}
