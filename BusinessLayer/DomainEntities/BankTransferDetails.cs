/*
 * Holds a stored bank transfer as display values with its approval state.
 */
using System;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class BankTransferDetails
    {
        public String Refno { get; set; }
        public String Name { get; set; }
        public String FromBank { get; set; }
        public String ModeofPay { get; set; }
        public String No { get; set; }
        public String ToBank { get; set; }
        public String Date { get; set; }
        public String Remarks { get; set; }
        /// <summary>
        /// Amount is a string here, while BankWithDrawnDetails holds its Amount as a decimal.
        /// </summary>
        public String Amount { get; set; }
        public String Approvalstatus { get; set; }
        public String ApprovalRemarks { get; set; }
        public Int32 RoleID { get; set; }
        public String Createdby { get; set; }
        public Int32 MOID { get; set; }
    }
}
