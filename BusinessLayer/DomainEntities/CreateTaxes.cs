/*
 * Carries one tax definition: TaxFor, type, StateId, tax number, status, sub-DCA, name, remarks
 * and DcaId. It adds approval fields and option lists of DCA, SubDCA and State.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class CreateTaxes
    {
        public int TaxId { get; set; }
        public string TaxFor { get; set; }
        public string TaxType { get; set; }
        public int StateId { get; set; }
        public string TaxNo { get; set; }
        public string Status { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// CreatedDate and ApplicableFrom are non-nullable DateTime values, while AppFrom and State
        /// beside them are strings.
        /// </summary>
        public DateTime CreatedDate { get; set; }
        public string SubDCA { get; set; }
        public string TaxName { get; set; }
        public string Remarks { get; set; }
        public int DcaId { get; set; }
        public string Action { get; set; }
        public List<DCA> DcaCodeList { get; set; }
        public List<SubDCA> SDcaCodeList { get; set; }
        public List<State> StatesList { get; set; }
        public string State { get; set; }
        public int RoleId { get; set; }
        public string ApprovalNote { get; set; }
        public DateTime ApplicableFrom { get; set; }
        public int MOID { get; set; }
        public string AppFrom { get; set; }
    }
}
