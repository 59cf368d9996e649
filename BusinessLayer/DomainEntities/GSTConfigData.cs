/*
 * Names the CGST, SGST and IGST sub-DCAs for a DCAcode, with a SameState flag and a ConfigCount
 * integer, and holds no logic.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class GSTConfigData
    {
        public String DCAcode { get; set; }
        public String CGSTSubDCA { get; set; }
        public String SGSTSubDCA { get; set; }
        public String IGSTSubDCA { get; set; }
        public bool SameState { get; set; }
        public int ConfigCount { get; set; }
    }
}
