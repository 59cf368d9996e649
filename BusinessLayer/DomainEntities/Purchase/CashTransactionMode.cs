/*
 * Pairs a cash payment mode id string with its name string.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class CashTransactionMode
    {
        public string GICashPaymentModeid { get; set; }
        public string GICashPaymentModeName { get; set; }
    }
}
