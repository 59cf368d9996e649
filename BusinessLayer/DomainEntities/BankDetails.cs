/*
 * Pairs an int bank id with a bank name; it is the element type of several bank lists.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class BankDetails
    {
        public int BankId { get; set; }
        public string BankName { get; set; }
    }
}
