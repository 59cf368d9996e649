/*
 * Holds one employee's pay-roll result: all salary heads, and gross, deduction and net totals as
 * strings. It also has present-day and paid-leave counts as Int32, head types, and separate
 * earning and deduction lists of MonthlySalaryDetails. A single bonus head is kept apart as a name
 * with a decimal value.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmployeePayRollData
    {
        public List<SalaryHeadList> AllSalaryHeadList { get; set; }
        public string Gross { get; set; }
        public string TotalDeduction { get; set; }
        public string NetAmount { get; set; }
        public string EmpRefNo { get; set; }
        public string EmpName { get; set; }
        public Int32 NoofPresentDays { get; set; }
        public Int32 NoofPaidLeaves { get; set; }
        public List<StaffSalaryHeads> lstHeadTypes { get; set; }
        public List<MonthlySalaryDetails> lstEarnings { get; set; }
        public List<MonthlySalaryDetails> lstDeductions { get; set; }
        public String BonusHead { get; set; }
        public decimal BonusHeadValue { get; set; }
        public String HeadType { get; set; }
    }
}
