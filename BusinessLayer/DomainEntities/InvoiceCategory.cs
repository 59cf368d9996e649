/*
 * Pairs an InsCategory value with its InsCategoryName.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class InvoiceCategory
    {
        public string InsCategory { get; set; }
        public string InsCategoryName { get; set; }
    }
}
