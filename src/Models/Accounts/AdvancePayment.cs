/*
 * Carries one advance payment request for a client purchase order between views and controller
 * code. It holds the identifying codes, the amount and bank transaction fields, workflow fields
 * such as Action, Status and ApprovalNote, and the option lists a form binds to. It holds data
 * only: no member computes or checks anything, so every rule on these values lives in the code
 * that fills and reads it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Accounts
{
    /// <summary>
    /// Lists start as null, and decimals and Int32 ids start as zero, until a caller assigns them,
    /// so views that loop over a list must handle null.
    /// </summary>
    public class AdvancePayment
    {
        [Display(Name = "Client Name")]
        public string Client { get; set; }

        [Display(Name = "Sub Client Name")]
        public string SubClient { get; set; }

        [Display(Name = "Cost Center")]
        public string CCCode { get; set; }

        [Display(Name = "Purchase Order No")]
        public string PONo { get; set; }

        [Display(Name = "Advance Requested Date")]
        public string RequestDate { get; set; }

        [Display(Name = "RA Number")]
        public string RANo { get; set; }

        /// <summary>
        /// BasicValue and InvTotalValue are kept apart; nothing here derives one from the other.
        /// </summary>
        [Display(Name = "Basic Value")]
        public decimal BasicValue { get; set; }

        public decimal InvTotalValue { get; set; }

        public Int32 PaytypeId { get; set; }

        /// <summary>
        /// BankId is an integer key while Bank holds text, and the label here applies only to
        /// BankId.
        /// </summary>
        [Display(Name = "Bank Name")]
        public Int32 BankId { get; set; }

        [Display(Name = "Transaction Date")]
        public string TransactionDate { get; set; }

        [Display(Name = "Number")]
        public string Number { get; set; }

        [Display(Name = "Amount")]
        public decimal Amount { get; set; }
        
        public string Createdby { get; set; }
        
        [Display(Name = "Remarks")]
        public string Remarks { get; set; }
        
        public Int32 BankTransactionId { get; set; }
        
        public string BankTransactionRefNo { get; set; }
        
        public string Action { get; set; }
        
        public string Status { get; set; }
        
        public string ApprovalNote { get; set; }

        public Int32 Roleid { get; set; }

        public string Bank { get; set; }

        /// <summary>
        /// Tax and deduction details travel as plain strings, separate from the AdvPayTaxes and
        /// Deductionlist collections, and nothing in this class relates the two forms.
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
