/*
 * Holds one refund in flat form with no option lists: codes and amounts, the RefInt set with
 * RefIntAmount, payee and bank details, and approval fields. Both PaymentDate and Date are strings
 * here, whereas Refund.Refpayment_Date is a DateTime.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class RefundDetails
    {
        public string Refno { get; set; }
        public string Date { get; set; }
        public string paymentcategory { get; set; }
        public string RefundType { get; set; }
        public string Refund_CC_Code { get; set; }
        public string Refund_DCA_Code { get; set; }
        public string Refund_Sub_DCA_Code { get; set; }
        /// <summary>
        /// RefAmount and Amount below are two separate decimals, and nothing in this class ties one
        /// to the other.
        /// </summary>
        public decimal RefAmount { get; set; }
        public string RefIntCC { get; set; }
        public string RefIntDCA { get; set; }
        public string RefIntSDCA { get; set; }
        public decimal RefIntAmount { get; set; }
        public string Name { get; set; }
        public string Bank { get; set; }
        public string ModeofPay { get; set; }
        public string No { get; set; }
        public string PaymentDate { get; set; }
        public string Remarks { get; set; }
        public decimal Amount { get; set; }
        public string Approvalstatus { get; set; }
        public string ApprovalRemarks { get; set; }
        public int RoleID { get; set; }
        public string Createdby { get; set; }
        public string Status { get; set; }
        public int MOID { get; set; }
    }
}
