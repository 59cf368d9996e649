/*
 * Holds one DCA budget amendment within a cost centre: the amended value, the CC and DCA budgets
 * and balances, and display strings for a grid. There are no methods, so keeping the figures
 * consistent is the caller's job.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AmendDCABudget
    {
        public Int32 DCABudgetAmendmentId { get; set; }
        public String CCCode { get; set; }
        public String DCACode { get; set; }
        public decimal AmendedValue { get; set; }
        public String AmendmentType { get; set; }
        public DateTime AmendmentDate { get; set; }
        public String FYYear { get; set; }
        public String Status { get; set; }
        public String CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public String ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public Int32 DCABudgetId { get; set; }
        public Int32 CCBudgetId { get; set; }
        public decimal CCBalance { get; set; }
        public decimal DCABudget { get; set; }
        public decimal DCABudgetBalance { get; set; }
        /// <summary>
        /// AType and AmendmentType are two separate string properties, and setting one does not set
        /// the other.
        /// </summary>
        public String AType { get; set; }
        /// <summary>
        /// AmendIDs is a single string held beside the typed AmendIDList; nothing here links them,
        /// and the list starts null.
        /// </summary>
        public String AmendIDs { get; set; }
        public string cc_Type { get; set; }
        public String ApprovalNote { get; set; }
        public String DCAName { get; set; }
        public String Action { get; set; }
        public Int32 RoleId { get; set; }
        public decimal CCBudget { get; set; }
        public List<AmendID> AmendIDList { get; set; }
        public decimal OldAmount { get; set; }
        public Int32 MOID { get; set; }
        public Int32 PendingTransactionId { get; set; }
        public string SubType { get; set; }
        public List<Years> FnyearsList { get; set; }
        public List<CCTypes> CCTypesList { get; set; }
        public List<CC_SubTypes> SubTypesList { get; set; }
        public string CCName { get; set; }
        /// <summary>
        /// AmdDate is a string copy of a date, separate from the DateTime AmendmentDate.
        /// </summary>
        public string AmdDate { get; set; }
        /// <summary>
        /// DcaAddition, DcaSubstraction and TotalAmdValue are strings; the total is not summed from
        /// the other two here.
        /// </summary>
        public string DcaAddition { get; set; }
        public string DcaSubstraction { get; set; }
        public string TotalAmdValue { get; set; }
    }
}
