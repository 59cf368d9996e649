/*
 * Pairs an int type id with a type name; it is the element type of several type lists.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CCTypes
    {
        public int CCTypeID { get; set; }
        public string CCTypeName { get; set; }
    }
}
