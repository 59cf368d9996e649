using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    /// <summary>
    /// Holds a chosen month and year as strings. It also carries CMSMonth and Years lists and the
    /// CMSReportDetails rows.
    /// </summary>
    public class CMSPaymentFormat
    {
        public string EffectiveMonth { get; set; }
        public string Year { get; set; }
        public List<CMSMonth> monthlst { get; set; }
        public List<Years> yearlst { get; set; }
        public List<CMSReportDetails> CMSReportData { get; set; }
    }
}
