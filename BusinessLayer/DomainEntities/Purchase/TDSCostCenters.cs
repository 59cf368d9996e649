/*
 * CCID and CCVAL string pair; TDSReport.CCTDSList holds a list of these.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class TDSCostCenters
    {
        public string CCID { get; set; }
        public string CCVAL { get; set; }
    }
}
