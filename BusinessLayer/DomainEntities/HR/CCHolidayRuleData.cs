using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    /// <summary>
    /// Pairs a rule status with an AllHolidayslist list that is null until assigned.
    /// </summary>
    public class CCHolidayRuleData
    {
        public string RuleStatus { get; set; }
        public List<AllHolidayslist> AllHolidays { get; set; }
    }
}
