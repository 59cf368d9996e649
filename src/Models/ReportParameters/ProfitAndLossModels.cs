/*
 * Defines the profit and loss report's models: selectors for a cost-center budget summary and for
 * a year, flat rows of direct and indirect expense and income, the same four groups as trees of
 * nodes with nullable amounts, and the totals and period fields that frame the result.
 * ProfitAndLossDetails rows carry group, sub-group and ledger ids plus a double Value, while
 * TreeData and PLDirectExpenseTreeData nest children of their own type.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.ReportParameters
{
    /// <summary>
    /// Filter inputs and their option lists for a cost-center budget summary, narrowing by type,
    /// sub-type, cost center and year.
    /// </summary>
    public class CostCenterBudgetSummary
    {
        [Display (Name="CostCenter Type")]
        public string CCType { get; set; }

        [Display(Name = "Sub Type")]
        public string SubType { get; set; }

        [Display(Name = "Cost Center")]
        public string CostCenterCode { get; set; }

        [Display(Name = "Year")]
        public string Year { get; set; }

        public List<CCTypes> CCTypesList { get; set; }

        public List<Years> FnyearsList { get; set; }

        public List<CC_SubTypes> SubTypesList { get; set; }

        public List<CostCenter> CostCenterList { get; set; }

       
        
    }

    public class ProfitAndLoss
    {
        /// <summary>
        /// Each of the four categories appears once as a flat list and once as a tree; all eight
        /// properties are null until set.
        /// </summary>
        public List<ProfitAndLossDetails> DirectExpenseList { get; set; }
        public List<ProfitAndLossDetails> DirectIncomeList { get; set; }
        public List<ProfitAndLossDetails> InDirectExpenseList { get; set; }
        public List<ProfitAndLossDetails> InDirectIncomeList { get; set; }

        public List<TreeData> DirectExpenseTreeData { get; set; }
        public List<TreeData> DirectIncomeTreeData { get; set; }
        public List<TreeData> InDirectExpenseTreeData { get; set; }
        public List<TreeData> InDirectIncomeTreeData { get; set; }


       
        /// <summary>
        /// Unlike the lists above, this field starts as an empty list, so callers can append
        /// without a null check.
        /// </summary>
        public List<PLDirectExpenseTreeData> DirectExpTreeList = new List<PLDirectExpenseTreeData>();
        /// <summary>
        /// Totals are doubles and default to zero when unset, so an unfilled total reads as 0.
        /// </summary>
        public double TotalExpense { get; set; }
        public double TotalIncome { get; set; }
        public double TotalNetExpnse { get; set; }
        public double TotalNetIncome { get; set; }
        /// <summary>
        /// Profit and loss are kept in separate fields rather than as one signed value.
        /// </summary>
        public double GrossProfit { get; set; }
        public double GrossLoss { get; set; }
        public double NetProfit { get; set; }
        public double NetLoss { get; set; }
        public double FinalTotalDirectExpense { get; set; }
        public double FinalTotalDirectIncome { get; set; }
        public double FinalTotalInDirectExpense { get; set; }
        public double FinalTotalInDirectIncome { get; set; }


        public string PeriodEndDate { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string FromYear { get; set; }
        public string ToYear { get; set; }
        public string Ledger { get; set; }

        public string Year { get; set; }

    }

    public class ReportYears
    {
        [Display(Name = "Year")]
        public string Year { get; set; }

        public List<Years> FnyearsList { get; set; }
    }

    public class ProfitAndLossDetails
    {
        public string ID { get; set; }
        public string GroupId { get; set; }
        public string GroupName { get; set; }
        public int SubGroupId { get; set; }
        public string SubGroupName { get; set; }
        public string ParentID { get; set; }
        public string NatureGroupId { get; set; }
        public int LedgerID { get; set; }
        public string LedgerName { get; set; }
        public double Value { get; set; }

        public string Grossprofitcalc { get; set; }
        public string Name { get; set; }

    }

    /// <summary>
    /// A direct-expense tree node that records its depth in level and holds one non-nullable
    /// Amount, unlike TreeData's nullable pair.
    /// </summary>
    public class PLDirectExpenseTreeData
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int ParentId { get; set; }

        public double Amount { get; set; }

        public int level { get; set; }

        public virtual List<PLDirectExpenseTreeData> Children { get; set; }
    }


    /// <summary>
    /// A report tree node: display text, its own and parent ids, node type, ledger id, nullable
    /// amounts in data, and nested children.
    /// </summary>
    public class TreeData
    {

        public dataPrice data { get; set; }

        public virtual List<TreeData> children { get; set; }

        public string text { get; set; }

        public int ParentId { get; set; }

        public int Id { get; set; }

        public string ntype { get; set; }

        public int LedgerID { get; set; }

    }

    /// <summary>
    /// Same shape as BLDataPrice: two nullable amounts that may be unset.
    /// </summary>
    public class dataPrice
    {
        public double? Price { get; set; }

        public double? ChildPrice { get; set; }
    }
}
