/*
 * ITID and ITVAL string pair; TDSReport.SearchitcodeList holds a list of these.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class Searchitcode
    {
        public string ITID { get; set; }
        public string ITVAL { get; set; }
    }
}
