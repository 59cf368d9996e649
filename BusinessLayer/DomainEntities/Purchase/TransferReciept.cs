/*
 * Carries item transfer and receipt data: reference, indent and cost codes, item details, issued,
 * lost, damaged, raised and received quantities with their sums, MRR and PO references, and
 * workflow fields. Every property, including amounts, quantities, ids, dates and role ids, is a
 * string, so nothing here checks format or range.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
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
        /// <summary>
        /// Single quantities sit beside plural strings and Sum* totals; nothing keeps them
        /// consistent, e.g. IssuedQtys holding rows of 3 and 4 gives SumIssuedQty 7 only if it is
        /// set that way.
        /// </summary>
        public string IssuedQty { get; set; }
        /// <summary>
        /// Lost and LostQty, and Damaged and DamagedQty, are separate properties; setting one
        /// leaves the other unchanged.
        /// </summary>
        public string Lost { get; set; }
        public string Damaged { get; set; }
        public string ItemCodes { get; set; }
        public string Amts { get; set; }
        public string IssuedQtys { get; set; }
        public string LostQtys { get; set; }
        public string DamagedQtys { get; set; }
        public string Remarks { get; set; }
        public string SumLostQty { get; set; }
        public string SumDamagedQty { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// Roleid and Moid are strings here, while RoleId and MOID are int on the purchase
        /// entities, so copying between them needs conversion.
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
        /// <summary>
        /// BalanceQty is stored text; nothing here derives it from RaisedQty and RecievedQty.
        /// </summary>
        public string BalanceQty { get; set; }
        public string OldMrrno { get; set; }
        public string PreviousRecievedQty { get; set; }
        public string VendorName { get; set; }
    }
}
