/*
 * Pairs category id and value strings; HSN.HsnCategoryList holds these pairs.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class HSNCategory
    {
        public string CategoryId { get; set; }
        public string CategoryValue { get; set; }
    }
}
