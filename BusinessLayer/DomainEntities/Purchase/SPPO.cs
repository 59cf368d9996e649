/*
 * Carries one SPPO record: number, vendor, dates kept as text, totals and balance, CC, DCA and
 * SubDCA codes, workflow fields such as Status, RoleId and Action, lookup lists for vendors and
 * codes, terms and approvers. Item rows come in two shapes, as the single strings ItemDescs
 * through ItemAmounts and as the ItemDescList of SPPOItems. All members are public auto-properties
 * with no checks, so lists stay null and numbers stay zero until set.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class SPPO
    {
        public int SPPOId { get; set; }
        public string SPPONo { get; set; }
        public string VendorCode { get; set; }
        public string SPPOStartDate { get; set; }
        public string SPPOEndDate { get; set; }
        /// <summary>
        /// TotalValue, Balance and Rate are double but Quantity is decimal, so a product such as
        /// Rate * (double)Quantity needs an explicit cast.
        /// </summary>
        public double TotalValue { get; set; }
        public double Balance { get; set; }
        public string CCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDcaCode { get; set; }
        public string ITCode { get; set; }
        /// <summary>
        /// Unit is an int here while SPPOItems.Unit is a string, so copying between them needs a
        /// conversion.
        /// </summary>
        public int Unit { get; set; }
        public double Rate { get; set; }
        public decimal Quantity { get; set; }
        public string Remarks { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public int WorkFlowLevelId { get; set; }
        public string CreatedBy { get; set; }
        public List<Vendor> VendorsList { get; set; }
        public List<CostCenter> CCList { get; set; }
        public List<DCA> DCAList { get; set; }
        public List<SubDCA> SubDCAList { get; set; }
        public int RoleId { get; set; }
        public string Action { get; set; }
        /// <summary>
        /// Each Item* property holds all rows in one string; nothing here fixes a separator or
        /// checks that the seven strings agree in row count.
        /// </summary>
        public string ItemDescs { get; set; }
        public string ItemUnits { get; set; }
        public string ItemQtys { get; set; }
        public string ItemRates { get; set; }
        public string ItemClientRates { get; set; }
        public string ItemPWRRate { get; set; }
        public string ItemAmounts { get; set; }
        public string VendorName { get; set; }
        public string CCName { get; set; }
        public string DCAName { get; set; }
        public string SubDCAName { get; set; }
        public int MOID { get; set; }
        public List<SPPOItems> ItemDescList { get; set; }
        public List<ItemTerms> TermsList { get; set; }
        public List<ApprovedUserDetails> ApprUserList { get; set; }
        /// <summary>
        /// OldDCACode and OldPOValue sit beside DCACode and TotalValue; nothing in this class keeps
        /// either pair in step.
        /// </summary>
        public string OldDCACode { get; set; }
        public double OldPOValue { get; set; }
        public string ApprovedUser { get; set; }
        public string POStatus { get; set; }
    }
}
