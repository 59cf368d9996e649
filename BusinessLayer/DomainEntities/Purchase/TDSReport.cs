/*
 * Holds filter inputs such as Costcenter, ItemCategoryCode, Subdca, Itcode, date range and View,
 * with lookup lists for those filters, alongside per-row values such as invoice, vendor, codes,
 * amounts, panno and the M-prefixed fields. TDSReportData lists these as TDSData and ITData.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class TDSReport
    {
        public string Costcenter { get; set; }
        public string ItemCategoryCode { get; set; }
        public string Subdca { get; set; }
        public string Itcode { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string View { get; set; }
        public string PaymentDate { get; set; }
        public string date { get; set; }
        public string InvoiceNo { get; set; }
        public string VendorName { get; set; }
        public string CCCode { get; set; }
        public string ITCode { get; set; }
        /// <summary>
        /// Basicvalue, TdsAmount and TdsAmountBal are strings, so sums or comparisons on them need
        /// a parse first.
        /// </summary>
        public string Basicvalue { get; set; }
        public string TdsAmount { get; set; }
        public string TdsAmountBal { get; set; }
        public string panno { get; set; }
        public string MITCode { get; set; }
        public string MITName { get; set; }
        public string MTdsAmountBal { get; set; }
        public string MBasicvalue { get; set; }
        public List<TDSCostCenters> CCTDSList { get; set; }
        public List<SearchCategory> SearchCategoryList { get; set; }
        public List<Searchsubdca> SearchSubdcaList { get; set; }
        public List<Searchitcode> SearchitcodeList { get; set; }
        public string TDSITCode { get; set; }
        /// <summary>
        /// VendorTaxId is an int here but a string in OtherDeductionDetails, so moving a value
        /// between the two needs a conversion.
        /// </summary>
        public int VendorTaxId { get; set; }
    }
}
