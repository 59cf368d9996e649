/*
 * Carries one advance-payment entry: the client, cost centre and PO it is against, and the bank
 * transaction that pays it. It also holds tax and deduction values and the lookup lists used to
 * choose them. Every member is a settable property with no logic.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AdvancePayment
    {
        public string Client { get; set; }
        public string SubClient { get; set; }
        public string CCCode { get; set; }
        public string PONo { get; set; }
        /// <summary>
        /// RequestDate and TransactionDate are strings, so any date comparison needs parsing by the
        /// caller.
        /// </summary>
        public string RequestDate { get; set; }
        public string RANo { get; set; }
        /// <summary>
        /// BasicValue, InvTotalValue and Amount are independent decimals; none is computed from the
        /// others here.
        /// </summary>
        public decimal BasicValue { get; set; }
        public decimal InvTotalValue { get; set; }
        public Int32 PaytypeId { get; set; }
        public Int32 BankId { get; set; }
        public string TransactionDate { get; set; }
        public string Number { get; set; }
        public decimal Amount { get; set; }
        public string Createdby { get; set; }
        public string Remarks { get; set; }
        public Int32 BankTransactionId { get; set; }
        public string BankTransactionRefNo { get; set; }
        public string Action { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public Int32 Roleid { get; set; }
        public string Bank { get; set; }
        /// <summary>
        /// The Tax* and Ded* members are single strings, separate from the typed AdvPayTaxes and
        /// Deductionlist lists; this class does not convert between the two forms.
        /// </summary>
        public string Taxtypes { get; set; }
        public string Taxdcas { get; set; }
        public string Taxsdcas { get; set; }
        public string Taxnos { get; set; }
        public string Taxamounts { get; set; }
        public string DedCcs { get; set; }
        public string DedDcas { get; set; }
        public string DedSubdcas { get; set; }
        public string DedAmounts { get; set; }
        public string OldDeductionids { get; set; }
        /// <summary>
        /// Each list property is null until assigned.
        /// </summary>
        public List<Client> AdvClientList { get; set; }
        public List<SubClient> AdvsubClientList { get; set; }
        public List<CostCenter> AdvCCList { get; set; }
        public List<ClientPO> AdvPOList { get; set; }
        public List<BankDetails> BankNamesList { get; set; }
        public List<ClientTaxes> AdvPayTaxes { get; set; }
        public Int32 MOID { get; set; }
        public string CCName { get; set; }
        public List<ClientDeductions> Deductionlist { get; set; }
    }
}
