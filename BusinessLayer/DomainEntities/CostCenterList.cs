/*
 * Pairs a CostCenter code string with its CostCenterName string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CostCenterList
    {
        public string CostCenter { get; set; }
        public string CostCenterName { get; set; }
    }
}
