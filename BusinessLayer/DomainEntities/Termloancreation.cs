/*
 * Holds one term loan's set-up values with the lists for loan type, agency, bank, pay mode and EMI
 * choices. Dates come both as DateTime properties (LoanAppliedDate, Installmentstartdate,
 * InstallmentEndDate, Bankdate) and as strings (Appdate, Istartdate, Ienddate, Bkdate), and
 * nothing here keeps the two forms in step. Unset DateTime values read as DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Termloancreation
    {
        public string LoanType { get; set; }
        public string LoanNo { get; set; }
        public string AgencyNo { get; set; }
        public DateTime LoanAppliedDate { get; set; }
        public string DisbursalAmt { get; set; }
        public string ProcessingAmt { get; set; }
        /// <summary>
        /// TotalAmt is its own string and is not worked out from DisbursalAmt and ProcessingAmt
        /// anywhere in this class.
        /// </summary>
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
        public string Appstatus { get; set; }
        public string AppRemarks { get; set; }
        public string Emitype { get; set; }
        public List<EMICount> Emis { get; set; }
        public string Emifrequency { get; set; }
    }
}
