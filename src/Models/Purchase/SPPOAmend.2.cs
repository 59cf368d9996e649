/*
 * Loan and agency code/description pairs, which SPPOInvoicePayment holds in lists as TLLoanlist
 * and TLAgencylist.
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace LanroMex.Models.Purchase
{
    public class TLLoans
    {
        public string Loanno { get; set; }
        public string LoannoDesc { get; set; }
    }
    public class TLAgency
    {
        public string Agencycode { get; set; }
        public string AgencyDesc { get; set; }
    }
}
