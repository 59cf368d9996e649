/*
 * Holds one refund entry together with the lists that fill its choice fields, as settable
 * properties with no logic. CC, DCA and Sub-DCA codes come in three parallel sets: Refund_CC_Code
 * and its siblings, the ...CodeVal copies, and the ...CodeValINT copies. RefIntCC, RefIntDCA and
 * RefIntSDCA form a further set with their own RefIntAmount. Each set is assigned on its own, and
 * nothing here keeps the sets in step.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Refund
    {
        public string Date { get; set; }
        public string paymentcategory { get; set; }
        public string RefundType { get; set; }
        public string Fdrno { get; set; }
        public string Refund_CC_Code { get; set; }
        public string Refund_DCA_Code { get; set; }
        public string Refund_Sub_DCA_Code { get; set; }
        /// <summary>
        /// This is a decimal that defaults to 0, as is Refund_final_Amount, whereas CCAmount is a
        /// string.
        /// </summary>
        public decimal Amount { get; set; }
        public string Refund_Name { get; set; }
        public string Bank { get; set; }
        public string Mode_of_Pay { get; set; }
        public string Refund_No { get; set; }
        /// <summary>
        /// This is a DateTime, so an unset value is DateTime.MinValue, while Date above is a
        /// string.
        /// </summary>
        public DateTime Refpayment_Date { get; set; }
        public string Remarks { get; set; }
        public decimal Refund_final_Amount { get; set; }
        public List<Refund_PaymentCategory> RefundPaymentCategory { get; set; }
        public List<Refund_Type> RefundTypes { get; set; }
        public List<CashpaymentCostCenter> RefundCcCodesList { get; set; }
        public List<DCA> RefundDcaCodesList { get; set; }
        public List<SubDCA> RefundSdcaCodesList { get; set; }
        public List<Refund_PayMode> RefundPayModeList { get; set; }
        public List<BankDetails> RefundBanksList { get; set; }
        public string RefIntCC { get; set; }
        public string RefIntDCA { get; set; }
        public string RefIntSDCA { get; set; }
        public decimal RefIntAmount { get; set; }
        /// <summary>
        /// RefCreatedby and Createdby below are separate properties; setting one leaves the other
        /// unchanged.
        /// </summary>
        public string RefCreatedby { get; set; }
        public string ApprovalStatus { get; set; }
        public int Id { get; set; }
        public string CCAmount { get; set; }
        public int RoleID { get; set; }
        public string Createdby { get; set; }
        public string Refno { get; set; }
        public string PaidAgainstCCCode { get; set; }
        public string Status { get; set; }
        public string Refund_CC_CodeVal { get; set; }
        public string Refund_DCA_CodeVal { get; set; }
        public string Refund_Sub_DCA_CodeVal { get; set; }
        public string Refund_CC_CodeValINT { get; set; }
        public string Refund_DCA_CodeValINT { get; set; }
        public string Refund_Sub_DCA_CodeValINT { get; set; }
        public int BankID { get; set; }
        public List<RefundpaymentType> RefundTransactionType { get; set; }
    }
}
