/*
 * Holds a salary rule's status and decimal Basic, with separate lists of earning, deduction and
 * bonus heads. The gross, net and deduction totals are strings. A combined head-design list comes
 * with a maximum head count and its type.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmpSalaryRuleData
    {
        public string RuleStatus { get; set; }
        public decimal Basic { get; set; }
        public List<StaffSalaryHeads> EarningSalaryHeadList { get; set; }
        public List<StaffSalaryHeads> DeductionSalaryHeadList { get; set; }
        public List<StaffSalaryHeads> BonusSalaryHeadList { get; set; }
        public string GrossAmount { get; set; }
        public string NetAmount { get; set; }
        public string TotalDeduction { get; set; }
        public List<StaffSalaryHeadDesignList> AllSalaryHeadList { get; set; }
        public int MaxHeadCount { get; set; }
        public string MaxHeadCountType { get; set; }
    }
}
