/*
 * Holds a single month name string, which stays null until set.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Month
    {
        public string name { get; set; }
    }
}
