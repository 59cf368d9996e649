/*
 * Holds one item row of an SPPO with rate, quantity, client and PRW rates, amount and workflow
 * fields; SPPO.ItemDescList holds these.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class SPPOItems
    {
        public int SPPOItemId { get; set; }
        public string SPPONo { get; set; }
        public string Description { get; set; }
        public string Unit { get; set; }
        public double Rate { get; set; }
        public decimal Quantity { get; set; }
        public double ClientRate { get; set; }
        public double PRWRate { get; set; }
        /// <summary>
        /// Amount is stored, not computed; deriving it needs a cast because Rate is double and
        /// Quantity decimal, e.g. Rate 12.5 times (double)Quantity 4 gives 50.
        /// </summary>
        public double Amount { get; set; }
        public string Type { get; set; }
        public int POId { get; set; }
        public string POType { get; set; }
        public string Status { get; set; }
        public string ItemStatus { get; set; }
        public string ApprovalNote { get; set; }
        public int WorkFlowLevelId { get; set; }
        public string CreatedBy { get; set; }
    }
}
