/*
 * Pairs type category id and value strings; HSN.HsnTypeCategoryList holds these.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class HSNTypeCategory
    {
        public string Typecategoryid { get; set; }
        public string Typecategoryvalue { get; set; }
    }
}
