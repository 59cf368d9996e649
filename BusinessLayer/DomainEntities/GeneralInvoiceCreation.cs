/*
 * Carries one general invoice: cost-centre type, sub-type and cost centre, a DCACode with credit
 * and debit sub-DCAs, name, remarks, amount and date. It adds approval fields and option lists for
 * each of those choices. Balance is stored as given, not computed.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class GeneralInvoiceCreation
    {
        public string CostCentertype { get; set; }
        public string CostCentersubtype { get; set; }
        public string CostCenter { get; set; }
        public string DCACode { get; set; }
        public string CreditSubDca { get; set; }
        public string DebitSubDca { get; set; }
        public string Name { get; set; }
        public string Remarks { get; set; }
        public decimal InvoiceAmount { get; set; }
        /// <summary>
        /// InvoiceDate is a string, while InvoiceAmount and Balance are decimals defaulting to
        /// zero.
        /// </summary>
        public string InvoiceDate { get; set; }
        public List<CCTypes> CCtypelist { get; set; }
        public List<CC_SubTypes> CCSubtypeList { get; set; }
        public List<CostCenter> CCCodesList { get; set; }
        public List<DCA> DCAList { get; set; }
        /// <summary>
        /// FromSUBDCAList and ToSUBDCAList are two separate SubDCA lists, each null until assigned.
        /// </summary>
        public List<SubDCA> FromSUBDCAList { get; set; }
        public List<SubDCA> ToSUBDCAList { get; set; }
        public string Createdby { get; set; }
        public int RoleId { get; set; }
        /// <summary>
        /// InvoiceNo is a long and Id an int, and each is set on its own.
        /// </summary>
        public long InvoiceNo { get; set; }
        public int Id { get; set; }
        public int MOID { get; set; }
        public string ApprovalNote { get; set; }
        public string CCName { get; set; }
        public string DCAName { get; set; }
        public string CreditSubDCACodeName { get; set; }
        public string DebitSubDCACodeName { get; set; }
        public List<ApprovedData> ApprovalDatalst { get; set; }
        public string Action { get; set; }
        public string Status { get; set; }
        public decimal Balance { get; set; }
    }
}
