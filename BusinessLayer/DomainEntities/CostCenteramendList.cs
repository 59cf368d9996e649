/*
 * Pairs an AmendCostCenter code with its AmendCostCenterName, both strings.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CostCenteramendList
    {
        public string AmendCostCenter { get; set; }
        public string AmendCostCenterName { get; set; }
    }
}
