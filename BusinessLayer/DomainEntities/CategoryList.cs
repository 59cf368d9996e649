/*
 * Pairs a category code with its name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CategoryList
    {
        public string Category { get; set; }
        public string CategoryName { get; set; }
    }
}
