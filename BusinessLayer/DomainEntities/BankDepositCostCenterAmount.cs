namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    /// <summary>A cost centre's cash deposits into banks: CC_Amount approved, PendingAmount waiting for approval.</summary>
    public class BankDepositCostCenterAmount
    {
        public string CC_Code { get; set; }
        public decimal CC_Amount { get; set; }
        public decimal PendingAmount { get; set; }
    }
}
