/*
 * Holds a role name, an employee name and remarks; ApprovedUserDetails has the same fields except
 * Remarks.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class ApprovedData
    {
        public string Rolename { get; set; }
        public string Empname { get; set; }
        public string Remarks { get; set; }
    }
}
