/*
 * Declares two small shapes: ClosingDetails, a closing entry with workflow level, as-on date,
 * notification flag and what it closes, and CostCenterType, a type id and name with its assigned
 * budget.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models
{
    public class ClosingDetails
    {
        public int WorkFlowLevelId { get; set; }
        public DateTime ClosingAsOnDate { get; set; }
        public bool NotificationStatus { get; set; }
        public string ClosingFor { get; set; }
        public string ClosingTypeId { get; set; }
    }
    public class CostCenterType
    {

        public int CostCenterTypeID { get; set; }
      
        public string CostCenterTypeName { get; set; }
       
        public decimal AssignedBudget { get; set; }
    }
}
