/*
 * Holds report filter values, PaindAgainstCCCode, Day, Month and Year, each next to a list of
 * candidates. Day is an int while Month and Year are strings, and the lists stay null until
 * assigned.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models
{
    public class ReportFilters
    {
        public string PaindAgainstCCCode { get; set; }

        public int Day { get; set; }
        public string Month { get; set; }
        public string Year { get; set; }

        public List<CostCenter> CashVocherPaidAgainstCClist { get; set; }
        public List<Days> CashVoucherDaysList { get; set; }
        public List<Months> CashVoucherMonthsList { get; set; }
        public List<Years> CashVoucherYearsList { get; set; }
    }
}
