/*
 * Holds the fields of one sub-client record as settable properties, with no logic or validation.
 * It covers identity, tax numbers, nature groups, closing and approval state, and state-wise GST
 * entries. Callers fill it and read it back.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AddSubClient
    {
        public string ClientID { get; set; }
        public string SubClientID { get; set; }
        public String ClientCode { get; set; }
        public String SubClientCode { get; set; }
        public String Branch { get; set; }
        public String SC_Person_Name { get; set; }
        public String SC_Phone_No { get; set; }
        public String SC_TINNo { get; set; }
        public String SC_PANNo { get; set; }
        public String SC_TANNo { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// Action is an int here but a string in sibling entities such as AddTermLoan, so a value
        /// copied between them needs a conversion.
        /// </summary>
        public int Action { get; set; }
        public string NatureGroupId { get; set; }
        public string NatureGroupName { get; set; }
        public string Createdby { get; set; }
        /// <summary>
        /// CreatedDate is a string, unlike the DateTime ClosingDate, and nothing here parses it.
        /// </summary>
        public string CreatedDate { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public string ClientName { get; set; }
        public int RoleId { get; set; }
        public string Verificationtype { get; set; }
        /// <summary>
        /// None of the list properties has an initialiser, so each is null until a caller assigns a
        /// list; calling Add before that throws NullReferenceException.
        /// </summary>
        public List<NaturOfGroups> SClientNatureOfGroups { get; set; }
        public string SubClientStatus { get; set; }
        public int CloseNotificationExist { get; set; }
        public int CloseDatePassed { get; set; }
        /// <summary>
        /// ClosingDate is not nullable, so an unset date reads as DateTime.MinValue, and a check
        /// for a missing date must compare against that.
        /// </summary>
        public DateTime ClosingDate { get; set; }
        public String CloseRemarks { get; set; }
        public string CloseLevelAccess { get; set; }
        public string CloseStatus { get; set; }
        public int CurrentRoleLevel { get; set; }
        public int CloseMinRoleLevel { get; set; }
        public int CloseMaxRoleLevel { get; set; }
        public string CloseAction { get; set; }
        public int MOID { get; set; }
        public List<CloseVerificationPending> lstSubclientpending { get; set; }
        public String CheckUpdationType { get; set; }
        public string State { get; set; }
        public decimal GST_No { get; set; }
        public List<State> StatesList { get; set; }
        public List<GSTDetails> gstDetails { get; set; }
        /// <summary>
        /// GSTStatesList, GSTNoList and DelGSTStatesList are single strings kept apart from the
        /// typed gstDetails list; nothing in this class fills one from the other.
        /// </summary>
        public string GSTStatesList { get; set; }
        public string GSTNoList { get; set; }
        public string DelGSTStatesList { get; set; }
        public string GST_Applicable { get; set; }
    }
}
