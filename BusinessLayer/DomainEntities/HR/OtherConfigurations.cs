/*
 * Bundles a generic Key/value pair with payroll date settings: a year, a payroll date, a payment
 * day and date, an effective date and its creator, plus year, month and date collections. All
 * scalar values are strings.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class OtherConfigurations
    {
        public string Key { get; set; }
        public string value { get; set; }
        public string Year { get; set; }
        public List<payroleDate> payroleDatelst { get; set; }
        public List<Years> yearlst { get; set; }
        public List<payrolemonth> monthlst { get; set; }
        public string PayroleDate { get; set; }
        public string CreatedBy { get; set; }
        public string PaymentDateForMonth { get; set; }
        public string PaymentDay { get; set; }
        public string EffectiveDate { get; set; }
        /// <summary>
        /// paymentDatelst reuses the payroleDate type, so items in both date lists hold only a
        /// CalculationDate string.
        /// </summary>
        public List<payroleDate> paymentDatelst { get; set; }
    }
}
