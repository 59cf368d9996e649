/*
 * Holds one lost or damaged report: header date, CC code, category and creator, per-item values
 * packed into strings, approval fields, and lists of items and approvers.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class LostDamagedData
    {
        public int Id { get; set; }
        public string Date { get; set; }
        public string CCCode { get; set; }
        public string Category { get; set; }
        public string Createdby { get; set; }
        public int Roleid { get; set; }
        /// <summary>
        /// itemids, itemcodes, Lostqtys, Damangedqtys and AvlQtys are single strings, separate from
        /// itemlist, whose layout this class does not define.
        /// </summary>
        public string itemids { get; set; }
        public string itemcodes { get; set; }
        public string Reporttype { get; set; }
        public string Lostqtys { get; set; }
        public string Damangedqtys { get; set; }
        public string Stocktype { get; set; }
        public string Remarks { get; set; }
        public string AvlQtys { get; set; }
        /// <summary>
        /// Id, Roleid, CategoryNo and MOID are ints, zero until set.
        /// </summary>
        public int CategoryNo { get; set; }
        public string Refno { get; set; }
        public int MOID { get; set; }
        public string Action { get; set; }
        public string ApprovalNote { get; set; }
        public string Status { get; set; }
        public string ApprovedUser { get; set; }
        public List<LostOrDamageItem> itemlist { get; set; }
        public List<ApprovedUserDetails> ApprUserList { get; set; }
    }
}
