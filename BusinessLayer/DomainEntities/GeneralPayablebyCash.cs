/*
 * Carries one cash payable entry along with related lists: lookup entries, month and year choices,
 * and verification selections. It also holds scalar fields for the entry, its approval state and
 * its identifiers. Every member is an auto-property with no logic. Strings and lists start null
 * and ints start at zero until a caller sets them. Both DateTime fields start at
 * DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class GeneralPayablebyCash
    {
        public string GPCash_TransactionMode { get; set; }
        public string GPCash_CCCode { get; set; }
        public string OtherCash_CCCode { get; set; }
        public string GPCash_InvoiceNo { get; set; }
        /// <summary>
        /// Unlike the string dates in GeneralPayablebyCashDetails, these are DateTime values. An
        /// unset date therefore reads as DateTime.MinValue, never as null.
        /// </summary>
        public DateTime GPCash_Date { get; set; }
        public DateTime GPCash_PaidDate { get; set; }
        public string GPCash_DCACode { get; set; }
        public string GPCash_SDCACode { get; set; }
        public string GPCash_Name { get; set; }
        public string GPCash_Remarks { get; set; }
        /// <summary>
        /// The amount is text rather than a number, and CCAmount and SelfCCBalance are text too.
        /// Any arithmetic or range check on them depends on the caller parsing the string first.
        /// </summary>
        public string GPCash_Amount { get; set; }
        public List<GICash_TransactionMode> GICashTransactionmode { get; set; }
        public List<CashpaymentCostCenter> GICashCostCenter { get; set; }
        public List<AccountantCostCenter> AccountantCostCenter { get; set; }
        public List<GICash_AccountHead> GICashAccountHead { get; set; }
        public List<GICash_SubAccountHead> GICashSubAccountHead { get; set; }
        public string GPSessionCCCode { get; set; }
        public string ApprovalStatus { get; set; }
        public int Id { get; set; }
        public string CCAmount { get; set; }
        public int RoleID { get; set; }
        public string Createdby { get; set; }
        public string Voucherno { get; set; }
        public string PaidAgainstCCCode { get; set; }
        public int UID { get; set; }
        public string SelfCCBalance { get; set; }
        public List<Month> monthlst { get; set; }
        public List<Years> yearlst { get; set; }
        public string EffectiveMonth { get; set; }
        public string Year { get; set; }
        public string VerifyCCCode { get; set; }
        public string VerifyDCA { get; set; }
        public List<VerifyCostCenter> VerifyCostCenter { get; set; }
        public List<VerifyAccountHead> VerifyAccountHead { get; set; }
        public int CID { get; set; }
    }
}
