/*
 * Carries one IT code record with its nature group, group and subgroup, audit and status fields,
 * and the closing block shared with AddCostCenter. It also has two lists: pending closings, and
 * the codes and names in lstITDcaSubdca, each an ITDCASubDcas pair.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models
{
    public class ITCode
    {
        public int Itid { get; set; }

        public string ItCode { get; set; }

        public string ItName { get; set; }
        /// <summary>
        /// Date and ClosingDate stay DateTime.MinValue when not set.
        /// </summary>
        public DateTime Date { get; set; }
        public string CreatedBy { get; set; }
        public string Action { get; set; }
        public string NatureGroupId { get; set; }
        public string NatureGroupName { get; set; }
        public string RemarksNote { get; set; }
        public string Status { get; set; }
        public int RoleId { get; set; }
        public string ITStatus { get; set; }
        public int CloseNotificationExist { get; set; }
        public int CloseDatePassed { get; set; }
        public DateTime ClosingDate { get; set; }
        public string CloseRemarks { get; set; }
        public string CloseLevelAccess { get; set; }
        public string CloseStatus { get; set; }
        public int CurrentRoleLevel { get; set; }
        public int CloseMinRoleLevel { get; set; }
        public int CloseMaxRoleLevel { get; set; }
        /// <summary>
        /// Neither list is created here, so both are null until filled.
        /// </summary>
        public List<CloseVerificationPending> lstITPending { get; set; }
        public List<ITDCASubDcas> lstITDcaSubdca { get; set; }
        public string ITAPRStatus { get; set; }
        public int MOID { get; set; }
        public string CheckUpdationType { get; set; }
        /// <summary>
        /// Group and subgroup ids are strings, as on AddTermLoan.
        /// </summary>
        public string GroupId { get; set; }
        public string GroupName { get; set; }
        public string SubGroupId { get; set; }
        public string SubGroupName { get; set; }

        
    }
    public class ITDCASubDcas
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
