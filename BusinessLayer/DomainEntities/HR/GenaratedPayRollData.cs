/*
 * Bundles generated pay-roll data: a main grid, monthly rows, detail rows, CC, category and
 * employee lists, and rows for a chosen type. It also holds one employee's EmployeePayRollData and
 * status fields. MainGridData is List<object>, so readers must cast each item. TotalNetAmount is
 * the only decimal.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class GenaratedPayRollData
    {
        public List<object> MainGridData { get; set; }
        public List<EmpMonthlyDATA> MonthlySalaryData { get; set; }
        public List<MonthlySalaryDetails> MonthlySalaryDetailsData { get; set; }
        public List<CostCenter> ccdata { get; set; }
        public List<EmpCategorys> cactegorydata { get; set; }
        public List<EmployeeRegistration> empdata { get; set; }
        public string Type { get; set; }
        public List<EmpMonthlyDATA> TypeEmpDeatilsData { get; set; }
        public EmployeePayRollData SingleEmpSalaryData { get; set; }
        public string CurrentTransactionNo { get; set; }
        public string PayRollExistStatus { get; set; }
        public string CurrentDate { get; set; }
        public string MOID { get; set; }
        public decimal TotalNetAmount { get; set; }
        public string PaymentAccess { get; set; }
    }
}
