/*
 * Holds one leave rule with its type, count, carry-forward flag, category and effective dates,
 * plus the lists that go with it. The type nests itself. OtherLeavesData is a list of
 * ELorPaidLeaveRule, and CurrentActiveRuleData is an ExistingElPaidLeave holding the same kind of
 * list.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class ELorPaidLeaveRule
    {
        public string LeaveType { get; set; }
        public string CarryforwardToNextYear { get; set; }
        public int NoofLeaves { get; set; }
        public string ELPaidState { get; set; }
        public string ELPaidCategory { get; set; }
        public string ElPaidLeaveAction { get; set; }
        public List<LeaveTypes> LeaveTypeslist { get; set; }
        public string ElPaidLeaveEffectiveDate { get; set; }
        public int LeaveTypeId { get; set; }
        public string EffectiveDate { get; set; }
        public int ELPaidCategoryId { get; set; }
        public int ELPaidId { get; set; }
        public List<ELorPaidLeaveRule> OtherLeavesData { get; set; }
        /// <summary>
        /// SelectedState holds bare integer IDs while SelectedstateDetails holds State objects.
        /// Nothing here keeps the two lists in step.
        /// </summary>
        public List<int> SelectedState { get; set; }
        public List<State> SelectedstateDetails { get; set; }
        public ExistingElPaidLeave CurrentActiveRuleData { get; set; }
        public string Action { get; set; }
        public int CurrentLeaveTypeId { get; set; }
        public string Creditedby { get; set; }
        public int NofleavesForCredited { get; set; }
        public List<LeavesCreditedPortions> LeavesCreditedPortionslst { get; set; }
        public int StateId { get; set; }
        public int ELPaidLeaveId { get; set; }
    }
}
