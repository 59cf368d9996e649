/*
 * Pairs a list of user roles with one firm functional area name.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class WorkflowDetails
    {
        public List<UserRoles> WorlkFlowData { get; set; }
        public string FirmFunctionalAreaName { get; set; }
    }
}
