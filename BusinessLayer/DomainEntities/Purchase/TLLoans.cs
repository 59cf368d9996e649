/*
 * Loanno and LoannoDesc string pair; SPPOInvoicePayment.TLLoanlist holds a list of these.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class TLLoans
    {
        public string Loanno { get; set; }
        public string LoannoDesc { get; set; }
    }
}
