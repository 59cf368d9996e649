/*
 * Carries a bank statement screen's filter inputs (bank, date range, search mode), the fields of
 * one statement row, and the option lists for its drop-downs. Every value, including amounts and
 * dates, is a string, so any sorting or arithmetic must parse it first.
 */
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Purchase
{
    public class BankStatement
    {
        [Display (Name = "Bank Name")]
        public string Bankname { get; set; }
        
        [Display (Name = "From Date")]
         public string FromDate { get; set; }
         
        [Display (Name = "To Date")]
        public string ToDate { get; set; }

        public string Date { get; set; }
         
        public string TranNo { get; set; }

        public string CCCode { get; set; }

        public string DCACode { get; set; }
         
        public string No { get; set; }
                  
        public string Deposit { get; set; }

        public string WithDraw { get; set; }
        
        public string Balance { get; set; }
        
        public string Name { get; set; }

        /// <summary>
        /// BankList and SearchOptionlist supply the Bank Name and Search By choices and stay null
        /// until assigned.
        /// </summary>
        public List<Banks> BankList { get; set; }

        [Display(Name = "Search By")]
        public string ReportSearchby { get; set; }


        public List<ReportSearchOption> SearchOptionlist { get; set; }
    }

    /// <summary>
    /// Pairs an identifier with a display value for one entry of BankList.
    /// </summary>
    public class Banks
    {
        public string Bankid { get; set; }
        public string BankVal { get; set; }
    }
}
