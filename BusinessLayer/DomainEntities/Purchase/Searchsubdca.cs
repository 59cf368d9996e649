/*
 * SUBID and SUBVAL string pair; TDSReport.SearchSubdcaList holds a list of these.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class Searchsubdca
    {
        public string SUBID { get; set; }
        public string SUBVAL { get; set; }
    }
}
