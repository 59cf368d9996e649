/*
 * Holds the year and cost centre choices for a depreciation report, the lists they are picked
 * from, the resulting AssetsDepreciationData rows and the totals. Each row carries an item's
 * codes, name, price, day counts and depreciation values for the current and the previous period.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models.ReportParameters
{
    public class AssetsDepreciation
    {
        [Display(Name = "Yearly")]
        public string Year { get; set; }

        [Display(Name = "Cost Center")]
        public string CostCenter { get; set; }

        public List<Years> FnyearsList { get; set; }
        public List<CostCenter> CCCodesList { get; set; }

        public List<AssetsDepreciationData> AssetDepDataList { get; set; }

        /// <summary>
        /// The totals are strings, so they are formatted before assignment, and nothing here sums
        /// them from AssetDepDataList.
        /// </summary>
        public string CurrentDepTotal { get; set; }
        public string PreviousDepTotal { get; set; }
        public string cudepTotal { get; set; }
    }

    public class AssetsDepreciationData
    {
        public string ItemCode { get; set; }
        public int DaysforCurrentFy { get; set; }
        public int DaysforPreviousFy { get; set; }
        public decimal DecpreciationValueForCurrentFy { get; set; }
        public decimal DecpreciationValueForPreviousFy { get; set; }

        public string subdcacode { get; set; }
        public string itemname { get; set; }
        public decimal basicprice { get; set; }
        public decimal cudepvalue { get; set; }
    }
}
