/*
 * Holds role and employee names; LostDamagedData.ApprUserList holds these entries.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class ApprovedUserDetails
    {
        public string Rolename { get; set; }
        public string Empname { get; set; }
    }
}
