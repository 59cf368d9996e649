/*
 * Type and TypeDesc string pair; SupplierPO.PaymentTypelist holds a list of these.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class POPayType
    {
        public string Type { get; set; }
        public string TypeDesc { get; set; }
    }
}
