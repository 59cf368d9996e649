/*
 * Holds one closing record: ClosingFor, the record's code and name, the closing date, remarks,
 * status, workflow level and creator. ClosingDate is non-nullable and reads as DateTime.MinValue
 * when unset.
 */
using System;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ClosingDetailsForAll
    {
        public string ClosingFor { get; set; }
        public string RecordCode { get; set; }
        public string RecordName { get; set; }
        public DateTime ClosingDate { get; set; }
        public string Remarks { get; set; }
        public string Status { get; set; }
        public int WorkFlowLevelId { get; set; }
        public string CreatedBy { get; set; }
    }
}
