/*
 * Holds credit, debit and balance totals as three separate decimals, with Balance never derived
 * from the other two here.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CashBookTotal
    {
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }
        public decimal Balance { get; set; }
    }
}
