/*
 * Names one master operation by id and description, with the create, update, read and delete role
 * ids each kept as one string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class MasterOperations
    {
        public int MasterOperationID { get; set; }
        public string MasterOperationDescription { get; set; }
        public string Createoperroleids { get; set; }
        public string Updateoperroleids { get; set; }
        public string Readoperroleids { get; set; }
        public string Deleteoperroleids { get; set; }
    }
}
