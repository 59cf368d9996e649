/*
 * Wraps one FDRNo string and serves as the element type of FDPayments.FDRNosList.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class FDNumber
    {
        public string FDRNo { get; set; }
    }
}
