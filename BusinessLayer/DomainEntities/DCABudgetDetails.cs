using System;
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class DCABudgetDetails
    {
        public int? DCABudgetId { get; set; }
        public string DCACode { get; set; }
        public string DCAName { get; set; }
        public string CCCode { get; set; }
        public string FYyear { get; set; }
        public decimal DCABudgetValue { get; set; }
        public decimal DCABudgetBalance { get; set; }
        public decimal ConsumedBudget { get; set; }
        public decimal MinimumBalance { get; set; }
        public String DCABudgetCreationdate { get; set; }
        public int Status { get; set; }
        public String Remarks { get; set; }
        public String CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public String ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public String cc_Type { get; set; }
        public Int32 cc_ID { get; set; }
        public String ApprovalNote { get; set; }
        public String Action { get; set; }
        public decimal OldBudgetAmount { get; set; }
        public String DcaAmounts { get; set; }
        public String CCName { get; set; }
        public Int32 RoleId { get; set; }
        public String Budgetidlist { get; set; }
        public Int32 MOID { get; set; }
        public String AmendStatus { get; set; }
        public decimal Depvalue { get; set; }
        public decimal NewAccumulatedInterst { get; set; }
        public String Subtype { get; set; }
        public int CCtypeId { get; set; }
    }
}
