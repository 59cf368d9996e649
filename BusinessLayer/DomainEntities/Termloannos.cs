/*
 * Holds one loan option as a Loanid string and its Loanvalue.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class Termloannos
    {
        public string Loanid { get; set; }
        public string Loanvalue { get; set; }
    }
}
