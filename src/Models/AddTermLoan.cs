/*
 * Holds two form models and their lookup types. AddTermLoan carries an agency's identity, nature
 * group, group and subgroup, the audit fields and the same closing block as AddCostCenter.
 * Termloancreation carries one loan's type, agency, amounts, dates, installment plan, bank and
 * payment details, along with the lists that fill its choices. The last four classes are
 * two-string value/label pairs for those lists.
 */
using System;
using System.Collections.Generic;
using System.Web;

using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models
{
    public class AddTermLoan
    {

        /// <summary>
        /// Only ID is numeric; AgencyId, NatureGroupId, GroupId and SubGroupId are strings, each
        /// paired with a name field.
        /// </summary>
        public int ID { get; set; }
        public string AgencyId { get; set; }
        [Display(Name = "Agency Name")]
        public string AgencyName { get; set; }
        [Display(Name = "Agency Address")]
        public string AgencyAddress { get; set; }
        public string NatureGroupId { get; set; }
        public string NatureGroupName { get; set; }
        public string AgencyStatus { get; set; }
        public string GroupId { get; set; }
        public string GroupName { get; set; }
        public string SubGroupId { get; set; }
        public string SubGroupName { get; set; }
        public string CloseStatus { get; set; }

        public string Createdby { get; set; }
        public string Action { get; set; }
        public int RoleId { get; set; }
        public int MOID { get; set; }
        public string Status { get; set; }

        public string RemarksNote { get; set; }

        public string CheckUpdationType { get; set; }
        public int CloseNotificationExist { get; set; }
        public int CloseDatePassed { get; set; }
        public DateTime ClosingDate { get; set; }
        public string CloseRemarks { get; set; }
        public string CloseLevelAccess { get; set; }
        public int CurrentRoleLevel { get; set; }
        public int CloseMinRoleLevel { get; set; }
        public int CloseMaxRoleLevel { get; set; }
        public List<CloseVerificationPending> lstAgencyPending { get; set; }

        public string AgencyAPRStatus { get; set; }
        
    }
    public class Termloancreation
    {
        
        public string LoanType { get; set; }
        public string LoanNo { get; set; }
        public string AgencyNo { get; set;}
        /// <summary>
        /// The class also has string date fields further down; these DateTime fields stay
        /// DateTime.MinValue when nothing is bound.
        /// </summary>
        public DateTime LoanAppliedDate { get; set; }
        /// <summary>
        /// Amounts, installment count and rate are strings, so nothing here enforces a number; for
        /// example, TotalAmt is not computed from DisbursalAmt and ProcessingAmt by this class.
        /// </summary>
        public string DisbursalAmt { get; set; }
        public string ProcessingAmt { get; set; }
        public string TotalAmt { get; set; }
        public DateTime Installmentstartdate { get; set; }
        public DateTime InstallmentEndDate { get; set; }
        public string InstallmentNos { get; set; }
        public string IntrestRate { get; set; }
        public string Loanpurpose { get; set; }
        public string BankName { get; set; }
        public DateTime Bankdate { get; set; }
        public string Modeofpay { get; set; }
        public string Instrumentno { get; set; }
        /// <summary>
        /// Laontypes, AgencyCodes, Transfer_BanksList, TranPayMode and Emis are never created here
        /// and are null until assigned.
        /// </summary>
        public List<LoanMode> Laontypes { get; set; }
        public List<AgencyCode> AgencyCodes { get; set; }
        public List<BankDetails> Transfer_BanksList { get; set; }

        public List<TLPaymentMode> TranPayMode { get; set; }

        public int RoleId { get; set; }
        public string Createdby { get; set; }
        public int Termloanid { get; set; }
        public string Appdate { get; set; }
        public string Istartdate { get; set; }
        public string Ienddate { get; set; }
        public string Bkdate { get; set; }
        public string Status { get; set; }
        public int MOID { get; set; }

        public string Appstatus  { get; set; }
        public string AppRemarks { get; set; }
        /// <summary>
        /// Only Emitype has a Display name in this class, so it alone gets a custom label; the
        /// other fields show their property names.
        /// </summary>
        [Display(Name = "Installment Type")]
        public string Emitype { get; set; }
        public List<EMICount> Emis { get; set; }
        public string Emifrequency { get; set; }

    }
    public class EMICount
    {
        public string emiid { get; set; }
        public string emivalue { get; set; }
    }
    public class LoanMode
    {
        public string loanttypeid { get; set; }
        public string loantypeName { get; set; }
    }
    public class AgencyCode
    {
        public string Agencycode { get; set; }
        public string AgencyName { get; set; }
    }
    public class TLPaymentMode
    {
        public string Mode { get; set; }
        public string Mode_Desc { get; set; }
    }
}
