/*
 * Pairs a ledger type id, kept as a string, with its name.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class LedgerTypes
    {
        public string LedgerTypeId { get; set; }
        public string LedgerTypeName { get; set; }
    }
}
