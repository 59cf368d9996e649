/*
 * Holds one flat miscellaneous record: reference, invoice date, client and sub-client, and the
 * MiscInt CC, DCA, SubDCA and decimal amount. It also holds the MiscDed CC, DCA, SubDCA and
 * decimal amount, a name, bank, pay mode, number, payment date, remarks, a string Amount, and
 * approval fields.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class MiscDetails
    {
        public string Refno { get; set; }
        public string InvoiceDate { get; set; }
        public string clientid { get; set; }
        public string Subclient { get; set; }
        public string MiscIntCCCode { get; set; }
        public string MiscIntDCACode { get; set; }
        public string MiscIntSubDCACode { get; set; }
        public decimal MiscIntAmount { get; set; }
        public string MiscDedCCCode { get; set; }
        public string MiscDedDCACode { get; set; }
        public string MiscDedSubDCACode { get; set; }
        public decimal MiscDedAmount { get; set; }
        public string Name { get; set; }
        public string Bank { get; set; }
        public string ModeofPay { get; set; }
        public string No { get; set; }
        public string PaymentDate { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// Amount is a string while MiscIntAmount and MiscDedAmount are decimals, so any arithmetic
        /// on Amount needs parsing first.
        /// </summary>
        public string Amount { get; set; }
        public string Approvalstatus { get; set; }
        public string ApprovalRemarks { get; set; }
        public int RoleID { get; set; }
        public string Createdby { get; set; }
        public string Status { get; set; }
        public int MOID { get; set; }
    }
}
