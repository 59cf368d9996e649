/*
 * Describes one IT code record and its workflow: id, code, name, date, creator, nature group,
 * group and subgroup, remarks and status strings, and closing data such as closing date, remarks,
 * access level and status. Close checks use int fields, CloseNotificationExist, CloseDatePassed,
 * and the current, minimum and maximum role levels. Pending verifications and DCA and sub-DCA
 * pairs travel in lists.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ITCode
    {
        public int Itid { get; set; }
        public string ItCode { get; set; }
        public string ItName { get; set; }
        public DateTime Date { get; set; }
        public string CreatedBy { get; set; }
        public string Action { get; set; }
        public string NatureGroupId { get; set; }
        public string NatureGroupName { get; set; }
        public string RemarksNote { get; set; }
        public string Status { get; set; }
        public int RoleId { get; set; }
        public string ITStatus { get; set; }
        /// <summary>
        /// Both close indicators are ints, not bools, so callers compare them to numbers, and
        /// nothing here limits them to 0 or 1.
        /// </summary>
        public int CloseNotificationExist { get; set; }
        public int CloseDatePassed { get; set; }
        /// <summary>
        /// Date and ClosingDate are DateTime values that stay DateTime.MinValue until assigned.
        /// </summary>
        public DateTime ClosingDate { get; set; }
        public string CloseRemarks { get; set; }
        public string CloseLevelAccess { get; set; }
        public string CloseStatus { get; set; }
        public int CurrentRoleLevel { get; set; }
        public int CloseMinRoleLevel { get; set; }
        public int CloseMaxRoleLevel { get; set; }
        public List<CloseVerificationPending> lstITPending { get; set; }
        public List<ITDCASubDcas> lstITDcaSubdca { get; set; }
        public string ITAPRStatus { get; set; }
        public int MOID { get; set; }
        public string CheckUpdationType { get; set; }
        public string GroupId { get; set; }
        public string GroupName { get; set; }
        public string SubGroupId { get; set; }
        public string SubGroupName { get; set; }
    }
}
