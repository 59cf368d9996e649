/*
 * Pairs a type value with its text; ItemCodeCreation.ItemCodeTypeList holds these pairs.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class ItemcodeType
    {
        public string Typeval { get; set; }
        public string Typetext { get; set; }
    }
}
