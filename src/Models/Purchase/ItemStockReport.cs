/*
 * Holds the filters of an item stock report, cost center and item category, together with the
 * columns of one stock row. The quantity and value columns are strings. Two lists of string pairs
 * feed the two filters.
 */
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Purchase
{
    public class ItemStockReport
    {
        [Display(Name = "Cost Center")]
        public string Costcenter { get; set; }

        [Display(Name = "Search By Category")]
        public string ItemCategoryCode { get; set; }

        public string Itemcode { get; set; }

        public string ItemName { get; set; }

        public string Specification { get; set; }

        public string DCA { get; set; }

        public string SubDca { get; set; }

        public string Basic { get; set; }

        public string Units { get; set; }

        /// <summary>
        /// Qty and TotalValue are strings, so totals over rows need parsing first. The class holds
        /// no rule linking TotalValue to Qty and Basic.
        /// </summary>
        public string Qty { get; set; }

        public string TotalValue { get; set; }

        public List<ItemCodeCategoryTypeStock> ItemCategoryListCCStock { get; set; }

        public List<ItemStockCostCenters> CCStockList { get; set; }
    }
    
    /// <summary>
    /// Has the same CCID/CCVAL shape as FromCC, ToCC and CentralCC, but it is a separate type.
    /// </summary>
    public class ItemStockCostCenters
    {
        public string CCID { get; set; }
        public string CCVAL { get; set; }
    }
   
    /// <summary>
    /// Has the same Categoryid/CategoryValue shape as ItemCategoryType and ItemCategoryTypeIndent,
    /// yet the types cannot be used in place of each other.
    /// </summary>
    public class ItemCodeCategoryTypeStock
    {
        public string Categoryid { get; set; }
        public string CategoryValue { get; set; }
    }
}
