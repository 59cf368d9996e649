/*
 * Records one transaction's date as a string and its amount as a decimal.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class AdvanceTransaction
    {
        public string TransactionDate { get; set; }
        public decimal Amount { get; set; }
    }
}
