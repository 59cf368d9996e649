/*
 * Holds the fields of one cash voucher as strings, with a separate Rupees string next to amount.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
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
        /// <summary>
        /// amount and Rupees are independent strings; nothing here keeps them consistent.
        /// </summary>
        public string amount { get; set; }
        public string Rupees { get; set; }
    }
}
