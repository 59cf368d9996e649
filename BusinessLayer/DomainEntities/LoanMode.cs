/*
 * Pairs a loanttypeid string with a loantypeName.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class LoanMode
    {
        public string loanttypeid { get; set; }
        public string loantypeName { get; set; }
    }
}
