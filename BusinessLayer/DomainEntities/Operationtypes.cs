/*
 * Pairs an OType code string with its OTypeName text.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Operationtypes
    {
        public string OType { get; set; }
        public string OTypeName { get; set; }
    }
}
