/*
 * Holds a GST number with a numeric State and a Status string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class GSTDetails
    {
        public int State { get; set; }
        public string GstNo { get; set; }
        public string Status { get; set; }
    }
}
