/*
 * Carries an amendment of an existing SPPO: its value, balance and dates, plus, minus and total
 * amendment figures, old and new item data, terms, workflow fields and lookup lists for vendors,
 * CCs, POs and approvers. Old rows use the OldItem* strings, including ids and amend types, while
 * new rows use the NewItem* strings with NewItemIds; ItemDescList holds rows as SPPOAmendItems.
 * Money is double apart from OldReturnAmount and OldAmendAmount, which are decimal.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class SPPOAmend
    {
        public int AmendId { get; set; }
        public string VendorCode { get; set; }
        public string CCCode { get; set; }
        public string DCACode { get; set; }
        public string SPPONo { get; set; }
        public string AmendDate { get; set; }
        public double POValue { get; set; }
        public double POBalance { get; set; }
        public string PODate { get; set; }
        /// <summary>
        /// AmendMinusValue, AmendPlusValue and AmendTotalValue are independent fields; nothing in
        /// this class derives the total from the other two.
        /// </summary>
        public double AmendMinusValue { get; set; }
        public double AmendPlusValue { get; set; }
        public double AmendTotalValue { get; set; }
        public double SubstractAmount { get; set; }
        public double AmendAmount { get; set; }
        public string Terms { get; set; }
        public int RoleId { get; set; }
        public string Action { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// Each OldItem* property holds all rows in one string; nothing here checks that the nine
        /// strings agree in row count.
        /// </summary>
        public string OldItemIds { get; set; }
        public string OldItemDescs { get; set; }
        public string OldItemUnits { get; set; }
        public string OldItemQtys { get; set; }
        public string OldItemRates { get; set; }
        public string OldItemClientRates { get; set; }
        public string OldItemPWRRate { get; set; }
        public string OldItemAmounts { get; set; }
        public string OldItemAmendTypes { get; set; }
        /// <summary>
        /// The NewItem* strings, together with NewItemIds below, are likewise unchecked against one
        /// another.
        /// </summary>
        public string NewItemDescriptions { get; set; }
        public string NewItemUnits { get; set; }
        public string NewItemQtys { get; set; }
        public string NewItemRates { get; set; }
        public string NewItemClientRates { get; set; }
        public string NewItemPWRRate { get; set; }
        public string NewItemAmounts { get; set; }
        public string ApprovedUser { get; set; }
        public string Status { get; set; }
        public int MOID { get; set; }
        public string VendorName { get; set; }
        public List<SPPOAmendItems> ItemDescList { get; set; }
        public List<Vendor> VendorsList { get; set; }
        public List<CostCenter> CCList { get; set; }
        public List<PONumbers> POList { get; set; }
        public List<ItemTerms> TermsList { get; set; }
        public List<ApprovedUserDetails> ApprUserList { get; set; }
        public List<AmendItemTerms> AmendTermsList { get; set; }
        public double TotalPOValue { get; set; }
        public double OldPOValue { get; set; }
        public double ItemSubTotal { get; set; }
        public string ApprovalNote { get; set; }
        public double OldBalance { get; set; }
        public string OldTerms { get; set; }
        public string NewItemIds { get; set; }
        /// <summary>
        /// These two are decimal while the other money fields are double, so arithmetic that mixes
        /// them needs an explicit cast.
        /// </summary>
        public decimal OldReturnAmount { get; set; }
        public decimal OldAmendAmount { get; set; }
    }
}
