/*
 * Declares HSNcodes, which differs from HSNCodes only by letter case; HSN.HSNCodeList uses it.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class HSNcodes
    {
        public string hsnid { get; set; }
        public string hsnvalue { get; set; }
    }
}
