/*
 * Pairs a GICashSDCACodeID string with its GICashSDCACodeName string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class GICash_SubAccountHead
    {
        public string GICashSDCACodeID { get; set; }
        public string GICashSDCACodeName { get; set; }
    }
}
