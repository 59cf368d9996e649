/*
 * Holds one loan type as a Type code and its TypeDesc text.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class UnsecuredLoanTypes
    {
        public string Type { get; set; }
        public string TypeDesc { get; set; }
    }
}
