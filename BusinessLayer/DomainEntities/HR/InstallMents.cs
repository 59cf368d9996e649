/*
 * Wraps an integer month count that reads zero when unset.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class InstallMents
    {
        public int NoofMonths { get; set; }
    }
}
