/*
 * Holds one bank withdrawal with its payment details, amount and approval fields.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class BankWithDrawnDetails
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string BankName { get; set; }
        public string Modeofpay { get; set; }
        public string No { get; set; }
        public string Date { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// Amount is a decimal, so it defaults to 0 when unset.
        /// </summary>
        public decimal Amount { get; set; }
        public string Approvalstatus { get; set; }
        public string ApprovalRemarks { get; set; }
        public string Role { get; set; }
        public int RoleId { get; set; }
        public string Createdby { get; set; }
        public int MOID { get; set; }
    }
}
