/*
 * Pairs a code id with its value, both held as strings.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AllCodes
    {
        public string acodeid { get; set; }
        public string acodevalue { get; set; }
    }
}
