namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class MasterOperations
    {
        public int MasterOperationID { get; set; }
        public string MasterOperationDescription { get; set; }
    }
}
