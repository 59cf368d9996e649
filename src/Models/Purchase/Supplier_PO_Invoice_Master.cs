/*
 * Data for building a supplier invoice against a PO and MRR, with no logic of its own.
 * SupplierPOInvoice holds the vendor and GST choices, item rows, transport and other charges,
 * deductions, totals, exchange item and approval fields. MRRVendorDetails, MRRItemData,
 * TransportData, ExchangeITems and ExchangeData carry the pieces that fill it or go with it.
 * Amounts are decimals that default to 0, and items, charges and deductions appear both as typed
 * lists and as plural-named single strings.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models.Purchase
{
    /// <summary>
    /// None of the totals (CGSTTotal, SGSTTotal, IGSTTotal, ItemTotal, InvoiceValue, NetAmount,
    /// ChargesTotal, DeductionTotal) is computed here. Each holds whatever the caller stores, so
    /// they match MRRItemData only if the filling code makes them match.
    /// </summary>
    public class SupplierPOInvoice
    {
        [Display(Name = "Vendor Type")]
        public string VendorType { get; set; }
        [Display(Name = "MRR No")]
        public string MRR { get; set; }
        [Display(Name = "Vendor Id")]
        public string VendorId { get; set; }
        [Display(Name = "Vendor Name")]
        public string VendorName { get; set; }
        [Display(Name = "Account Head")]
        public string AccountHead { get; set; }
        [Display(Name = "Vendor GST No")]
        public string VendorGST { get; set; }
        [Display(Name = "GST Type")]
        public string GSTType { get; set; }
        [Display(Name = "GST Nos")]
        public string CompanyGST { get; set; }
        public List<VendorType> VendorTypeList { get; set; }
        public List<MRRNos> MrrList { get; set; }
        public List<TaxNo> vendorTaxlist { get; set; }
        public List<TaxNo> CompanyGSTlist { get; set; }
        /// <summary>
        /// igstapplicable is a bool and is false when unset. The IGST fields sit beside the CGST
        /// and SGST ones, and nothing in this class chooses between them.
        /// </summary>
        public bool igstapplicable { get; set; }
        public List<MRRItemData> MRRItemData { get; set; }
        public Decimal CGSTTotal { get; set; }
        public Decimal SGSTTotal { get; set; }
        public Decimal IGSTTotal { get; set; }
        public Decimal ItemTotal { get; set; }
        public List<DCA> lstTransportDCA { get; set; }
        public List<DCA> lstOtherDCA { get; set; }
        public List<DCA> lstDeductionDCA { get; set; }
        public List<SubDCAS> listTransportSubDCA { get; set; }

        [Display(Name = "Account Head")]
        public string TransportDCA { get; set; }
        [Display(Name = "Sub Account Head")]
        public string TransportSubDCA { get; set; }
        /// <summary>
        /// The transport charge keeps its own amount, percentages and tax amounts as separate
        /// decimals; nothing here derives the amounts from the percentages.
        /// </summary>
        [Display(Name = "Amount")]
        public decimal TransportAmount { get; set; }
        [Display(Name = "CGST%")]
        public decimal TransportCGSTpercent { get; set; }
        [Display(Name = "CGSTAmt")]
        public decimal TransportCGSTAmt { get; set; }
        [Display(Name = "SGST%")]
        public decimal TransportSGSTpercent { get; set; }
        [Display(Name = "SGSTAmt")]
        public decimal TransportSGSTAmt { get; set; }
        [Display(Name = "IGST%")]
        public decimal TransportIGSTpercent { get; set; }
        [Display(Name = "IGST Amt")]
        public decimal TransportIGSTAmt { get; set; }
        [Display(Name = "PO No")]
        public string PONo { get; set; }
        [Display(Name = "Invoice No")]
        public string InvoiceNo { get; set; }
        /// <summary>
        /// InvoiceDate and InvoiceMakingDate are strings, so nothing here checks their format or
        /// order.
        /// </summary>
        [Display(Name = "Invoice Date")]
        public string InvoiceDate { get; set; }

        [Display(Name = "Invoice Making Date")]
        public string InvoiceMakingDate { get; set; }

        [Display(Name = "Basic Value")]
        public decimal BasicValue { get; set; }
        [Display(Name = "Invoice Value")]
        public decimal InvoiceValue { get; set; }
        [Display(Name = "NetAmount")]
        public decimal NetAmount { get; set; }
        [Display(Name = "CGSTAmt")]
        public decimal InvTotalCGSTAmt { get; set; }
        [Display(Name = "SGSTAmt")]
        public decimal InvTotalSGSTAmt { get; set; }
        [Display(Name = "IGSTAmt")]
        public decimal InvTotalIGSTAmt { get; set; }
        public Decimal InvGSTTotal { get; set; }
        public string CCCode { get; set; }
        /// <summary>
        /// Itemids, ItemAmts and the three percent strings are single strings next to the
        /// MRRItemData list. If they carry one entry per item, they must all list items in the same
        /// order so positions match.
        /// </summary>
        public string Itemids { get; set; }
        public string ItemAmts { get; set; }
        public string CGSTpercents { get; set; }
        public string SGSTpercents { get; set; }
        public string IGSTpercents { get; set; }
        /// <summary>
        /// Other charges and deductions each come as three strings (Otherchargedcas,
        /// Otherchargesdcas, Otherchargeamounts and their Deduction counterparts) and also as
        /// OtherDeductionDetails lists. Entries in the three strings have to stay aligned if
        /// several are packed.
        /// </summary>
        public string Otherchargedcas { get; set; }
        public string Otherchargesdcas { get; set; }
        public string Otherchargeamounts { get; set; }
        public string Deductiondcas { get; set; }
        public string Deductionsdcas { get; set; }
        public string Deductionamounts { get; set; }
        public int MOID { get; set; }
        public int RoleId { get; set; }

        public string CreatedBy { get; set; }
        public string ApprovedUser { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// InvoiceId, like MOID and RoleId, is an int that reads as 0 when unset.
        /// </summary>
        public int InvoiceId { get; set; }
        public List<OtherDeductionDetails> OtherChargeList { get; set; }
        public List<OtherDeductionDetails> DeductionList { get; set; }
        public string ApprovalNote { get; set; }
        public string Action { get; set; }
        public List<ApprovedUserDetails> ApprUserList { get; set; }
        public decimal ChargesTotal { get; set; }
        public decimal DeductionTotal { get; set; }

        public string Cgstsdca { get; set; }
        public string Sgstsdca { get; set; }
        public string Igstsdca { get; set; }
        public string Taxdca { get; set; }


        [Display(Name = "Exchange Item")]
        public string ExchangeItem { get; set; }
        public List<ExchangeITems> ExchangeITemslist { get; set; }
        [Display(Name = "Sale Value")]
        public decimal ExItemAmount { get; set; }


        /// <summary>
        /// isExchangeExist is a string, not a bool, so its values are whatever text the filling
        /// code uses.
        /// </summary>
        public string isExchangeExist { get; set; }

        /// <summary>
        /// Advance is a decimal that defaults to 0; MRRVendorDetails carries a field with the same
        /// name and type.
        /// </summary>
        public decimal Advance { get; set; }

    }

    public class MRRNos
    {
        public string MRRNo { get; set; }
        public string MRRNoDesc { get; set; }

    }

    /// <summary>
    /// MRRVendorDetails groups vendor, DCA, tax numbers, PO, cost center, exchange items and
    /// advance. Several of its fields match SupplierPOInvoice fields by name and type.
    /// </summary>
    public class MRRVendorDetails
    {
        public string VendorCode { get; set; }
        public string VendorName { get; set; }
        public string DcaCode { get; set; }
        public List<TaxNo> vendorTaxlist { get; set; }
        public string PONo { get; set; }
        public string CCCode { get; set; }
        /// <summary>
        /// isAssetPO is a bool and is false when unset.
        /// </summary>
        public bool isAssetPO { get; set; }

        public string ExchangeItem { get; set; }
        public List<ExchangeITems> ExchangeITemslist { get; set; }

        public decimal Advance { get; set; }
    }

    /// <summary>
    /// MRRItemData holds one item row with quantity, price, amount and GST values as decimals.
    /// Amount and the GST amounts are stored values and are not computed here from Requestedqty,
    /// NewBasicprice or the percentages.
    /// </summary>
    public class MRRItemData
    {
        public int Id { get; set; }
        public string itemcode { get; set; }
        public string itemname { get; set; }
        public string specification { get; set; }
        public string dcacode { get; set; }
        public string subdcacode { get; set; }
        public string units { get; set; }
        public decimal Requestedqty { get; set; }
        public decimal NewBasicprice { get; set; }
        public decimal Amount { get; set; }
        public decimal CGSTpercent { get; set; }
        public decimal CGSTAmt { get; set; }
        public decimal SGSTpercent { get; set; }
        public decimal SGSTAmt { get; set; }
        public decimal IGSTpercent { get; set; }
        public decimal IGSTAmt { get; set; }
    }

    /// <summary>
    /// TransportData pairs a list of DCA with a list of SubDCAS, matching the types of
    /// SupplierPOInvoice.lstTransportDCA and listTransportSubDCA.
    /// </summary>
    public class TransportData
    {
        public List<DCA> lstDCA { get; set; }
        public List<SubDCAS> lstSubDCA { get; set; }
    }

    public class ExchangeITems
    {
        public string itemcode { get; set; }
        public string itemcodeDesc { get; set; }
    }
    /// <summary>
    /// ExchangeData pairs an item code with a decimal Amount, while ExchangeITems pairs the code
    /// with a description string.
    /// </summary>
    public class ExchangeData
    {
        public string itemcode { get; set; }
        public decimal Amount { get; set; }
    }




}
