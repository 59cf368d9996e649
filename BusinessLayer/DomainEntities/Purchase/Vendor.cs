/*
 * Holds one vendor record together with the option lists a form needs to pick its values, all as
 * public settable properties with no logic. Scalar properties carry the chosen values, while
 * VendorTypeList, StatesList, VendorNatureOfGroups, VendorMasterGroups, VendorSubGroups,
 * TDSApplicablelist and TDSCodelist carry the choices and start null. GST numbers appear in three
 * forms: GST_No as a decimal, GSTNoList and GSTStatesList as single strings, and VendorGSTData as
 * a list of per-state entries.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class Vendor
    {
        public int VendorId { get; set; }
        public string VendorCode { get; set; }
        public string Type { get; set; }
        public string VendorName { get; set; }
        public string Address { get; set; }
        public string Phoneno { get; set; }
        public string MobileNo { get; set; }
        public string Date { get; set; }
        public string PanNo { get; set; }
        public string CstNo { get; set; }
        public string PFRegNo { get; set; }
        public string GstApplicable { get; set; }
        public string BankName { get; set; }
        public string AccountNo { get; set; }
        public string IFSCode { get; set; }
        public int WorkFlowLevelId { get; set; }
        /// <summary>
        /// These are strings, matching SubGroup.NatureGroupId and SubGroup.GroupId, while
        /// SubGroupId below is an int like SubGroup.Id.
        /// </summary>
        public string NatureGroupId { get; set; }
        public string GroupId { get; set; }
        public int SubGroupId { get; set; }
        public string VendorStatus { get; set; }
        public string Remarks { get; set; }
        public string ApprovalNote { get; set; }
        public string Status { get; set; }
        public string NatureGroupName { get; set; }
        public string MasterGroup { get; set; }
        public string SubGroup { get; set; }
        public string State { get; set; }
        /// <summary>
        /// This is a decimal, unlike VendorGSTDetails.TaxNo, which is a string, so only a numeric
        /// value fits here and an unset value reads as 0.
        /// </summary>
        public decimal GST_No { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public List<VendorType> VendorTypeList { get; set; }
        public List<State> StatesList { get; set; }
        public List<NaturOfGroups> VendorNatureOfGroups { get; set; }
        public List<MasterGroup> VendorMasterGroups { get; set; }
        public List<SubGroup> VendorSubGroups { get; set; }
        public string GSTStatesList { get; set; }
        public string GSTNoList { get; set; }
        public int RoleId { get; set; }
        public string Action { get; set; }
        public string CloseStatus { get; set; }
        public int MOID { get; set; }
        public string CheckUpdationType { get; set; }
        public List<VendorGSTDetails> VendorGSTData { get; set; }
        public string TDSApplicable { get; set; }
        public string TDSCode { get; set; }
        public List<TdsApplicable> TDSApplicablelist { get; set; }
        public List<TdsCodes> TDSCodelist { get; set; }
    }
}
