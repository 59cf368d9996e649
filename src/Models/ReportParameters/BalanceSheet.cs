/*
 * Collects balance sheet data: flat liability and asset rows of BalanceSheetDetails, tree forms of
 * both, income and expense totals, profit and loss figures, and the period, year and ledger values
 * as strings.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models.ReportParameters
{
    public class BalanceSheet
    {
        public List<BalanceSheetDetails> LiabilityList { get; set; }
        public List<BalanceSheetDetails> AssetsList { get; set; }

        public List<BalanceSheetTreeData> LiabilityTreeData { get; set; }
        public List<BalanceSheetTreeData> AssetsTreeData { get; set; }
        /// <summary>
        /// Every total is a stored double that defaults to 0, and none is computed from the lists
        /// in this class.
        /// </summary>
        public double TotalExpense { get; set; }
        public double TotalIncome { get; set; }

        public double NetProfit { get; set; }
        public double NetLoss { get; set; }

        public double FinalTotalLiabilityExpense { get; set; }
        public double FinalTotalAssetIncome { get; set; }
        public string PeriodEndDate { get; set; }

        public string FromDate { get; set; }
        public string ToDate { get; set; }

        public string FromYear { get; set; }
        public string ToYear { get; set; }

        public string Ledger { get; set; }

        public string Year { get; set; }

        /// <summary>
        /// DirectExpTreeList is a public field set to an empty list, so it is never null on a new
        /// instance, unlike the property lists, which start null.
        /// </summary>
        public List<PLDirectExpenseTreeData> DirectExpTreeList = new List<PLDirectExpenseTreeData>();
    }

    public class BalanceSheetDetails
    {
        /// <summary>
        /// ID, GroupId and ParentID are strings while SubGroupId and LedgerID are ints, so
        /// comparisons must use matching types.
        /// </summary>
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
}
