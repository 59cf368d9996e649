/*
 * Pairs a selection id with its value; Indent, DailyIssue and ItemsTransfer each hold lists of
 * these.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class ItemSelectionType
    {
        public string Selectionid { get; set; }
        public string SelectionValue { get; set; }
    }
}
