/*
 * Holds an agency record's identity, group placement, approval values and closing state as plain
 * settable properties, with no behaviour.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AddTermLoan
    {
        public int ID { get; set; }
        public string AgencyId { get; set; }
        public string AgencyName { get; set; }
        public string AgencyAddress { get; set; }
        public string NatureGroupId { get; set; }
        public string NatureGroupName { get; set; }
        public string AgencyStatus { get; set; }
        public string GroupId { get; set; }
        public string GroupName { get; set; }
        public string SubGroupId { get; set; }
        public string SubGroupName { get; set; }
        public string CloseStatus { get; set; }
        public string Createdby { get; set; }
        /// <summary>
        /// Action is a string here, while AddSubClient holds Action as an int.
        /// </summary>
        public string Action { get; set; }
        public int RoleId { get; set; }
        public int MOID { get; set; }
        public string Status { get; set; }
        public string RemarksNote { get; set; }
        public string CheckUpdationType { get; set; }
        public int CloseNotificationExist { get; set; }
        public int CloseDatePassed { get; set; }
        /// <summary>
        /// An unset ClosingDate reads as DateTime.MinValue, because the type is not nullable.
        /// </summary>
        public DateTime ClosingDate { get; set; }
        public string CloseRemarks { get; set; }
        public string CloseLevelAccess { get; set; }
        public int CurrentRoleLevel { get; set; }
        public int CloseMinRoleLevel { get; set; }
        public int CloseMaxRoleLevel { get; set; }
        /// <summary>
        /// lstAgencyPending starts null, since the class has no constructor or initialiser; assign
        /// a list before adding to it.
        /// </summary>
        public List<CloseVerificationPending> lstAgencyPending { get; set; }
        public string AgencyAPRStatus { get; set; }
    }
}
