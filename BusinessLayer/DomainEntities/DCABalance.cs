namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    /// <summary>What is booked on a cost centre's DCA up to a date (approved FD interest credits).</summary>
    public class DCABalance
    {
        public string DCACode { get; set; }
        public decimal Balance { get; set; }
    }
}
