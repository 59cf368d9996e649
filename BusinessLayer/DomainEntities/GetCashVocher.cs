/*
 * String filter values: paid-against and paid-to codes, DCA, SubDCA, ITCode, a date range, a
 * report choice, and the role, session CC and user. Date format is whatever callers write.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class GetCashVocher
    {
        public string PaidAgainstCC { get; set; }
        public string PaidToCC { get; set; }
        public string DCA { get; set; }
        public string SubDCA { get; set; }
        public string ITCode { get; set; }
        public string Fromdate { get; set; }
        public string Todate { get; set; }
        public string ReportBy { get; set; }
        public string Role { get; set; }
        public string SessionCC { get; set; }
        public string User { get; set; }
    }
}
