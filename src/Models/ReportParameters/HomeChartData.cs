/*
 * Holds a cost-center choice with its options, two lists of cost-center budget values, and two
 * untyped chart data lists.
 */
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.ReportParameters
{
    public class HomeChartData
    {
        [Display (Name = "Cost Center To View Account Head Budget Assignment")]
        public string CCCode { get; set; }
        public List<CostCenter> lstCostCenter { get; set; }
        public List<ChartCostCenter> ChartCostCenter1 { get; set; }
        public List<ChartCostCenter> ChartCostCenter2 { get; set; }
        /// <summary>
        /// These two public fields start as empty lists, so callers can add chart points without a
        /// null check.
        /// </summary>
        public List<object> PerfomingchartData = new List<object>();
        public List<object> NonPerfomingchartData = new List<object>();

        public bool CheckAccess;
    }
    public class ChartCostCenter
    {
        public string CCCode { get; set; }

        public string CC_Name { get; set; }

        public double BudgetValue { get; set; }
    }
}
