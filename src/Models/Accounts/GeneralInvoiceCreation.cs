/*
 * Holds a general invoice entry: cost center type, subtype and code, an account head with separate
 * credit and debit sub-heads, amount, date and approval data. Lists of related records sit beside
 * the chosen values. ApprovedData gives the rows of ApprovalDatalst.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using AutoMapper;

namespace LanroMex.Models.Accounts
{
    public class GeneralInvoiceCreation
    {
        [Display(Name = "Cost Center Type")]
        public string CostCentertype { get; set; }

        [Display(Name = "SubType")]
        public string CostCentersubtype { get; set; }

        [Display(Name = "Cost Center")]
        public string CostCenter { get; set; }

        [Display(Name = "Account Head")]
        public string DCACode { get; set; }

        /// <summary>
        /// Credit and debit sub-heads are stored separately, and FromSUBDCAList and ToSUBDCAList
        /// are both lists of SubDCA.
        /// </summary>
        [Display(Name = "Credit Account Head")]
        public string CreditSubDca { get; set; }

        [Display(Name = "Debit Account Head")]
        public string DebitSubDca { get; set; }

        [Display(Name = "Name")]
        public string Name { get; set; }

        [Display(Name = "Remarks")]
        public string Remarks { get; set; }

        /// <summary>
        /// InvoiceAmount is a decimal but InvoiceDate is a string, so the date gets no DateTime
        /// conversion on binding.
        /// </summary>
        [Display(Name = "Invoice Amount")]
        public decimal InvoiceAmount { get; set; }

        [Display(Name = "Invoice Date")]
        public string InvoiceDate { get; set; }

        public List<CCTypes> CCtypelist { get; set; }
        public List<CC_SubTypes> CCSubtypeList { get; set; }
        public List<CostCenter> CCCodesList { get; set; }
        public List<DCA> DCAList { get; set; }
        public List<SubDCA> FromSUBDCAList { get; set; }
        public List<SubDCA> ToSUBDCAList { get; set; }
        public string Createdby { get; set; }
        public int RoleId { get; set; }
        /// <summary>
        /// InvoiceNo is a long while Id and MOID are ints; all three default to 0.
        /// </summary>
        public long InvoiceNo { get; set; }
        public int Id { get; set; }
        public int MOID { get; set; }
        public string ApprovalNote { get; set; }
        /// <summary>
        /// Name fields are kept beside the codes, and nothing here derives one from the other.
        /// </summary>
        public string CCName { get; set; }
        public string DCAName { get; set; }
        public string CreditSubDCACodeName { get; set; }
        public string DebitSubDCACodeName { get; set; }
        public List<ApprovedData> ApprovalDatalst { get; set; }
        public string Action { get; set; }
        public string Status { get; set; }
        public decimal Balance { get; set; }
    }

    /// <summary>
    /// One row of approval data: role name, employee name and remarks, all strings.
    /// </summary>
    public class ApprovedData
    {
        public string Rolename { get; set; }
        public string Empname { get; set; }
        public string Remarks { get; set; }
    }
}
