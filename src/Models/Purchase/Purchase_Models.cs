/*
 * Data classes for purchase-side screens and reports: TDS reports and payments, cost-center
 * transfers and their receipts, transit-day extensions, vendor records, a bank report and indent
 * views. None has methods; each is a set of auto-properties that other code fills and reads, with
 * DataAnnotations Display names as field labels. Several classes pair filter fields with lists of
 * small id/value types, while TDSReportData, TransferCostCenters1 and TDSPayData wrap lists of the
 * row classes. VendorTDSPayment and TDSPayData refer to each other, so one payment can carry
 * another payment and a list of them.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;
namespace LanroMex.Models.Purchase
{
    /// <summary>
    /// TDSReport holds both search fields (cost center, category, sub DCA, IT code, date range) and
    /// row fields (invoice, vendor, amounts). TDSReportData holds lists of it, so which fields are
    /// set depends on where an instance comes from.
    /// </summary>
    public class TDSReport
    {


        /// <summary>
        /// The Display names only set the labels shown for these fields; the values themselves are
        /// plain strings with no validation attributes here.
        /// </summary>
        [Display(Name = "Cost Center")]
        public string Costcenter { get; set; }

        [Display(Name = "Search By Category")]
        public string ItemCategoryCode { get; set; }
        [Display(Name = "Sub DCA")]
        public string Subdca { get; set; }
        [Display(Name = "IT Code")]
        public string Itcode { get; set; }

        /// <summary>
        /// FromDate and ToDate are strings, so nothing here checks their format or compares them.
        /// </summary>
        [Display(Name = "From Date")]
        public string FromDate { get; set; }

        [Display(Name = "To Date")]
        public string ToDate { get; set; }
        public string View { get; set; }
        public string PaymentDate { get; set; }
        public string date { get; set; }
        public string InvoiceNo { get; set; }
        public string VendorName { get; set; }
        public string CCCode { get; set; }
        public string ITCode { get; set; }
        /// <summary>
        /// Basicvalue, TdsAmount and TdsAmountBal are strings, unlike the decimal amounts on
        /// VendorTDSPayment. Any arithmetic has to parse them first and deal with blank or
        /// non-numeric text there.
        /// </summary>
        public string Basicvalue { get; set; }
        public string TdsAmount { get; set; }
        public string TdsAmountBal { get; set; }
        public string panno { get; set; }
        public string MITCode { get; set; }
        public string MITName { get; set; }

        public string MTdsAmountBal { get; set; }
        public string MBasicvalue { get; set; }

        /// <summary>
        /// Each element of these lists pairs an id string with a value string (CCID/CCVAL,
        /// CATID/CATVAL, SUBID/SUBVAL, ITID/ITVAL).
        /// </summary>
        public List<TDSCostCenters> CCTDSList { get; set; }

        public List<SearchCategory> SearchCategoryList { get; set; }
        public List<Searchsubdca> SearchSubdcaList { get; set; }
        public List<Searchitcode> SearchitcodeList { get; set; }

        public string TDSITCode { get; set; }
        /// <summary>
        /// VendorTaxId is an int, so it reads as 0 when unset.
        /// </summary>
        public int VendorTaxId { get; set; }
    }



    /// <summary>
    /// TDSCostCenters, TransferCostCenters and CostCenters have the same two string fields but are
    /// separate types. A list of one cannot be assigned to a property typed with another without
    /// copying.
    /// </summary>
    public class TDSCostCenters
    {
        public string CCID { get; set; }
        public string CCVAL { get; set; }
    }

    public class SearchCategory
    {
        public string CATID { get; set; }
        public string CATVAL { get; set; }
    }

    public class Searchsubdca
    {
        public string SUBID { get; set; }
        public string SUBVAL { get; set; }
    }
    public class Searchitcode
    {
        public string ITID { get; set; }
        public string ITVAL { get; set; }
    }

    /// <summary>
    /// TDSData and ITData are both lists of TDSReport; only the property tells them apart.
    /// </summary>
    public class TDSReportData
    {
        public List<TDSReport> TDSData { get; set; }
        public List<TDSReport> ITData { get; set; }
    }
    /// <summary>
    /// Transfer, like TDSReport, mixes filter fields (cost center, date range) with row fields
    /// (reference, source and target cost center, item, quantity, depreciation, status), all stored
    /// as strings.
    /// </summary>
    public class Transfer
    {
        [Display(Name = "Cost Center")]
        public string Costcenter { get; set; }
        [Display(Name = "From Date")]
        public string FromDate { get; set; }

        [Display(Name = "To Date")]
        public string ToDate { get; set; }
        public string Rid { get; set; }
        public string RefNo { get; set; }
        public string FromCC { get; set; }
        public string ToCC { get; set; }
        public string Date { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string Specification { get; set; }
        public string Basic { get; set; }
        public string TransferredQty { get; set; }
        public string DepriciationPercentage { get; set; }
        public string DepriciationAmount { get; set; }
        public string Status { get; set; }
        public string Value { get; set; }
        public string Remarks { get; set; }
        public List<TransferCostCenters> CCList { get; set; }

    }

    public class TransferCostCenters
    {
        public string CCID { get; set; }
        public string CCVAL { get; set; }
    }
    /// <summary>
    /// TransferReciept has per-item fields (ItemCode, Amount, IssuedQty, Lost, Damaged) and
    /// plural-named strings (ItemCodes, Amts, IssuedQtys, LostQtys, DamagedQtys, ICCCodes). Because
    /// the plural fields are single strings, any set of items packed into them has to keep the same
    /// order in every field so positions line up.
    /// </summary>
    public class TransferReciept
    {
        public string RefNo { get; set; }
        public string Type { get; set; }
        public string IndentNo { get; set; }
        public string CCCode { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string Specification { get; set; }
        public string DcaCode { get; set; }
        public string SubDCAcode { get; set; }
        public string Units { get; set; }
        public string Amount { get; set; }
        public string IssuedQty { get; set; }
        public string Lost { get; set; }
        public string Damaged { get; set; }
        public string ItemCodes { get; set; }
        public string Amts { get; set; }
        public string IssuedQtys { get; set; }
        public string LostQtys { get; set; }
        public string DamagedQtys { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// The Sum fields are separate strings; nothing here computes them from the per-item
        /// quantities, so they hold whatever the caller stores.
        /// </summary>
        public string SumLostQty { get; set; }
        public string SumDamagedQty { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// Roleid, Moid and Id are strings here, while other classes in this file use int RoleId
        /// and MOID, so values moving between them need conversion.
        /// </summary>
        public string Roleid { get; set; }
        public string Rid { get; set; }
        public string Date { get; set; }
        public string ICCCodes { get; set; }
        public string PresentLevel { get; set; }
        public string Mrrno { get; set; }
        public string Moid { get; set; }
        public string LostQty { get; set; }
        public string DamagedQty { get; set; }
        public string Appstatus { get; set; }
        public string Id { get; set; }
        public string Basic { get; set; }
        public string SumIssuedQty { get; set; }
        public string RaisedQty { get; set; }
        public string RecievedQty { get; set; }
        public string SumRaisedQty { get; set; }
        public string SumRecievedQty { get; set; }
        public string PoNo { get; set; }
        public string MrrType { get; set; }
        public string CCType { get; set; }
        public string MrrStatus { get; set; }
        public string BalanceQty { get; set; }
        public string OldMrrno { get; set; }
        public string PreviousRecievedQty { get; set; }
        public string VendorName { get; set; }
    }

    /// <summary>
    /// TransferCostCenters1 groups TransferReciept rows under one Type string, while each row also
    /// carries its own Type.
    /// </summary>
    public class TransferCostCenters1
    {
        public string Type { get; set; }
        public List<TransferReciept> TRList { get; set; }
    }


    public class TransitDays
    {
        public string PONO { get; set; }
        public string Transtype { get; set; }
        public string Action { get; set; }
        /// <summary>
        /// NoofExtendDays and RoleId are ints that read as 0 when unset; POData is a list of
        /// POQuantityData.
        /// </summary>
        public int NoofExtendDays { get; set; }
        public int RoleId { get; set; }
        public string CreatedBy { get; set; }
        public List<POQuantityData> POData { get; set; }

    }
    /// <summary>
    /// Vendor holds one vendor record along with option lists for types, states, nature, master and
    /// sub groups, and TDS choices.
    /// </summary>
    public class Vendor
    {
        public int VendorId { get; set; }
        [Display(Name = "Vendor Code")]
        public string VendorCode { get; set; }
        public string Type { get; set; }
        [Display(Name = "Vendor Name")]
        public string VendorName { get; set; }
        public string Address { get; set; }
        [Display(Name = "Phone No")]
        public string Phoneno { get; set; }
        [Display(Name = "Mobile No")]
        public string MobileNo { get; set; }
        public string Date { get; set; }
        public string PanNo { get; set; }
        public string CstNo { get; set; }
        [Display(Name = "PFReg No")]
        public string PFRegNo { get; set; }
        [Display(Name = "IS GstApplicable")]
        public string GstApplicable { get; set; }
        [Display(Name = "Bank Name")]
        public string BankName { get; set; }
        [Display(Name = "Account No")]
        public string AccountNo { get; set; }
        [Display(Name = "IFSC Code")]
        public string IFSCode { get; set; }
        /// <summary>
        /// WorkFlowLevelId and SubGroupId are ints, while NatureGroupId and GroupId are strings, so
        /// code that reads group ids has to handle both types.
        /// </summary>
        public int WorkFlowLevelId { get; set; }
        public string NatureGroupId { get; set; }
        public string GroupId { get; set; }
        public int SubGroupId { get; set; }
        public string VendorStatus { get; set; }
        public string Remarks { get; set; }
        public string ApprovalNote { get; set; }
        public string Status { get; set; }
        [Display(Name = "Nature of Group")]
        public string NatureGroupName { get; set; }
        [Display(Name = "Master Group")]
        public string MasterGroup { get; set; }
        [Display(Name = "Sub Group")]
        public string SubGroup { get; set; }
        [Display(Name = "State")]
        public string State { get; set; }
        /// <summary>
        /// GST_No is a decimal and defaults to 0 when unset; the per-state tax numbers are held
        /// separately as strings in VendorGSTData and GSTNoList.
        /// </summary>
        [Display(Name = "GST Number")]
        public decimal GST_No { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public List<VendorType> VendorTypeList { get; set; }
        public List<State> StatesList { get; set; }
        public List<NaturOfGroups> VendorNatureOfGroups { get; set; }
        public List<MasterGroup> VendorMasterGroups { get; set; }
        public List<SubGroup> VendorSubGroups { get; set; }
        /// <summary>
        /// GSTStatesList and GSTNoList are single strings, while VendorGSTData holds StateName,
        /// StateId and TaxNo per entry. If states and numbers are packed into the two strings, both
        /// must keep the same order.
        /// </summary>
        public string GSTStatesList { get; set; }
        public string GSTNoList { get; set; }
        public int RoleId { get; set; }
        public string Action { get; set; }
        public string CloseStatus { get; set; }
        public int MOID { get; set; }
        public string CheckUpdationType { get; set; }
        public List<VendorGSTDetails> VendorGSTData { get; set; }
        [Display(Name = "Is TDS Applicable?")]
        public string TDSApplicable { get; set; }
        [Display(Name = "TDS Name")]
        public string TDSCode { get; set; }
        public List<TdsApplicable> TDSApplicablelist { get; set; }
        public List<TdsCodes> TDSCodelist { get; set; }
    }

    public class VendorType
    {
        public string Type { get; set; }
        public string Name { get; set; }
    }
    /// <summary>
    /// StateId is an int, so an entry that sets only StateName still reads StateId as 0.
    /// </summary>
    public class VendorGSTDetails
    {
        public string StateName { get; set; }
        public int StateId { get; set; }
        public string TaxNo { get; set; }

    }
    public class TdsApplicable
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class TdsCodes
    {
        public string TdsCode { get; set; }
        public string TdsName { get; set; }
    }

    /// <summary>
    /// VendorTDSPayment carries the filter fields, the payment details (bank, mode, number, date,
    /// amount, remarks) and per-deduction values. It is also the element type of
    /// TDSPayData.TaxDeductionData.
    /// </summary>
    public class VendorTDSPayment
    {
        [Display(Name = "Cost Center")]
        public string CostCenter { get; set; }
        [Display(Name = "Search By Category")]
        public string ItemCategoryCode { get; set; }
        [Display(Name = "Sub DCA")]
        public string Subdca { get; set; }
        [Display(Name = "IT Code")]
        public string ITCode { get; set; }

        [Display(Name = "From Date")]
        public string FromDate { get; set; }

        [Display(Name = "To Date")]
        public string ToDate { get; set; }
        public List<TDSCostCenters> CCTDSList { get; set; }

        public List<SearchCategory> SearchCategoryList { get; set; }
        public List<Searchsubdca> SearchSubdcaList { get; set; }
        public List<Searchitcode> SearchitcodeList { get; set; }
        public List<BankDetails> BankNamesList { get; set; }
        public List<PayMode> PayModeList { get; set; }
        public string Name { get; set; }

        [Display(Name = "Bank")]
        public string BankId { get; set; }

        [Display(Name = "Mode of Pay")]
        public string ModeofPay { get; set; }

        [Display(Name = "Transaction No")]
        public string Number { get; set; }
        [Display(Name = "Transaction Date")]
        public string TransactionDate { get; set; }

        /// <summary>
        /// TransactionAmount is a string, while DeductionAmount, DeductionBalance and InvBasicValue
        /// are decimals that default to 0.
        /// </summary>
        [Display(Name = "Transaction Amount")]
        public string TransactionAmount { get; set; }
        [Display(Name = "Remarks")]
        public string Remarks { get; set; }
        public string Createdby { get; set; }
        /// <summary>
        /// Ids, Amounts, Inovicenos, InoviceDates and InoviceMakingDates are single strings. If
        /// they carry one entry per deduction, the entries have to stay in the same order across
        /// all of them.
        /// </summary>
        public string Ids { get; set; }
        public string Amounts { get; set; }
        public string Inovicenos { get; set; }
        public string InoviceDates { get; set; }
        public int RoleId { get; set; }
        public string TransactionRefNo { get; set; }
        public string CCName { get; set; }
        public string DCACode { get; set; }
        public Decimal DeductionAmount { get; set; }
        public Decimal DeductionBalance { get; set; }
        public Decimal InvBasicValue { get; set; }
        public string InoviceMakingDates { get; set; }
        public string Action { get; set; }
        /// <summary>
        /// tDSPay points to a TDSPayData whose TransactionData is itself a VendorTDSPayment, so an
        /// instance graph can nest as deep as the filling code builds it.
        /// </summary>
        public TDSPayData tDSPay { get; set; }
        public List<ApprovedData> ApprovalDatalst { get; set; }
        public string TransactionStatus { get; set; }
        public int MOID { get; set; }
    }

    /// <summary>
    /// TDSPayData separates one transaction (TransactionData) from its list of deductions
    /// (TaxDeductionData), both typed as VendorTDSPayment.
    /// </summary>
    public class TDSPayData
    {
        public VendorTDSPayment TransactionData { get; set; }
        public List<VendorTDSPayment> TaxDeductionData { get; set; }
    }

    public class ApprovedData
    {
        public string Rolename { get; set; }
        public string Empname { get; set; }
        public string Remarks { get; set; }
    }
    /// <summary>
    /// ViewBankReport keeps MinimumBalance and CurrentBalance as decimals that read as 0 when
    /// unset, and the opening date as a string.
    /// </summary>
    public class ViewBankReport
    {
        public string BankName { get; set; }
        public string AcHolderName { get; set; }
        public string ACNo { get; set; }
        public string AcOpeningDate { get; set; }
        public decimal MinimumBalance { get; set; }
        public string BankAddress { get; set; }
        public decimal CurrentBalance { get; set; }
        public string AcType { get; set; }
    }


    /// <summary>
    /// ViewIndents, like Transfer, holds a cost-center and date-range filter plus indent row
    /// fields, all strings, and a CostCenters list.
    /// </summary>
    public class ViewIndents
    {
        [Display(Name = "Cost Center")]
        public string Costcenter { get; set; }
        [Display(Name = "From Date")]
        public string FromDate { get; set; }

        [Display(Name = "To Date")]
        public string ToDate { get; set; }
        public string CCVal { get; set; }
        public string Indentno { get; set; }
        public string Date { get; set; }
        public string Amount { get; set; }
        public string Itemcode { get; set; }
        public string Basic { get; set; }
        public string RaisedQty { get; set; }
        public string TransferredQty { get; set; }
        public string Indid { get; set; }
        public string FromCC { get; set; }
        public string ItemStatus { get; set; }
        public string Remarks { get; set; }
        public string Refno { get; set; }
        public string Itemname { get; set; }
        public string Specification { get; set; }
        public string PurchasedQty { get; set; }
        public string IndentValue { get; set; }
        public string TransferredValue { get; set; }
        public string ActuallQty { get; set; }

        public List<CostCenters> CCList { get; set; }

    }

    public class CostCenters
    {
        public string CCID { get; set; }
        public string CCVAL { get; set; }
    }
}
