/*
 * Carries the assignment of a budget amount to a cost centre for a year, with the approval fields
 * and the lookup lists for type, subtype, cost centre and year. All members are plain properties.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AssignCCBudget
    {
        public Int32 Budgetid { get; set; }
        /// <summary>
        /// CCTypeID and CCType are independent; nothing here looks up one from the other.
        /// </summary>
        public int CCTypeID { get; set; }
        public string CCType { get; set; }
        public string SubType { get; set; }
        public string CostCenter { get; set; }
        public string Year { get; set; }
        public string Remarks { get; set; }
        public decimal Amount { get; set; }
        public string Createdby { get; set; }
        public string Action { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public Int32 RoleId { get; set; }
        public Int32 CC_Id { get; set; }
        public string CC_Name { get; set; }
        /// <summary>
        /// BudgetCreationDate is a DateTime (DateTime.MinValue when unset), while ReturnCreatedate
        /// is a separate string.
        /// </summary>
        public DateTime BudgetCreationDate { get; set; }
        public List<CCTypes> CCTypeNameList { get; set; }
        public List<CC_SubTypes> SubTypeNameList { get; set; }
        public List<CostCenter> CostCenterNameList { get; set; }
        public List<CC_FinancialYear> YearNameList { get; set; }
        public Int32 MOID { get; set; }
        public Int32 UID { get; set; }
        public string ReturnCreatedate { get; set; }
    }
}
