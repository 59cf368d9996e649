namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    /// <summary>A record of a master operation waiting for a role's verification.</summary>
    public class VerificationPending
    {
        public int MOID { get; set; }
        public string OperationDescription { get; set; }
        public string RecordID { get; set; }
        public int WorkFlowLevelID { get; set; }
        public int RoleID { get; set; }
        public string CreatedBy { get; set; }
    }
}
