namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    /// <summary>
    /// A named decimal Amount with a decimal TotalDed beside it.
    /// </summary>
    public class DeductionDetails
    {
        public string Name { get; set; }
        public decimal Amount { get; set; }
        public decimal TotalDed { get; set; }
    }
}
