/*
 * Holds the fields for entering a tax record, plus lists of related records; it contains no logic.
 * The record covers its account head, state, tax number, dates and approval data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using AutoMapper;

namespace LanroMex.Models.Accounts
{
    public class CreateTaxes
    {
        public int TaxId { get; set; }
        /// <summary>
        /// TaxFor is what the screen labels "Account Head".
        /// </summary>
        [Display(Name = "Account Head")]
        public string TaxFor { get; set; }
        public string TaxType { get; set; }
        /// <summary>
        /// The state appears twice: StateId as an int defaulting to 0, and State as a separate
        /// string.
        /// </summary>
        [Display(Name = "State")]
        public int StateId { get; set; }
        [Display(Name = "Tax Number")]
        public string TaxNo { get; set; }
        public string Status { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        [Display(Name = "Sub Account Head")]
        public string SubDCA { get; set; }
        [Display(Name = "Tax Name")]
        public string TaxName { get; set; }
        [Display(Name = "Remarks")]
        public string Remarks { get; set; }
        public int DcaId { get; set; }
        public string Action { get; set; }
        public List<DCA> DcaCodeList { get; set; }
        public List<SubDCA> SDcaCodeList { get; set; }
        public List<State> StatesList { get; set; }
        public string State { get; set; }
        public int RoleId { get; set; }
        public string ApprovalNote { get; set; }
        /// <summary>
        /// ApplicableFrom is a DateTime that is DateTime.MinValue when unset; AppFrom holds a
        /// string beside it, with no conversion here.
        /// </summary>
        public DateTime ApplicableFrom { get; set; }
        public int MOID { get; set; }
        public string AppFrom { get; set; }
    }
}
