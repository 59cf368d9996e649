/*
 * Has the same shape as ItemCategoryType but is a separate type, used by Indent, DailyIssue and
 * ItemsTransfer.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class ItemCategoryTypeIndent
    {
        public string Categoryid { get; set; }
        public string CategoryValue { get; set; }
    }
}
