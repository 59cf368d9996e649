/*
 * One past-employment entry with organisation, year range and role as strings. It also holds an
 * AcademicYears list and an Action string.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class ExperienceHistory
    {
        public string OrganisationName { get; set; }
        public string FromYear { get; set; }
        public string ToYear { get; set; }
        public string Role { get; set; }
        public List<AcademicYears> YearsList { get; set; }
        public string Action { get; set; }
    }
}
