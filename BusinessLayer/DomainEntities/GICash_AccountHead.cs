/*
 * Pairs a GICashDCACodeID string with its GICashDCACodeName string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class GICash_AccountHead
    {
        public string GICashDCACodeID { get; set; }
        public string GICashDCACodeName { get; set; }
    }
}
