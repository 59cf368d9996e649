/*
 * Holds search filters (CostCenter, ItemCategoryCode, Subdca, ITCode, FromDate, ToDate), the
 * option lists that fill those filters along with bank and pay-mode choices, and the values of one
 * payment being entered. Dates and most amounts, such as TransactionDate and TransactionAmount,
 * are strings. DeductionAmount, DeductionBalance and InvBasicValue are decimals. Every List
 * property and tDSPay start null until assigned.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class VendorTDSPayment
    {
        public string CostCenter { get; set; }
        public string ItemCategoryCode { get; set; }
        public string Subdca { get; set; }
        public string ITCode { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public List<TDSCostCenters> CCTDSList { get; set; }
        public List<SearchCategory> SearchCategoryList { get; set; }
        public List<Searchsubdca> SearchSubdcaList { get; set; }
        public List<Searchitcode> SearchitcodeList { get; set; }
        public List<BankDetails> BankNamesList { get; set; }
        public List<PayMode> PayModeList { get; set; }
        public string Name { get; set; }
        public string BankId { get; set; }
        public string ModeofPay { get; set; }
        public string Number { get; set; }
        public string TransactionDate { get; set; }
        public string TransactionAmount { get; set; }
        public string Remarks { get; set; }
        public string Createdby { get; set; }
        /// <summary>
        /// Each of these is a single string even though its name is plural; this class does no
        /// splitting, so any split into entries happens wherever the value is read.
        /// </summary>
        public string Ids { get; set; }
        public string Amounts { get; set; }
        public string Inovicenos { get; set; }
        public string InoviceDates { get; set; }
        public int RoleId { get; set; }
        public string TransactionRefNo { get; set; }
        public string CCName { get; set; }
        public string DCACode { get; set; }
        /// <summary>
        /// These are decimals, so an unset value reads as 0 rather than null, unlike the string
        /// amounts above.
        /// </summary>
        public Decimal DeductionAmount { get; set; }
        public Decimal DeductionBalance { get; set; }
        public Decimal InvBasicValue { get; set; }
        public string InoviceMakingDates { get; set; }
        public string Action { get; set; }
        public TDSPayData tDSPay { get; set; }
        public List<ApprovedData> ApprovalDatalst { get; set; }
        public string TransactionStatus { get; set; }
        public int MOID { get; set; }
    }
}
