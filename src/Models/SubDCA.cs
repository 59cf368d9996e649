/*
 * Holds a sub DCA record with its DCA and IT code lists, ids, names, status and workflow fields. A
 * CloseValidations group adds the fields used for closing it: flags, closing date, remarks, role
 * level bounds and the items still pending verification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;


namespace LanroMex.Models
{
    public class SubDCA
    {
        /// <summary>
        /// DCACodes and ITCodes start null, and DCACodeID and ITCodeID hold their ids separately.
        /// </summary>
        public List<DCA> DCACodes { get; set; }
        [Display(Name="DCA Code")]
        public int DCACodeID { get; set; }
        public int SubDCACodeID { get; set; }
        [Display(Name = "DCA Name")]
        public string DCAName { get; set; }
        [Display(Name = "Sub DCA Code")]
        public string SubDCACode { get; set; }
        [Display(Name = "Sub DCA Name")]
        public string SubDCAName { get; set; }
	    public List<ITCodes> ITCodes { get; set; }
        [Display(Name = "IT Code")]
        public int ITCodeID { get; set; }
        public string DCACode { get; set; }
        public string ITCodeDescription { get; set; }
        public string ModifiedBy { get; set; }

        /// <summary>
        /// The id is held both as the int SubDCAID and as the string SubDCAIDSTR, and nothing here
        /// keeps the two in step.
        /// </summary>
        public int SubDCAID { get; set; }
        public string SubDCAIDSTR { get; set; }
        public string Status { get; set; }
        public string Action { get; set; }
        public string RemarksNote { get; set; }
        public int RoleId { get; set; }
        public string Createdby { get; set; }
        public string SubDcaStatus { get; set; }

        #region[CloseValidations]

        /// <summary>
        /// CloseNotificationExist and CloseDatePassed are ints, not bools, and this class gives
        /// them no meaning beyond their value.
        /// </summary>
        public int CloseNotificationExist { get; set; }
        public int CloseDatePassed { get; set; }
        public DateTime ClosingDate { get; set; }
        public string CloseRemarks { get; set; }
        public string CloseLevelAccess { get; set; }
        public string CloseStatus { get; set; }
        /// <summary>
        /// The current level and the min and max bounds are plain ints, and nothing here checks
        /// that min is at most max or that the current level falls between them.
        /// </summary>
        public int CurrentRoleLevel { get; set; }
        public int CloseMinRoleLevel { get; set; }
        public int CloseMaxRoleLevel { get; set; }
        public List<CloseVerificationPending> lstsubDCAPending { get; set; }
        /// <summary>
        /// ITCodesList is a second list of ITCodes, separate from the ITCodes property above.
        /// </summary>
        public List<ITCodes> ITCodesList { get; set; }
        #endregion

        public int MOID { get; set; }
        public string CheckUpdationType { get; set; }
    }
}
