/*
 * Records stock reported lost or damaged at a cost center. LostOrDamageItem holds one item row
 * with lost and damaged quantities and an amount. LostDamagedData holds the report header, the
 * items both as a typed list and as plural strings packed into single text values, and the
 * approval fields with their list of approvers.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace LanroMex.Models.Purchase
{
    /// <summary>
    /// Lost, Damaged, quantity and avlqty are all strings, so any check that lost plus damaged
    /// stays within the available quantity requires parsing.
    /// </summary>
    public class LostOrDamageItem
    {
        public int id { get; set; }

        public string itemcode { get; set; }

        public string itemname { get; set; }

        public string specification { get; set; }

        public string dcacode { get; set; }

        public string subdcacode { get; set; }

        public string units { get; set; }

        public string quantity { get; set; }

        public string ReportType { get; set; }

        public string avlqty { get; set; }

        public string CCCode { get; set; }
        public string Lost { get; set; }
        public string Damaged { get; set; }
        /// <summary>
        /// The only numeric measure in the row, a decimal that defaults to 0 when not supplied.
        /// </summary>
        public decimal Amount { get; set; }
        public string itemstatus { get; set; }
        public string Remarks { get; set; }
    }
    public class LostDamagedData
    {
        public int Id { get; set; }

        public string Date { get; set; }

        public string CCCode { get; set; }

        public string Category { get; set; }

        public string Createdby { get; set; }

        /// <summary>
        /// An int here, while most other models in this namespace hold RoleID as a string.
        /// </summary>
        public int Roleid { get; set; }

        /// <summary>
        /// Plural strings holding several items' values in one text each. Their order has to line
        /// up across itemids, itemcodes, Lostqtys, Damangedqtys and AvlQtys for the rows to pair
        /// up.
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
        /// Category as an int, separate from the Category string above; the two are not
        /// synchronized by this class.
        /// </summary>
        public int CategoryNo { get; set; }

        public string Refno { get; set; }

        public int MOID { get; set; }

        public string Action { get; set; }

        public string ApprovalNote { get; set; }

        public string Status { get; set; }

        public string ApprovedUser { get; set; }

        /// <summary>
        /// A typed form of the same rows that the packed strings carry. This class does not keep
        /// the two forms in step.
        /// </summary>
        public List<LostOrDamageItem> itemlist { get; set; }

        public List<ApprovedUserDetails> ApprUserList { get; set; }
    }
}
