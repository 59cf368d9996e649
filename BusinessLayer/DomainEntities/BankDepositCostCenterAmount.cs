namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    /// <summary>A cost centre's cash in hand (CC_Amount) and its deposits into banks waiting for approval (PendingAmount).</summary>
    public class BankDepositCostCenterAmount
    {
        public string CC_Code { get; set; }
        public decimal CC_Amount { get; set; }
        public decimal PendingAmount { get; set; }
    }
}
