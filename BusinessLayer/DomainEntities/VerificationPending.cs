namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    /// <summary>A record of a master operation waiting for a role's verification.</summary>
    public class VerificationPending
    {
        public int MasterId { get; set; }
        public string OperationDescription { get; set; }
        public string RecordId { get; set; }
        public int LevelNo { get; set; }
    }
}
