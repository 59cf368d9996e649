/*
 * Pairs a CC_Id with a CC_Code, both strings.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class MiscDedCC
    {
        public string CC_Id { get; set; }
        public string CC_Code { get; set; }
    }
}
