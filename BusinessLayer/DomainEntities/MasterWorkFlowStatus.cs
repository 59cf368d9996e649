/*
 * Records, as a bool, whether a workflow exists for a master code and role.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class MasterWorkFlowStatus
    {
        public int MID { get; set; }
        public string MasterCode { get; set; }
        public bool WorkflowExist { get; set; }
        public int Roleid { get; set; }
    }
}
