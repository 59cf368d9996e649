/*
 * Holds two bool flags, both false by default, and a UserCClist of CostCenter that stays null
 * until assigned; SPPOInvoicePayment keeps one as payIntialData.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class PaymentAccess
    {
        public bool BankAccess { get; set; }
        public bool CashAccess { get; set; }
        public List<CostCenter> UserCClist { get; set; }
    }
}
