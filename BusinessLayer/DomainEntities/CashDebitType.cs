/*
 * Pairs a cash debit type with its description.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CashDebitType
    {
        public string Type { get; set; }
        public string TypeDesc { get; set; }
    }
}
