/*
 * Collects one payslip: month, year and employee selectors, the report header, leave, earning and
 * deduction lines, and decimal Gross, Deduction and NetAmount totals. The totals are plain stored
 * values, and nothing here sums the earning or deduction lines.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class PaySlipGeneration
    {
        public string EffectiveMonth { get; set; }
        public string Year { get; set; }
        public string EmpUID { get; set; }
        public List<PSMonth> monthlst { get; set; }
        public List<Years> yearlst { get; set; }
        public PSReportDetails PSReportData { get; set; }
        public List<LeaveDetails> PSLeaveData { get; set; }
        public List<EarningDetails> PSEarningData { get; set; }
        public List<DeductionDetails> PSDeducationData { get; set; }
        public decimal NetAmount { get; set; }
        public decimal Gross { get; set; }
        public decimal Deduction { get; set; }
        public List<FinalDeatils> FinalData { get; set; }
    }
}
