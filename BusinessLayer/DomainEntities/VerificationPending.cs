namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class VerificationPending
    {
        public int MOID { get; set; }
        public string RecordID { get; set; }
        public int WorkFlowLevelID { get; set; }
        public int RoleID { get; set; }
        public string CreatedBy { get; set; }
    }
}
