/*
 * Two flat, all-string records for printing: PrintBankpayments for a bank payment line and
 * PrintCashVoucher for a cash voucher. Because every field is a string, values such as amount and
 * dates are printed as given, with no formatting or arithmetic done here.
 */
using System.Web;

namespace LanroMex.Models
{
    public class PrintBankpayments
    {
        public string Tranno { get; set; }
        public string paymentdate { get; set; }
        public string CCCode { get; set; }

        public string DCACode { get; set; }
        public string SubDca { get; set; }
        public string modeofpay { get; set; }
        public string BankName { get; set; }
        public string no { get; set; }
        public string Remarks { get; set; }
        public string amount { get; set; }
        public string submittedby { get; set; }
        public string Payto { get; set; }
    }
    /// <summary>
    /// Carries DCACode and SubDca like the bank record, but adds Vendor and Rupees.
    /// </summary>
    public class PrintCashVoucher
    {
        public string Date { get; set; }
        public string VRNo { get; set; }
        public string CCCode { get; set; }

        public string Vendor { get; set; }
        public string SubDca { get; set; }
        public string DCACode { get; set; }

        public string Payto { get; set; }

        public string Remarks { get; set; }
        public string amount { get; set; }
        public string Rupees { get; set; }
    }
}
