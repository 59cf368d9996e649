/*
 * Pairs an isRegionExist flag with a list of Groups that starts null.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class FirmRegionDetails
    {
        public bool isRegionExist { get; set; }
        public List<Groups> Groups { get; set; }
    }
}
