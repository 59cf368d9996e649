namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    /// <summary>One decision a role may take on a record (Approvals.Choices): the status value and its text.</summary>
    public class Approvalstatus
    {
        public string Status { get; set; }
        public string StatusText { get; set; }
    }
}
