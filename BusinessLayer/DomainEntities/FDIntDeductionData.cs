/*
 * Groups three strings, CC, DCA and SubDCA, with no behaviour.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class FDIntDeductionData
    {
        public string CC { get; set; }
        public string DCA { get; set; }
        public string SubDCA { get; set; }
    }
}
