/*
 * Pairs an MRRNo string with its description string.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class MRRNos
    {
        public string MRRNo { get; set; }
        public string MRRNoDesc { get; set; }
    }
}
