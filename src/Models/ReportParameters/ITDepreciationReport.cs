/*
 * Carries the selected year for an IT depreciation report, the year options, and the columns of
 * one asset row. Every column, including prices, day counts, dates and the percentage, is a
 * string, so any depreciation arithmetic must parse the values first and handle empty ones.
 */
using System.Collections.Generic;
using System.Web;

using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.ReportParameters
{
    public class ITDepreciationReport
    {
        [Display (Name =  "Year")]
        public string Year { get; set; }


        /// <summary>
        /// The fields from here down describe one asset row rather than report input.
        /// </summary>
        public string TRANSACTION_id { get; set; }
        public string  Actual_Invoice { get; set; }
        public string ItemCode { get; set; }
        public string Purcahse_Price { get; set; }
        public string Subdca_code { get; set; }
        public string Totalvalue { get; set; }
        public string FY_Opening_bal { get; set; }
        public string Current_FY_Addition { get; set; }
        public string Purchased_date { get; set; }
        public string valid_days { get; set; }
        public string remaining_days { get; set; }
        public string Deletion_date { get; set; }
        public string Deletion_value { get; set; }
        public string Dep_Amount { get; set; }
        public string Sold_price { get; set; }
        public string Opening_date { get; set; }
        public string Closing_date { get; set; }
        public string percentage { get; set; }
        public string Asset_category { get; set; }
        
        public string Assetname { get; set; }
        public string Bal_value { get; set; }



        /// <summary>
        /// Options for the Year selector; null until the caller assigns it.
        /// </summary>
        public List<Years> ITDepYearList { get; set; }
    }
}
