/*
 * Flat record of a cash payable entry with approval fields and integer identifiers. Its dates and
 * amount are all strings. It has no collections and no logic, so unset integers read as zero and
 * unset strings as null.
 */
namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class GeneralPayablebyCashDetails
    {
        public int CID { get; set; }
        public string Voucherno { get; set; }
        public string SelfCCCode { get; set; }
        public string PaidAgainstCCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDCACode { get; set; }
        public string InvoiceDate { get; set; }
        public string PaymentDate { get; set; }
        public string Name { get; set; }
        public string Remarks { get; set; }
        public string Amount { get; set; }
        public string Approvalstatus { get; set; }
        public string ApprovalRemarks { get; set; }
        public int RoleID { get; set; }
        public string Createdby { get; set; }
        public int MOID { get; set; }
        public int UID { get; set; }
    }
}
