/*
 * Holds one item row with quantity, price, amount and three tax percent-and-amount pairs, all as
 * decimals that default to zero.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class MRRItemData
    {
        public int Id { get; set; }
        public string itemcode { get; set; }
        public string itemname { get; set; }
        public string specification { get; set; }
        public string dcacode { get; set; }
        public string subdcacode { get; set; }
        public string units { get; set; }
        public decimal Requestedqty { get; set; }
        public decimal NewBasicprice { get; set; }
        public decimal Amount { get; set; }
        public decimal CGSTpercent { get; set; }
        /// <summary>
        /// Each tax amount is stored, not computed from its percent; for example, nothing here
        /// turns CGSTpercent 9 on Amount 1000 into a CGSTAmt of 90.
        /// </summary>
        public decimal CGSTAmt { get; set; }
        public decimal SGSTpercent { get; set; }
        public decimal SGSTAmt { get; set; }
        public decimal IGSTpercent { get; set; }
        public decimal IGSTAmt { get; set; }
    }
}
