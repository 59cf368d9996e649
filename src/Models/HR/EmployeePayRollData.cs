/*
 * Carries payroll and payslip data for employees. EmployeePayRollData holds salary heads, earning
 * and deduction lists, totals and bonus head fields. SingleEmpPayRoll carries one employee's
 * entries for a pay date, with a list of NewlyAddelist items. PaySlipGeneration gathers a month
 * and year choice plus the employee, earning, deduction and leave data a payslip shows, using the
 * row types that follow. None of these classes compute totals.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.HR
{
    public class EmployeePayRollData
    {
        public List<SalaryHeadList> AllSalaryHeadList { get; set; }
        /// <summary>
        /// Gross, TotalDeduction and NetAmount are strings here but decimals in SingleEmpPayRoll
        /// and PaySlipGeneration, so moving them between these types needs parsing or formatting.
        /// </summary>
        public string Gross { get; set; }
        public string TotalDeduction { get; set; }
        public string NetAmount { get; set; }
        public string EmpRefNo { get; set; }
        public string EmpName { get; set; }
        /// <summary>
        /// NoofPresentDays and NoofPaidLeaves are whole counts that read 0 when unset.
        /// </summary>
        public Int32 NoofPresentDays { get; set; }
        public Int32 NoofPaidLeaves { get; set; }
        public List<StaffSalaryHeads> lstHeadTypes { get; set; }
        public List<MonthlySalaryDetails> lstEarnings { get; set; }
        public List<MonthlySalaryDetails> lstDeductions { get; set; }

        [Display(Name = "Salary Head")]
        public String BonusHead { get; set; }
        /// <summary>
        /// BonusHeadValue is a decimal that reads 0 when no amount is bound.
        /// </summary>
        [Display(Name = "Amount")]
        public decimal BonusHeadValue { get; set; }
        
        [Display(Name = "Head Type")]
        public String HeadType { get; set; }

    }

    /// <summary>
    /// Each row holds an earning and a deduction side by side; either side left unset reads as null
    /// and 0.
    /// </summary>
    public class SalaryHeadList
    {
        public String EarningHeadName { get; set; }
        public decimal EarningHeadAmount { get; set; }
        public String EarningAmountType { get; set; }
        public String DeductionHeadName { get; set; }
        public decimal DeductionHeadAmount { get; set; }
        public String DeductionAmountType { get; set; }
 
    }



    public class SingleEmpPayRoll
    {
        public string PayRollForDate { get; set; }
        public string EmpReno { get; set; }
        /// <summary>
        /// SalaryHeads, HeadTypes and HeadAmounts are single strings, while NewlyAddelistData holds
        /// head, type and amount in separate fields per item.
        /// </summary>
        public string SalaryHeads { get; set; }
        public string HeadTypes { get; set; }
        public string HeadAmounts { get; set; }
        public string TransactionRefNo { get; set; }
        /// <summary>
        /// Gross, Deduction and NetAmount are independent decimals; nothing here checks that
        /// NetAmount equals Gross minus Deduction.
        /// </summary>
        public decimal Gross { get; set; }
        public decimal Deduction { get; set; }
        public decimal NetAmount { get; set; }
        public int Roleid { get; set; }
        public String CreatedBy { get; set; }
        public String IsEditable { get; set; }
        public List<NewlyAddelist> NewlyAddelistData { get; set; }
    }

    public class NewlyAddelist
    {
        public string EmpReno { get; set; }
        public string SalaryHead { get; set; }
        public string HeadType { get; set; }
        /// <summary>
        /// HeadAmount is text here, unlike the decimal amounts in the payslip row types.
        /// </summary>
        public string HeadAmount { get; set; }
        public string TransactionRefNo { get; set; }
        public string IsEditable { get; set; }
    }


    public class PaySlipGeneration
    {
        [Display(Name = "Effective Month")]
        public string EffectiveMonth { get; set; }
        [Display(Name = "Year")]
        public string Year { get; set; }
        public string EmpUID { get; set; }
        /// <summary>
        /// The month and year lists feed the EffectiveMonth and Year choices and stay null until
        /// assigned.
        /// </summary>
        public List<PSMonth> monthlst { get; set; }
        public List<Years> yearlst { get; set; }
        /// <summary>
        /// PSReportData is a single object rather than a list, and it starts null until assigned.
        /// </summary>
        public PSReportDetails PSReportData { get; set; }
        public List<LeaveDetails> PSLeaveData { get; set; }
        public List<EarningDetails> PSEarningData { get; set; }
        public List<DeductionDetails> PSDeducationData { get; set; }
        public decimal NetAmount { get; set; }
        public decimal Gross { get; set; }
        public decimal Deduction { get; set; }
        /// <summary>
        /// FinalData holds FinalDeatils rows, each pairing an earning name and amount with a
        /// deduction name and amount, alongside the separate PSEarningData and PSDeducationData
        /// lists.
        /// </summary>
        public List<FinalDeatils> FinalData { get; set; }
      

    }
    public class PSMonth
    {
        public string name { get; set; }
    }
    public class PSReportDetails
    {
        /// <summary>
        /// Every field here, including TotalDays, PayableDays, LOP and EmpDOB, is a string, so no
        /// arithmetic or date handling happens in this type.
        /// </summary>
        public string EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Designation { get; set; }
        public string Bankname { get; set; }
        public string Department { get; set; }
        public string ACNO { get; set; }
        public string CCCode { get; set; }
        public string PF { get; set; }
        public string Location { get; set; }
        public string UAN { get; set; }
        public string TotalDays { get; set; }
        public string ESI { get; set; }
        public string PayableDays { get; set; }
        public string LOP { get; set; }
        public string EmpDOB { get; set; }
    }


    public class LeaveDetails
    {
        /// <summary>
        /// Opening, availed and closing balances are strings; nothing here checks that the closing
        /// balance equals the opening balance minus the availed leave.
        /// </summary>
        public string LeaveType { get; set; }
        public string OpeningBalance { get; set; }
        public string AvailedLeave { get; set; }
        public string ClosingBalance { get; set; }

    }
    public class EarningDetails
    {
        public string Name { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// TotalEarn sits on every earning row next to Amount. This class does not sum the rows
        /// into it, and the same holds for TotalDed below.
        /// </summary>
        public decimal TotalEarn { get; set; }
    }
    public class DeductionDetails
    {
        public string Name { get; set; }
        public decimal Amount { get; set; }
        public decimal TotalDed { get; set; }

    }
    public class FinalDeatils
    {
        public string EarningName { get; set; }
        public decimal EarningAmount { get; set; }
        public string DeductionName { get; set; }
        public decimal DeductionAmount { get; set; }
    }

}
