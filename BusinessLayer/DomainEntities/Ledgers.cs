/*
 * Pairs a numeric ledger id with its name; JournalVoucherCreation.LedgerList holds these.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Ledgers
    {
        public int LedgerId { get; set; }
        public string LedgerName { get; set; }
    }
}
