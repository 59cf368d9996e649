/*
 * Holds one indent-list row of a supplier PO: item codes, names and units as strings, with every
 * price, quantity and amount as a decimal. SupplierPO.PODataList holds these.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class POQuantityData
    {
        public int IndentListId { get; set; }
        public string itemcode { get; set; }
        public string itemname { get; set; }
        public string specification { get; set; }
        public string dcacode { get; set; }
        public string subdcacode { get; set; }
        public decimal basicprice { get; set; }
        public string units { get; set; }
        /// <summary>
        /// quantity and Requestedqty are separate values; nothing here keeps them equal or bounds
        /// one by the other.
        /// </summary>
        public decimal quantity { get; set; }
        public decimal Requestedqty { get; set; }
        public decimal QuotedPrice { get; set; }
        public decimal NewBasicprice { get; set; }
        public decimal Amount { get; set; }
    }
}
