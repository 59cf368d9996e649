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
    }
}
