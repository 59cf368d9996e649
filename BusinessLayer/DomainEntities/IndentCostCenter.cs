using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    /// <summary>
    /// Pairs CC_Code with CC_Name, both declared as System.String.
    /// </summary>
    public class IndentCostCenter
    {
        public String CC_Code { get; set; }
        public String CC_Name { get; set; }
    }
}
