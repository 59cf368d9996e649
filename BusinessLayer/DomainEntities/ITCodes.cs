/*
 * Pairs a numeric ITCodeID with an IT code string and its name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ITCodes
    {
        public int ITCodeID { get; set; }
        public string ITCode { get; set; }
        public string ITCodeName { get; set; }
    }
}
