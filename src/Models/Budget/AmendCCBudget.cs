/*
 * Describes one amendment to a cost center budget for a financial year. It carries the before and
 * after figures, approval workflow fields, and the year, type and sub-type lists a form offers. It
 * holds data only.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Budget
{
    public class AmendCCBudget
    {
        public Int32 CCBudgetAmendmentid { get; set; }
        public String CCCode { get; set; }
        public String CCName { get; set; }

        public decimal AmendedValue { get; set; }
        public String AmendmentType { get; set; }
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
        /// NewBudget, NewBudgetBalance, OldBudget and OldBudgetBalance are stored side by side.
        /// This class does not derive the new figures from AmendedValue and the old ones, so their
        /// relation is set by the code that fills them.
        /// </summary>
        public decimal  NewBudget { get; set; }
        public decimal NewBudgetBalance { get; set; }
        public decimal OldBudget { get; set; }
        public decimal OldBudgetBalance { get; set; }
        public String VerificationType { get; set; }
        public Int32 RoleId { get; set; }
        [Display(Name = "CC Type")]
        public string CCType { get; set; }
        public decimal OldmendedValue { get; set; }
        public Int32 MOID { get; set; }
        public Int32 UID { get; set; }
        [Display(Name = "Sub Type")]
        public string SubType { get; set; }
        public List<Years> FnyearsList { get; set; }
        public List<CCTypes> CCTypesList { get; set; }
        public List<CC_SubTypes> SubTypesList { get; set; }
    }
}
