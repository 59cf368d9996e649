/*
 * Pairs type id and value strings; HSN.UPTypeList holds these pairs.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class HSNUpdType
    {
        public string Typeid { get; set; }
        public string TypeValue { get; set; }
    }
}
