/*
 * Holds one amendment to a cost centre's budget, with the budget and balance before and after it,
 * plus lookup lists for year, type and subtype. There is no logic.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AmendCCBudget
    {
        public Int32 CCBudgetAmendmentid { get; set; }
        public String CCCode { get; set; }
        public String CCName { get; set; }
        public decimal AmendedValue { get; set; }
        public String AmendmentType { get; set; }
        /// <summary>
        /// The DateTime members default to DateTime.MinValue when unset.
        /// </summary>
        public DateTime AmendmentDate { get; set; }
        public String FYYear { get; set; }
        public String Status { get; set; }
        public String CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public String ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public String ApprovalNote { get; set; }
        public Int32 BudgetId { get; set; }
        /// <summary>
        /// NewBudget, NewBudgetBalance, OldBudget and OldBudgetBalance are stored separately.
        /// Nothing here adds AmendedValue to the old figures, so the caller must set all four
        /// consistently.
        /// </summary>
        public decimal NewBudget { get; set; }
        public decimal NewBudgetBalance { get; set; }
        public decimal OldBudget { get; set; }
        public decimal OldBudgetBalance { get; set; }
        public String VerificationType { get; set; }
        public Int32 RoleId { get; set; }
        public string CCType { get; set; }
        public decimal OldmendedValue { get; set; }
        public Int32 MOID { get; set; }
        public Int32 UID { get; set; }
        public string SubType { get; set; }
        public List<Years> FnyearsList { get; set; }
        public List<CCTypes> CCTypesList { get; set; }
        public List<CC_SubTypes> SubTypesList { get; set; }
    }
}
