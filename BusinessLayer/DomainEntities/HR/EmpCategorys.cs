/*
 * One category with its code, name, role, and reporting target by name and integer ID.
 * EmpReportToCategorysList holds further EmpCategorys, so the type nests itself, and the list is
 * null until assigned.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmpCategorys
    {
        public int CategoryId { get; set; }
        public string Action { get; set; }
        public string CategoryName { get; set; }
        public string ReportTo { get; set; }
        public int ReportToId { get; set; }
        public List<EmpCategorys> EmpReportToCategorysList { get; set; }
        public string CategoryCode { get; set; }
        public int RoleId { get; set; }
    }
}
