/*
 * Models a cost-center stock reconciliation report: the chosen item type and cost center with
 * their option lists, one result list per item type (asset, semi-asset, consumable or bought-out,
 * and all), and report-level decimal totals. Each row type records quantities received from
 * central, from other cost centers and purchased locally, quantities sent out, the balance, and
 * amounts alongside a basic price. AssetSummaryData and StockReconcilSummaryData each wrap a cost
 * center, item code and type with a list of movement records for a single item.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.ReportParameters
{
    public class StockReconcilation
    {
        [Display (Name = "Type")]
        public string Type { get; set; }

        [Display (Name = "Cost Center")]
        public string CostCenter { get; set; }

        /// <summary>
        /// Option lists for the Type and Cost Center selectors; null until assigned.
        /// </summary>
        public List<CostCenter> CCCodesList { get; set; }
        public List<ReportStockItemType> TypeList { get; set; }

        /// <summary>
        /// Result rows, one list per item type.
        /// </summary>
        public List<AssetStockReconData> AssetData { get; set; }

        public List<SemiAssetStockReconData> SemiAssetList { get; set; }

        public List<ConsumableBoughtOutStockReconData> ConsumableBoughtOutList { get; set; }

        public List<AllStockReconData> AllDataList { get; set; }

        /// <summary>
        /// Report-level totals; as decimals they default to zero, so an unset total shows as 0
        /// rather than empty.
        /// </summary>
        public decimal Assetamt { get; set; }
        public decimal AssetCost { get; set; }
        public decimal Balancestockatccsemi { get; set; }
        public decimal RetTranssemi { get; set; }
        public decimal Balancestocksemi { get; set; }
        public decimal LostDamageamtsemi { get; set; }
        public decimal SemiassetMsgAmt { get; set; }
        public decimal AmountAgainstTotalRecievedCon { get; set; }
        public decimal AmountOfConsumedItemsAtCcCon { get; set; }
        public decimal AmountAgainstTotalTransferedToOtherCCCon { get; set; }
        public decimal AmountOfBalanceStockAtCCCon { get; set; }
        public decimal AmountOfLostAndDamagedCon { get; set; }
        public decimal TotalBalanceStockAmt { get; set; }
    }


    /// <summary>
    /// One option for the Type selector: the code and its description.
    /// </summary>
    public class ReportStockItemType
    {
        public string Type { get; set; }
        public string TypeDesc { get; set; }
    }


    /// <summary>
    /// One asset row with decimal price, quantity and balance but string dates, so dates must be
    /// parsed before any comparison.
    /// </summary>
    public class AssetStockReconData
    {
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string Specification { get; set; }
        public decimal Basicprice { get; set; }
        public decimal Quantity { get; set; }
        public string RecievedDate { get; set; }
        public string TransferDate { get; set; }
        public decimal BalanceAtSite { get; set; }
        public string Comments { get; set; }
        public string CCStorStatus { get; set; }
    }

    /// <summary>
    /// TotalRecievedAtCC, TotalOutFromCC and BalanceStockAtCC are stored as given and nothing here
    /// derives them from the part quantities, so code that changes one part must keep the totals
    /// consistent itself.
    /// </summary>
    public class SemiAssetStockReconData
    {
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string Specification { get; set; }
        public string Subdca { get; set; }
        public string Units { get; set; }

        public decimal rcv_frm_central { get; set; }
        public decimal rcv_frm_othercc { get; set; }
        public decimal purchased_at_cc { get; set; }
        public decimal TotalRecievedAtCC { get; set; }
        public decimal Trans_to_central { get; set; }
        public decimal Trans_to_othercc { get; set; }
        public decimal TotalOutFromCC { get; set; }
        public decimal BalanceStockAtCC { get; set; }
        public decimal lostdamaged_rep_accep { get; set; }
        public decimal BasicPrice { get; set; }
        public decimal AmountAgainstTotalRecievedCC { get; set; }
        public decimal AmountAgainstTotalReturnedCC { get; set; }
        public decimal AmtOfBalanceStockAtCC { get; set; }
        public decimal AmtOfLostDamage { get; set; }
        public string Comments { get; set; }
        public string CCStatus { get; set; }

    }

    /// <summary>
    /// Has the same movement columns as SemiAssetStockReconData, adds Issue_for_cons and
    /// AmtOfConsumedItemsAtCC, and has no sub-DCA code.
    /// </summary>
    public class ConsumableBoughtOutStockReconData
    {
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string Specification { get; set; }

        public string Units { get; set; }

        public decimal rcv_frm_central { get; set; }
        public decimal rcv_frm_othercc { get; set; }
        public decimal purchased_at_cc { get; set; }
        public decimal TotalRecievedAtCC { get; set; }
        public decimal Trans_to_central { get; set; }
        public decimal Trans_to_othercc { get; set; }
        public decimal Issue_for_cons { get; set; }
        public decimal TotalOutFromCC { get; set; }
        public decimal BalanceStockAtCC { get; set; }
        public decimal lostdamaged_rep_accep { get; set; }
        public decimal BasicPrice { get; set; }
        public decimal AmountAgainstTotalRecievedCC { get; set; }

        public decimal AmtOfConsumedItemsAtCC { get; set; }
        public decimal AmtAgainstTotalTransferedToOtherCC { get; set; }
        public decimal AmtOfBalanceStockAtCC { get; set; }
        public decimal AmtOfLostDamage { get; set; }
        public string Comments { get; set; }
        public string CCStatus { get; set; }

    }

    /// <summary>
    /// Combined row for all item types: adds lost_and_damage as a quantity column and carries
    /// amounts only for consumed, balance and damaged stock.
    /// </summary>
    public class AllStockReconData
    {
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string Specification { get; set; }
        public decimal BasicPrice { get; set; }
        public string Units { get; set; }
        public decimal rcv_frm_central { get; set; }
        public decimal rcv_frm_othercc { get; set; }
        public decimal purchased_at_cc { get; set; }
        public decimal TotalRecievedAtCC { get; set; }
        public decimal Trans_to_central { get; set; }
        public decimal Trans_to_othercc { get; set; }
        public decimal Issue_for_cons { get; set; }
        public decimal lost_and_damage { get; set; }
        public decimal TotalOutFromCC { get; set; }
        public decimal BalanceStockAtCC { get; set; }

        public decimal AmtOfConsumedAtCC { get; set; }
        public decimal BalanceStockAmtatCC { get; set; }
        public decimal AmtOfDamaged { get; set; }
        public string Comments { get; set; }
        public string CCStatus { get; set; }
    }

    /// <summary>
    /// One movement record of an asset, with reference number, remarks, and received and transfer
    /// dates held as strings.
    /// </summary>
    public class AssetSummary
    {
        public string ItemCode { get; set; }

        public string refno { get; set; }

        public string remarks { get; set; }

        public string RecievedDate { get; set; }

        public string transfer_date { get; set; }
    }

    /// <summary>
    /// Groups asset movement records for one cost center and item code; For and Type are plain
    /// strings carried alongside.
    /// </summary>
    public class AssetSummaryData
    {
        public string cccode { get; set; }

        public string itemcode { get; set; }

        public string For { get; set; }

        public string Type { get; set; }

        public List<AssetSummary> AssetsummaryList { get; set; }

    }

    /// <summary>
    /// One stock movement record: the receiving cost center, a decimal quantity, document number
    /// and date, PO number and remarks.
    /// </summary>
    public class StockReconcilSummary
    {
        public string RecievedCC { get; set; }

        public decimal quantity { get; set; }

        public string No { get; set; }

        public string Date { get; set; }

        public string po_no { get; set; }

        public string remarks { get; set; }

        public string ItemCode { get; set; }
    }

    /// <summary>
    /// Same wrapper shape as AssetSummaryData, but holding StockReconcilSummary records in
    /// summaryList.
    /// </summary>
    public class StockReconcilSummaryData
    {
        public string cccode { get; set; }

        public string itemcode { get; set; }

        public string For { get; set; }

        public string Type { get; set; }

        public List<StockReconcilSummary> summaryList { get; set; }
    }


}
