/*
 * Describes an amendment to the budget of one DCACode under a cost center. AmendDCABudget carries
 * the amendment, the cost center and DCA budget figures, workflow fields and picker lists. AmendID
 * wraps a single amendment id for AmendIDList. AmendDCABudgetGrid holds one grid row of additions
 * and subtractions as text.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Budget
{
    public class AmendDCABudget
    {
        public Int32 DCABudgetAmendmentId { get; set; }
        [Display(Name = "Cost Center")]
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
        /// AmendIDs is a single string while AmendIDList holds AmendID items; nothing here builds
        /// one from the other.
        /// </summary>
        public String AType { get; set; }
        public String AmendIDs { get; set; }
        [Display(Name = "CC Type")]
        public string cc_Type { get; set; }
        public String ApprovalNote { get; set; }
        public String DCAName { get; set; }
        public String Action { get; set; }
        public Int32 RoleId { get; set; }
        public decimal CCBudget { get; set; }
        public List<AmendID> AmendIDList { get; set; }
        public decimal OldAmount { get; set; }
        public Int32 MOID { get; set; }
        /// <summary>
        /// PendingTransactionId and MOID read 0 when unset, like the other Int32 ids here.
        /// </summary>
        public Int32 PendingTransactionId { get; set; }
        [Display(Name = "Sub Type")]
        public string SubType { get; set; }
        public List<Years> FnyearsList { get; set; }
        public List<CCTypes> CCTypesList { get; set; }
        public List<CC_SubTypes> SubTypesList { get; set; }
        public string CCName { get; set; }
        /// <summary>
        /// AmdDate, DcaAddition, DcaSubstraction and TotalAmdValue are strings, so unlike
        /// AmendedValue they carry no numeric type and are not summed here.
        /// </summary>
        public string AmdDate { get; set; }
        public string DcaAddition { get; set; }
        public string DcaSubstraction { get; set; }
        public string TotalAmdValue { get; set; }
    }
    public class AmendID
    {
        public Int32 Amendid { get; set; }
    }
    public class AmendDCABudgetGrid
    {
        public string ADCA { get; set; }
        public string ADCAName { get; set; }
        public string AAddition { get; set; }
        public string ASubstraction { get; set; }

    }
}
