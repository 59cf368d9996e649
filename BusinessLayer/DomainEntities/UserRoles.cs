/*
 * Holds one role with its settings. The CC type choice appears as the ApplicableCCTypeslist of
 * CCTypes, the CCTypeIDs and CCTypeNames lists, and the ApplicableForCCType string, and each of
 * these is set separately.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class UserRoles
    {
        public int RoleID { get; set; }
        public string RoleCode { get; set; }
        public string RoleDescription { get; set; }
        public string LevelofVerification { get; set; }
        public string ApplicableForCC { get; set; }
        public string Status { get; set; }
        public List<CCTypes> ApplicableCCTypeslist { get; set; }
        public List<int> CCTypeIDs { get; set; }
        public List<string> CCTypeNames { get; set; }
        public string ApplicableForCCType { get; set; }
    }
}
