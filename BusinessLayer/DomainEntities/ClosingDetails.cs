/*
 * Holds one closing step: a workflow level, an as-on date, a notification flag, ClosingFor and a
 * ClosingTypeId kept as a string.
 */
using System;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ClosingDetails
    {
        public int WorkFlowLevelId { get; set; }
        public DateTime ClosingAsOnDate { get; set; }
        public bool NotificationStatus { get; set; }
        public string ClosingFor { get; set; }
        public string ClosingTypeId { get; set; }
    }
}
