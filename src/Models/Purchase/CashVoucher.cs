/*
 * Holds the cost-center and date-range filters for a cash voucher listing, the options for its
 * cost-center selector, and the fields of one voucher row. Amounts and dates are strings, so
 * callers parse them before comparing or summing.
 */
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Purchase
{
    public class CashVoucher
    {
        [Display(Name = "Cost Center")]
        public string CCCode { get; set; }

        [Display(Name = "From Date")]
        public string FromDate { get; set; }

        [Display(Name = "To Date")]
        public string ToDate { get; set; }

        public List<CVCCCodes> CashVoucherCCList { get; set; }

        public string VoucherCode { get; set; }

        public string VoucherDate { get; set; }

        public string VoucherPaidDate { get; set; }

        public string Remarks { get; set; }

        public string FromCC { get; set; }

        public string ToCC { get; set; }

        public string Amount { get; set; }

        public string Status { get; set; }

        public string Rid { get; set; }
    }

    /// <summary>
    /// Identifier and display value for one entry of CashVoucherCCList.
    /// </summary>
    public class CVCCCodes
    {
        public string CCid { get; set; }
        public string CCVal { get; set; }
    }
}
