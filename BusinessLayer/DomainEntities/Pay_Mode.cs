/*
 * Like PayMode, except that its description property is Mode_Desc, not ModeDesc.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Pay_Mode
    {
        public string Mode { get; set; }
        public string Mode_Desc { get; set; }
    }
}
