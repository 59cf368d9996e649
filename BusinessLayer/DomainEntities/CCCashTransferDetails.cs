/*
 * Holds a stored cost-centre cash transfer as display strings with its approval fields.
 */
using System;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CCCashTransferDetails
    {
        public String Voucherno { get; set; }
        public String SelfCCCode { get; set; }
        public String PaidAgainstCCCode { get; set; }
        public String InvoiceDate { get; set; }
        public String PaymentDate { get; set; }
        public String Remarks { get; set; }
        public String Amount { get; set; }
        /// <summary>
        /// Approvalstatus and ApprovalStatus differ only in case and are two distinct properties in
        /// C#, so readers and writers must use the same one.
        /// </summary>
        public String Approvalstatus { get; set; }
        public String ApprovalRemarks { get; set; }
        public Int32 RoleID { get; set; }
        public String Createdby { get; set; }
        public String ApprovalStatus { get; set; }
        public Int32 MOID { get; set; }
        public String CCCodename { get; set; }
        public String SelfCCCodename { get; set; }
        public String OtherCCCodename { get; set; }
        public Int32 UID { get; set; }
    }
}
