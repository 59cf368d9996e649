/*
 * Holds one cash transfer from one cost centre to another, with the balance, amount, date, voucher
 * and approval fields and the lists used to choose the cost centres.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CCCashTransfer
    {
        /// <summary>
        /// SessionCCBalance is a decimal, while CCBalance, CCTransferAmount and CCAmount are
        /// strings, so any comparison needs parsing.
        /// </summary>
        public decimal SessionCCBalance { get; set; }
        public String CashTransferCCCode { get; set; }
        public String OtherCash_CCCode { get; set; }
        public String CCBalance { get; set; }
        /// <summary>
        /// CCTransferDate defaults to DateTime.MinValue when unset.
        /// </summary>
        public DateTime CCTransferDate { get; set; }
        public String CCTransferRemarks { get; set; }
        public String CCTransferAmount { get; set; }
        public List<CashtransferCostCenter> CashtransferCostCenter { get; set; }
        public List<AccountantCostCenter> AccountantCostCenter { get; set; }
        public String GPSessionCCCode { get; set; }
        public String ApprovalStatus { get; set; }
        public Int32 Id { get; set; }
        public String CCAmount { get; set; }
        public Int32 RoleID { get; set; }
        public string Createdby { get; set; }
        public string Voucherno { get; set; }
        public String PaidAgainstCCCode { get; set; }
        public String CCCodename { get; set; }
        public Int32 UID { get; set; }
        /// <summary>
        /// SelfCCCodename and OtherCCCodename are separate from CCCodename; none is derived from
        /// another.
        /// </summary>
        public String SelfCCCodename { get; set; }
        public String OtherCCCodename { get; set; }
    }
}
