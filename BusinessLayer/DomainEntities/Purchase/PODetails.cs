/*
 * Carries one SPPONo with its CC, DCA and SubDCA codes, the vendor name, a start date kept as
 * text, and two money figures.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class PODetails
    {
        public string SPPONo { get; set; }
        /// <summary>
        /// Balance is a double while Advance is a decimal; C# has no implicit conversion between
        /// the two, so combining them needs an explicit cast.
        /// </summary>
        public double Balance { get; set; }
        public string CCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDCACode { get; set; }
        public string VendorName { get; set; }
        public string POStartDate { get; set; }
        public string CCType { get; set; }
        public string CCSubType { get; set; }
        public decimal Advance { get; set; }
    }
}
