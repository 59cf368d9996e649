/*
 * Holds one grid row of a DCA amendment as four strings, so any arithmetic on addition or
 * subtraction needs parsing first.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AmendDCABudgetGrid
    {
        public string ADCA { get; set; }
        public string ADCAName { get; set; }
        public string AAddition { get; set; }
        public string ASubstraction { get; set; }
    }
}
