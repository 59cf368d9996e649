/*
 * Wraps one year string; it is the element type of AssignCCBudget.YearNameList and
 * AssignDCABudget.budgetYear.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CC_FinancialYear
    {
        public string Year { get; set; }
    }
}
