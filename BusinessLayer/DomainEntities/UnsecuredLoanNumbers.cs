/*
 * Pairs an int UnsecuredLoadId with its LoanNo string.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class UnsecuredLoanNumbers
    {
        public int UnsecuredLoadId { get; set; }
        public string LoanNo { get; set; }
    }
}
