/*
 * HomeChartData groups a CostCenter list with two series of ChartCostCenter rows, and each row
 * pairs CCCode and CC_Name with a BudgetValue held as a double.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Reports
{
    public class HomeChartData
    {
        public List<CostCenter> lstCostCenter { get; set; }
        public List<ChartCostCenter> ChartCostCenter1 { get; set; }
        public List<ChartCostCenter> ChartCostCenter2 { get; set; }
    }

    public class ChartCostCenter
    {
        public string CCCode { get; set; }
        public string CC_Name { get; set; }
        public double BudgetValue { get; set; }
    }
}
