/*
 * Holds one invoice entry with its code and type selections, party name, tax-number choice and
 * approval fields. It also carries lists of the matching lookup types and display names for the
 * chosen codes. Lists stay null until a caller assigns them.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class GeneralPaymentInvoice
    {
        public string CCCode { get; set; }
        public string CCType { get; set; }
        public string CCSubType { get; set; }
        public string DCA { get; set; }
        /// <summary>
        /// Credit and debit sub-entries are separate codes. Each has its own SubDCA list and its
        /// own display name.
        /// </summary>
        public string CreditSubDCA { get; set; }
        public string DebitSubDCA { get; set; }
        public string PartyName { get; set; }
        public string InvoiceDate { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// InvoiceAmount and OldInvoiceAmount are decimals that default to zero. An unset amount
        /// cannot be told apart from a real zero.
        /// </summary>
        public decimal InvoiceAmount { get; set; }
        public string GSTNo { get; set; }
        public List<CCTypes> CCTypesList { get; set; }
        public List<CC_SubTypes> CCSubTypesList { get; set; }
        public List<CostCenter> CCCodesList { get; set; }
        public List<DCA> DcaList { get; set; }
        public List<SubDCA> CreditSubDcaList { get; set; }
        public List<SubDCA> DebitSubDcaList { get; set; }
        public List<TaxNo> GSTList { get; set; }
        public string Action { get; set; }
        public int RoleId { get; set; }
        public string Createdby { get; set; }
        public decimal OldInvoiceAmount { get; set; }
        public int GSTId { get; set; }
        public string InvoiceNo { get; set; }
        public string ApprovalNote { get; set; }
        public string CCName { get; set; }
        public int Id { get; set; }
        public string Status { get; set; }
        public string DCAName { get; set; }
        public string CreditSDCAName { get; set; }
        public string DebitSDCAName { get; set; }
        public int MOID { get; set; }
    }
}
