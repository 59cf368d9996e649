/*
 * Pairs a CostCenter string with a DayLimit string and a list of CCodes, and adds separate code,
 * name and value strings.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CostCenterDayLimitConfig
    {
        public string CostCenter { get; set; }
        public string DayLimit { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        public string value { get; set; }
        public List<CCodes> Codelist { get; set; }
    }
}
