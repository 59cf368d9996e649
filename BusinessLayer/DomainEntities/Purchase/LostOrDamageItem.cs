/*
 * Holds one item row of a lost or damaged report: codes, names, units and quantities as strings,
 * and a decimal Amount.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class LostOrDamageItem
    {
        public int id { get; set; }
        public string itemcode { get; set; }
        public string itemname { get; set; }
        public string specification { get; set; }
        public string dcacode { get; set; }
        public string subdcacode { get; set; }
        public string units { get; set; }
        /// <summary>
        /// quantity, avlqty, Lost and Damaged are strings; nothing here checks that they add up or
        /// fit within avlqty.
        /// </summary>
        public string quantity { get; set; }
        public string ReportType { get; set; }
        public string avlqty { get; set; }
        public string CCCode { get; set; }
        public string Lost { get; set; }
        public string Damaged { get; set; }
        /// <summary>
        /// Amount is a decimal that defaults to zero.
        /// </summary>
        public decimal Amount { get; set; }
        public string itemstatus { get; set; }
        public string Remarks { get; set; }
    }
}
