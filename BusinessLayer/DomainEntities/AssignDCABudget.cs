/*
 * Holds a cost centre's budget and balance for a year, together with the DCA budget lines to be
 * assigned against it and the lists used to choose a cost centre and year.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AssignDCABudget
    {
        public Int32 CCBudgetId { get; set; }
        public string CCCode { get; set; }
        public string FYyear { get; set; }
        public string CCType { get; set; }
        public int CCTypeId { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// CCBudgetBalance is stored, not derived; nothing here subtracts the DCABudgetDetails
        /// amounts from CCBudget.
        /// </summary>
        public decimal CCBudgetBalance { get; set; }
        public decimal CCBudget { get; set; }
        public List<DCABudgetDetails> DCABudgetDetails { get; set; }
        public List<CCDetails> budgerCClist { get; set; }
        public List<CC_FinancialYear> budgetYear { get; set; }
        public Int32 RoleId { get; set; }
        public string CreatedBy { get; set; }
    }
}
