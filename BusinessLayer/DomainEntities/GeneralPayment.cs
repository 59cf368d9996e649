/*
 * Holds one general payment with its code selections, payment mode, bank, approval fields and
 * display names. Its transaction date and amount are strings. It also carries five lists of lookup
 * entries, which stay null until assigned because the properties have no logic.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class GeneralPayment
    {
        public string CCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDcaCode { get; set; }
        public string Name { get; set; }
        public string BankId { get; set; }
        public string ModeofPay { get; set; }
        public string Number { get; set; }
        public string TransactionDate { get; set; }
        public string TransactionAmount { get; set; }
        public string Remarks { get; set; }
        public string Createdby { get; set; }
        /// <summary>
        /// BankTransactionId and chequeid are ints, so an unset value reads as zero rather than
        /// null.
        /// </summary>
        public int BankTransactionId { get; set; }
        public string BankTransactionRefNo { get; set; }
        public string Action { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public int Roleid { get; set; }
        /// <summary>
        /// OldAmount is a decimal while TransactionAmount is a string. Comparing the old and new
        /// amounts requires parsing the string first.
        /// </summary>
        public decimal OldAmount { get; set; }
        public string Bank { get; set; }
        public List<CostCenter> GenPayCCList { get; set; }
        public List<DCA> GenPayDcaList { get; set; }
        public List<SubDCA> GenPaySubDcaList { get; set; }
        public List<BankDetails> BankNamesList { get; set; }
        public List<PayMode> GenPayModeList { get; set; }
        public int MOID { get; set; }
        public string CCCodename { get; set; }
        public string DCACodename { get; set; }
        public int chequeid { get; set; }
        public string SubDcaname { get; set; }
    }
}
