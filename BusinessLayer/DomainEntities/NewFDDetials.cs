/*
 * Holds one record's number and date range as strings, plus three decimal figures.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class NewFDDetials
    {
        public string NewFDRNo { get; set; }
        /// <summary>
        /// The dates are plain strings, so ordering them needs parsing first.
        /// </summary>
        public string NewFDRFromDate { get; set; }
        public string NewFDRToDate { get; set; }
        public decimal NewFDRROI { get; set; }
        public decimal NewFDRAmount { get; set; }
        public decimal NewFDBalance { get; set; }
    }
}
