/*
 * Pairs a numeric FunctionalAreaID with its description string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class FunctionalAreas
    {
        public int FunctionalAreaID { get; set; }
        public string FunctionalAreaDescription { get; set; }
    }
}
