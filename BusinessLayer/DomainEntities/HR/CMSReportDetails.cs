/*
 * One row of a payment report in which every column is a string, including the amount and the
 * date. Values pass through as text, with no parsing or validation in this type.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class CMSReportDetails
    {
        public string DebitAcNo { get; set; }
        public string BeneficiaryAcNo { get; set; }
        public string BeneficiaryName { get; set; }
        public string Amount { get; set; }
        public string PaymentMode { get; set; }
        public string Date { get; set; }
        public string IFSC { get; set; }
        public string PayableLocation { get; set; }
        public string PrintLocation { get; set; }
        public string BeneficiaryMobile { get; set; }
        public string BeneficiaryEmail { get; set; }
        /// <summary>
        /// Addresses are split over four numbered properties and extra details over five. There is
        /// no list, so supporting more of either means adding properties.
        /// </summary>
        public string BeneficiaryAddress1 { get; set; }
        public string BeneficiaryAddress2 { get; set; }
        public string BeneficiaryAddress3 { get; set; }
        public string BeneficiaryAddress4 { get; set; }
        public string Additionaldetails1 { get; set; }
        public string Additionaldetails2 { get; set; }
        public string Additionaldetails3 { get; set; }
        public string Additionaldetails4 { get; set; }
        public string Additionaldetails5 { get; set; }
        public string Remarks { get; set; }
    }
}
