/*
 * Groups a master operation's id, code and description with its flow levels and a flag for pending
 * verifications.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class WorkFlowLevels
    {
        public int MasterOperationID { get; set; }
        public string MasterOperationCode { get; set; }
        public string MasterOperationDescription { get; set; }
        public List<FlowLevel> lstFlowDetails { get; set; }
        public bool VerificationPendingExist { get; set; }
    }
}
