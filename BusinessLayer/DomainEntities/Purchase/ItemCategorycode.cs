/*
 * Pairs a category code id with its value; ItemCodeCreation.ItemCategoryCodeList holds these
 * pairs.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class ItemCategorycode
    {
        public string Categorycodeid { get; set; }
        public string CategorycodeValue { get; set; }
    }
}
