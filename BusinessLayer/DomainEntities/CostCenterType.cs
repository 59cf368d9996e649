/*
 * Holds a cost-centre type's numeric id and name, with its AssignedBudget as a decimal.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CostCenterType
    {
        public int CostCenterTypeID { get; set; }
        public string CostCenterTypeName { get; set; }
        public decimal AssignedBudget { get; set; }
    }
}
