/*
 * Pairs an int type id, zero until set, with a name string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class NPCCOfficetype
    {
        public int NPCCTypeID { get; set; }
        public string CCTypeName { get; set; }
    }
}
