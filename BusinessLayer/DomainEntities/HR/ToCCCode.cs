/*
 * Pairs a CC_Code with its CC_Name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class ToCCCode
    {
        public string CC_Code { get; set; }
        public string CC_Name { get; set; }
    }
}
