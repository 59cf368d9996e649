/*
 * Pairs an ApplicableforCC string with the UserCC list of CostCenter entries.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class UserApplicableforCC
    {
        public string ApplicableforCC { get; set; }
        public List<CostCenter> UserCC { get; set; }
    }
}
