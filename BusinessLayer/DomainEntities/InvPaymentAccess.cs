/*
 * Holds two bool flags for bank and cash access, plus a UserCCList of CostCenter entries.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class InvPaymentAccess
    {
        public bool BankAccess { get; set; }
        public bool CashAccess { get; set; }
        public List<CostCenter> UserCCList { get; set; }
    }
}
