using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class TaxNo
    {
        public int TaxNoID { get; set; }
        public string TaxNoName { get; set; }
    }
}
