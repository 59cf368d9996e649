/*
 * Holds the inputs for a ledger report (financial year, date range and ledger), the year and
 * ledger option lists, and the report lines. Each LedgerReportDetails line keeps Debit and Credit
 * as decimals but Balance as a string, so a running balance has to be formatted before it is
 * stored here.
 */
using System.Collections.Generic;
using System.Web;
using LanroMex.Models.Ledger;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.ReportParameters
{
    public class LedgerReport
    {
        [Display(Name = "Year")]
        public string Year { get; set; }

        [Display(Name = "From Date")]
        public string FromDate { get; set; }

        [Display(Name = "To Date")]
        public string ToDate { get; set; }


        [Display(Name = "Ledger Name")]
        public string LedgerName { get; set; }

        public List<Years> FnyearsList { get; set; }

        public List<LedgerCreation> LedgerList { get; set; }

        public List<LedgerReportDetails> LedgerReportData { get; set; }

        /// <summary>
        /// The ledger's type name and numeric ids are carried alongside the chosen ledger name.
        /// </summary>
        public string LedgerTypeName { get; set; }

        public int LedgerTypeId { get; set; }

        public int LedgerId { get; set; }
    }

    public class LedgerReportDetails
    {
        public string Id { get; set; }

        public string Date { get; set; }

        public string Particular { get; set; }

        public string VoucherNo { get; set; }

        public decimal Debit { get; set; }

        public decimal Credit { get; set; }

        public string Balance { get; set; }

        public string Description { get; set; }
    }
}
