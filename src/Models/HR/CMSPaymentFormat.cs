/*
 * Shapes a bulk payment sheet. The outer model carries the chosen effective month and year, the
 * option lists those choices come from, and the payment rows for that period. Each detail row is
 * flat text, and its Display names read as column headings, including the accepted payment mode
 * codes and the date pattern.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.HR
{
    public class CMSPaymentFormat
    {
        [Display(Name = "Effective Month")]
        public string EffectiveMonth { get; set; }

        [Display(Name = "Year")]
        public string Year { get; set; }

        /// <summary>
        /// CMSMonth offers only a name string, so EffectiveMonth holds that text rather than a
        /// month number.
        /// </summary>
        public List<CMSMonth> monthlst { get; set; }

        public List<Years> yearlst { get; set; }

        /// <summary>
        /// Like the two option lists, this is null until assigned, so code reading the rows must
        /// check it before iterating.
        /// </summary>
        public List<CMSReportDetails> CMSReportData { get; set; }
    }

    public class CMSMonth
    {
        public string name { get; set; }
    }

    public class CMSReportDetails
    {
        [Display(Name = "Debit A/c No")]
        public string DebitAcNo { get; set; }

        [Display(Name = "Beneficiary a/c No")]
        public string BeneficiaryAcNo { get; set; }

        [Display(Name = "Beneficiary Name")]
        public string BeneficiaryName { get; set; }

        /// <summary>
        /// Amount is text, so whatever number formatting was used when the row was filled is kept
        /// as is, and no arithmetic happens here.
        /// </summary>
        [Display(Name = "Amount")]
        public string Amount { get; set; }

        [Display(Name = "Payment Mode (I=FT, N=NEFT, R=RTGS)")]
        public string PaymentMode { get; set; }

        [Display(Name = "Date(DD-MMM-YYYY)")]
        public string Date { get; set; }

        [Display(Name = "IFSC")]
        public string IFSC { get; set; }

        [Display(Name = "Payable Location")]
        public string PayableLocation { get; set; }

        [Display(Name = "Print Location")]
        public string PrintLocation { get; set; }

        [Display(Name = "Beneficiary Mobile")]
        public string BeneficiaryMobile { get; set; }

        [Display(Name = "Beneficiary Email")]
        public string BeneficiaryEmail { get; set; }

        [Display(Name = "Beneficiary Address 1")]
        public string BeneficiaryAddress1 { get; set; }

        [Display(Name = "Beneficiary Address 2")]
        public string BeneficiaryAddress2 { get; set; }

        [Display(Name = "Beneficiary Address 3")]
        public string BeneficiaryAddress3 { get; set; }

        [Display(Name = "Beneficiary Address 4")]
        public string BeneficiaryAddress4 { get; set; }

        [Display(Name = "Additional details 1")]
        public string Additionaldetails1 { get; set; }

        [Display(Name = "Additional details 2")]
        public string Additionaldetails2 { get; set; }

        [Display(Name = "Additional details 3")]
        public string Additionaldetails3 { get; set; }

        [Display(Name = "Additional details 4")]
        public string Additionaldetails4 { get; set; }

        [Display(Name = "Additional details 5")]
        public string Additionaldetails5 { get; set; }

        [Display(Name = "Remarks")]
        public string Remarks { get; set; }
    }
}
