using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class PurchaseBusinessLayer
    {
        public List<TLLoans> GetTermloanForPayment()
        {
            throw new NotImplementedException();
        }

        public List<TLAgency> GetAgencybyTermloan(string loanno)
        {
            throw new NotImplementedException();
        }

        public string SaveInvThirdPartyPayment(SPPOInvoicePayment invoicePayment)
        {
            throw new NotImplementedException();
        }

    }
}
