/*
 * Carries one employee's payroll entry: the payroll date, the employee key, and salary heads,
 * types and amounts each held as one string. It also holds decimal Gross, Deduction and NetAmount
 * totals and role and creator fields. Further head lines travel in NewlyAddelistData.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class SingleEmpPayRoll
    {
        public string PayRollForDate { get; set; }
        public string EmpReno { get; set; }
        public string SalaryHeads { get; set; }
        public string HeadTypes { get; set; }
        public string HeadAmounts { get; set; }
        public string TransactionRefNo { get; set; }
        public decimal Gross { get; set; }
        public decimal Deduction { get; set; }
        public decimal NetAmount { get; set; }
        public int Roleid { get; set; }
        public String CreatedBy { get; set; }
        public String IsEditable { get; set; }
        public List<NewlyAddelist> NewlyAddelistData { get; set; }
    }
}
