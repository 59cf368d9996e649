/*
 * Defines the input and row shapes for an accrued interest report. AccruedInterest holds the date
 * range, cost centre and rate. AccruedData holds received, paid and interest figures for each cost
 * centre and date. AccruedDateData groups one date's cash and bank totals with its
 * DateTransactions rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models.ReportParameters
{
    public class AccruedInterest
    {
        /// <summary>
        /// FromDate and ToDate are strings, so parsing and format checks fall to the code that
        /// reads them.
        /// </summary>
        [Display(Name = "From Date")]
        public string FromDate { get; set; }

        [Display(Name = "To Date")]
        public string ToDate { get; set; }

        [Display(Name = "CostCenter")]
        public string CostCenter { get; set; }

        /// <summary>
        /// InterestRate is a decimal while the row figures are doubles, so C# needs an explicit
        /// cast to combine them.
        /// </summary>
        public decimal InterestRate { get; set; }
        public List<CostCenter> CCCodesList { get; set; }
    }

    public class AccruedData
    {
        public string CCCode { get; set; }
        public string date { get; set; }
        /// <summary>
        /// Fields such as cumrec and incf are plain doubles, and this class enforces no rule
        /// between them.
        /// </summary>
        public double netrecieved { get; set; }
        public double cumrec { get; set; }
        public double netpaid { get; set; }
        public double Cupaidamount { get; set; }
        public double paidAmount { get; set; }
        public double cumpaid { get; set; }
        public double cashstatus { get; set; }
        public double incf { get; set; }
        public double NewAccumulatedInterst { get; set; }
    }

    public class AccruedDateData
    {
        public string CCCode { get; set; }
        public string Date { get; set; }
        public double CashTotal { get; set; }
        public double BankTotal { get; set; }
        /// <summary>
        /// CashBankTotal is stored, not computed from CashTotal and BankTotal, so it matches them
        /// only if the code filling it keeps them in step.
        /// </summary>
        public double CashBankTotal { get; set; }
        public List<DateTransactions> DateTransactionsList { get; set; }
    }
    public class DateTransactions
    {
        public string InvoiceDate { get; set; }
        public string PaidDate { get; set; }
        public string TransactionFrom { get; set; }
        public string DCA { get; set; }
        public string SubDCA { get; set; }
        public string ITHead { get; set; }
        public string Description { get; set; }
        public double Cash { get; set; }
        public double Bank { get; set; }
        /// <summary>
        /// TotalExpense is also stored, not derived from Cash and Bank.
        /// </summary>
        public double TotalExpense { get; set; }
    }
}
