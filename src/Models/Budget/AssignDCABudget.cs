/*
 * Carries the split of a cost center's yearly budget across DCA codes. AssignDCABudget holds the
 * chosen cost center and year, the cost center budget and balance, and a list of DCABudgetDetails
 * rows. UpdateDCABudget carries the fields of an update to a DCA budget, each prefixed with U. The
 * classes only hold data.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Budget
{
    public class AssignDCABudget
    {
        public Int32 CCBudgetId { get; set; }
        [Display(Name = "Cost Center")]
        public string CCCode { get; set; }
        [Display(Name = "Financial Year")]
        public string FYyear { get; set; }
        public string CCType { get; set; }
        public int CCTypeId { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// CCBudgetBalance and CCBudget are stored separately; nothing here checks that the DCA
        /// rows stay within either.
        /// </summary>
        public decimal CCBudgetBalance { get; set; }
        public decimal CCBudget { get; set; }
        
        /// <summary>
        /// DCABudgetDetails starts null, so a caller must assign it before adding rows.
        /// </summary>
        public List<DCABudgetDetails> DCABudgetDetails { get; set; }

        public List<CCDetails> budgerCClist { get; set; }

        public List<CC_FinancialYear> budgetYear { get; set; }

        public Int32 RoleId { get; set; }


    }

    public class DCABudgetDetails
    {
        /// <summary>
        /// DCABudgetId is nullable, so a row can carry no id at all, whereas the other Int32 ids
        /// here default to 0.
        /// </summary>
        public Int32? DCABudgetId { get; set; }
        public String DCACode { get; set; }
        public String CCCode { get; set; }
        public decimal DCABudgetValue { get; set; }
        public decimal DCABudgetBalance { get; set; }
        public decimal MinimumBalance { get; set; }
        public String DCABudgetCreationdate { get; set; }
        /// <summary>
        /// Status is an int here, while AmendStatus below is text.
        /// </summary>
        public int Status { get; set; }
        public String Remarks { get; set; }
        public String CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public String ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public String DCAName { get; set; }
        public String FYyear { get; set; }
        public String cc_Type { get; set; }
        public Int32 cc_ID { get; set; }
        public String ApprovalNote { get; set; }
        public String Action { get; set; }
        public decimal OldBudgetAmount { get; set; }
        /// <summary>
        /// DcaAmounts and Budgetidlist are single strings, separate from the numeric per-row fields
        /// such as DCABudgetValue.
        /// </summary>
        public String DcaAmounts { get; set; }
        public String CCName { get; set; }
        public Int32 RoleId { get; set; }
        public String Budgetidlist { get; set; }
        public Int32 MOID { get; set; }
        public String AmendStatus { get; set; }
        public decimal ConsumedBudget { get; set; }
        public decimal Depvalue { get; set; }
        public decimal NewAccumulatedInterst { get; set; }
        public String Subtype { get; set; }
        public int CCtypeId { get; set; }
    }

    //Update DCA Budget
    public class UpdateDCABudget
    {
        /// <summary>
        /// Every field mirrors one in DCABudgetDetails under a U prefix, except RoleId, which keeps
        /// its plain name.
        /// </summary>
        public string UDCACode { get; set; }
        public string UCCCode { get; set; }
        public string UDcaAmounts { get; set; }
        public string UFYyear { get; set; }
        public string UAction { get; set; }
        public decimal UOldBudgetAmount { get; set; }
        public string UCreatedBy { get; set; }
        public string URemarks { get; set; }
        public Int32 RoleId { get; set; }
    }
}
