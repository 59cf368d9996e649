/*
 * Combines salary and minimum wage settings: category, state, effective date, amount, skill and
 * staff type, basic and DA figures, head configuration strings, a nested MinWageData, and DCA and
 * SubDCA codes with their lists. HeadNames, HeadTypes and the two PercentageorAmounts fields are
 * single strings, while structured heads travel in StaffSalaryHeadsList. State choice appears in
 * two parallel pairs, SWSelectedState with SWSelectedstateDetails and SelectedState with
 * SelectedstateDetails, plus State, StateId and SWLabourStatesList. The class does not keep these
 * consistent.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class SalaryMinWages
    {
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string State { get; set; }
        public string EffectiveDate { get; set; }
        public decimal Amount { get; set; }
        public string SkillType { get; set; }
        public decimal SalaryBasic { get; set; }
        public List<int> SWSelectedState { get; set; }
        public List<State> SWSelectedstateDetails { get; set; }
        public List<SkillCategory> SkillCategorylist { get; set; }
        public List<SalaryStatfftype> Stafftypelist { get; set; }
        public string StaffType { get; set; }
        public string HeadNames { get; set; }
        public string HeadTypes { get; set; }
        public string PercentageorAmounts { get; set; }
        public string PercentageorAmountstypes { get; set; }
        public string CreatedBy { get; set; }
        public List<State> SWLabourStatesList { get; set; }
        public List<StaffSalaryHeads> StaffSalaryHeadsList { get; set; }
        public List<int> SelectedState { get; set; }
        public List<State> SelectedstateDetails { get; set; }
        public MinWageData MinimumWageData { get; set; }
        public string DCA { get; set; }
        public string SubDCA { get; set; }
        public List<DCA> DCACodes { get; set; }
        public List<SubDCA> SubDCACodes { get; set; }
        public int StateId { get; set; }
        public decimal DA { get; set; }
    }
}
