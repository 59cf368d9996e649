/*
 * Pairs a report-to category name with a list of EmployeeRegistration entries.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class LTARequestedEmployees
    {
        public string CurrentReportToCategory { get; set; }
        public List<EmployeeRegistration> Emplst { get; set; }
    }
}
