/*
 * One holiday entry with type, date, name, cost center, state and category, all strings. It also
 * holds selected state IDs with their State details, an Action string and the holiday types list.
 * pastDate is an int that reads zero when unset.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class Holidays
    {
        public string HolidayType { get; set; }
        public string HolidayDate { get; set; }
        public string HolidayName { get; set; }
        public string CostCenter { get; set; }
        public List<int> SelectedState { get; set; }
        public List<State> SelectedstateDetails { get; set; }
        public string Action { get; set; }
        public string HolidayState { get; set; }
        public string HolidayCategory { get; set; }
        public int HolidayCategoryId { get; set; }
        public List<HolidayTypes> HolidayTypeslist { get; set; }
        public int pastDate { get; set; }
    }
}
