/*
 * One academic entry: class, university, year range and percentage, all as strings. It also holds
 * EmpDegrees and AcademicYears lists and an Action string.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class AcademicQualification
    {
        public string AcademicClass { get; set; }
        public string NameofUniversity { get; set; }
        public string FromYear { get; set; }
        public string ToYear { get; set; }
        public string Percentage { get; set; }
        public List<EmpDegrees> DegreeList { get; set; }
        public List<AcademicYears> AcademicYearsList { get; set; }
        public string Action { get; set; }
    }
}
