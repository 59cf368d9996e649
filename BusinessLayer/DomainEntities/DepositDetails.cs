/*
 * Holds one deposit row: id, transfer cost centre, amount, bank, date, remarks, approval status
 * and remarks, role, creator and TranStatus.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class DepositDetails
    {
        public int Id { get; set; }
        public string TransferCostCenter { get; set; }
        /// <summary>
        /// Amount and Date are strings, so this type makes no numeric or date check.
        /// </summary>
        public string Amount { get; set; }
        public string Bank { get; set; }
        public string Date { get; set; }
        public string Remarks { get; set; }
        public string Approvalstatus { get; set; }
        public string ApprovalRemarks { get; set; }
        public int RoleID { get; set; }
        public string Createdby { get; set; }
        public string TranStatus { get; set; }
        public int MOID { get; set; }
    }
}
