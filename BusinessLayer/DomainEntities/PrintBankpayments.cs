/*
 * Holds the fields of one bank payment record, and every field is a string, including the date and
 * the amount.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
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
        /// <summary>
        /// The amount is a string, so any total has to parse each value first.
        /// </summary>
        public string amount { get; set; }
        public string submittedby { get; set; }
        public string Payto { get; set; }
    }
}
