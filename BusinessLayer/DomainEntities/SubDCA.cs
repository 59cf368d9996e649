using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class SubDCA
    {
        public List<DCA> DCACodes { get; set; }
        public int DCACodeID { get; set; }
        public int SubDCACodeID { get; set; }
        public string DCAName { get; set; }
        public string SubDCACode { get; set; }
        public string SubDCAName { get; set; }
        public List<ITCodes> ITCodes { get; set; }
        public int ITCodeID { get; set; }
        public string DCACode { get; set; }
        public string ITCodeDescription { get; set; }
        public string ModifiedBy { get; set; }
        public int SubDCAID { get; set; }
        public string SubDCAIDSTR { get; set; }
        public string Status { get; set; }
        public string Action { get; set; }
        public string RemarksNote { get; set; }
        public int RoleId { get; set; }
        public string Createdby { get; set; }
        public string SubDcaStatus { get; set; }
        public int CloseDatePassed { get; set; }
        public DateTime ClosingDate { get; set; }
        public string CloseRemarks { get; set; }
        public string CloseLevelAccess { get; set; }
        public string CloseStatus { get; set; }
        public int CurrentRoleLevel { get; set; }
        public int CloseMinRoleLevel { get; set; }
        public int CloseMaxRoleLevel { get; set; }
        public List<CloseVerificationPending> lstsubDCAPending { get; set; }
        public List<ITCodes> ITCodesList { get; set; }
        public string CheckUpdationType { get; set; }
    }
}
