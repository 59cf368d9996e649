/*
 * Carries a supplier invoice made against MRR entries: vendor and GST details, MRR items with
 * CGST, SGST and IGST totals, transport charges with their own tax percentages and amounts,
 * invoice dates and values, other charges and deductions, exchange items, advance and approval
 * workflow fields. Item data travels twice, as MRRItemData rows and as the single strings Itemids,
 * ItemAmts and the three percent strings. Lookup lists for vendor types, MRRs, tax numbers and
 * DCAs sit beside the chosen values.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class SupplierPOInvoice
    {
        public string VendorType { get; set; }
        public string MRR { get; set; }
        public string VendorId { get; set; }
        public string VendorName { get; set; }
        public string AccountHead { get; set; }
        public string VendorGST { get; set; }
        public string GSTType { get; set; }
        public string CompanyGST { get; set; }
        public List<VendorType> VendorTypeList { get; set; }
        public List<MRRNos> MrrList { get; set; }
        public List<TaxNo> vendorTaxlist { get; set; }
        public List<TaxNo> CompanyGSTlist { get; set; }
        /// <summary>
        /// igstapplicable is a plain bool, false until set; the CGST, SGST and IGST fields are all
        /// kept whatever its value.
        /// </summary>
        public bool igstapplicable { get; set; }
        public List<MRRItemData> MRRItemData { get; set; }
        /// <summary>
        /// Decimal and decimal name the same type in C#, so these totals combine freely with the
        /// other decimal fields.
        /// </summary>
        public Decimal CGSTTotal { get; set; }
        public Decimal SGSTTotal { get; set; }
        public Decimal IGSTTotal { get; set; }
        public Decimal ItemTotal { get; set; }
        public List<DCA> lstTransportDCA { get; set; }
        public List<DCA> lstOtherDCA { get; set; }
        public List<DCA> lstDeductionDCA { get; set; }
        public List<SubDCAS> listTransportSubDCA { get; set; }
        public string TransportDCA { get; set; }
        public string TransportSubDCA { get; set; }
        public decimal TransportAmount { get; set; }
        /// <summary>
        /// Each tax percent is stored apart from its amount; nothing here derives one from the
        /// other, e.g. TransportAmount 1000 at 9 percent gives 90 only if something computes and
        /// sets it.
        /// </summary>
        public decimal TransportCGSTpercent { get; set; }
        public decimal TransportCGSTAmt { get; set; }
        public decimal TransportSGSTpercent { get; set; }
        public decimal TransportSGSTAmt { get; set; }
        public decimal TransportIGSTpercent { get; set; }
        public decimal TransportIGSTAmt { get; set; }
        public string PONo { get; set; }
        public string InvoiceNo { get; set; }
        public string InvoiceDate { get; set; }
        public string InvoiceMakingDate { get; set; }
        public decimal BasicValue { get; set; }
        public decimal InvoiceValue { get; set; }
        public decimal NetAmount { get; set; }
        public decimal InvTotalCGSTAmt { get; set; }
        public decimal InvTotalSGSTAmt { get; set; }
        public decimal InvTotalIGSTAmt { get; set; }
        public Decimal InvGSTTotal { get; set; }
        public string CCCode { get; set; }
        /// <summary>
        /// Itemids, ItemAmts and the three percent strings each hold all rows in one string;
        /// nothing here checks that they agree in row count.
        /// </summary>
        public string Itemids { get; set; }
        public string ItemAmts { get; set; }
        public string CGSTpercents { get; set; }
        public string SGSTpercents { get; set; }
        public string IGSTpercents { get; set; }
        /// <summary>
        /// Other-charge and deduction data appear both as these strings and as OtherChargeList and
        /// DeductionList; nothing in this class fills one from the other.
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
        public string ExchangeItem { get; set; }
        public List<ExchangeITems> ExchangeITemslist { get; set; }
        public decimal ExItemAmount { get; set; }
        /// <summary>
        /// isExchangeExist is a string rather than a bool, so it has no false default and starts
        /// null.
        /// </summary>
        public string isExchangeExist { get; set; }
        public decimal Advance { get; set; }
    }
}
