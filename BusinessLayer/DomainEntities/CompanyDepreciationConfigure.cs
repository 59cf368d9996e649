/*
 * Carries depreciation settings for a year: a sub-DCA code, a percentage, a description, the
 * previous year's percentage, a type and an id, with a list of Years.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CompanyDepreciationConfigure
    {
        public string Year { get; set; }
        public string Subdcacode { get; set; }
        public string Percentage { get; set; }
        public string Description { get; set; }
        public string previousyearpercentage { get; set; }
        public string Type { get; set; }
        public string Id { get; set; }
        /// <summary>
        /// Fyear, Percentages and SubDCAs are separate strings beside Year, Percentage and
        /// Subdcacode. Every percentage here is text and is not parsed.
        /// </summary>
        public string Fyear { get; set; }
        public string Percentages { get; set; }
        public string SubDCAs { get; set; }
        public string Createdby { get; set; }
        public List<Years> CDFnyearsList { get; set; }
    }
}
