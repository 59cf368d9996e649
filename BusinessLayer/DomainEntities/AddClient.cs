/*
 * Groups client, GST, approval and closing values with lookup lists in one object of settable
 * properties. Db.Query fills the scalar properties from columns of the same name in any letter
 * case.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AddClient
    {
        /// <summary>
        /// ClientID and Client_ID stay apart in Db.Query because the underscore differs: a clientid
        /// column fills the int, a client_id column fills the string.
        /// </summary>
        public int ClientID { get; set; }
        public String Category { get; set; }
        public String Client_Code { get; set; }
        public String Client_Name { get; set; }
        public String TINNo { get; set; }
        public String PANNo { get; set; }
        public String TANNo { get; set; }
        public String Contact_Person_Name { get; set; }
        public String Person_PhoneNo { get; set; }
        public String Address { get; set; }
        public string GST_Applicable { get; set; }
        public string Client_ID { get; set; }
        /// <summary>
        /// An int, so a numeric column converts into it, while non-numeric text makes
        /// Convert.ChangeType throw.
        /// </summary>
        public int Action { get; set; }
        public int RoleId { get; set; }
        public string VerificationType { get; set; }
        public string NatureGroupId { get; set; }
        public string NatureGroupName { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        /// <summary>
        /// Plain strings, unlike the gstDetails list, so each can be filled from one column or
        /// bound as one parameter.
        /// </summary>
        public string GSTStatesList { get; set; }
        public string GSTNoList { get; set; }
        public string Createdby { get; set; }
        /// <summary>
        /// Not nullable: a NULL column leaves DateTime.MinValue, as it does for ClosingDate.
        /// </summary>
        public DateTime CreatedDate { get; set; }
        public string DelGSTStatesList { get; set; }
        public string State { get; set; }
        /// <summary>
        /// Decimal, so a NULL leaves 0 and text from a column must parse as a number to convert.
        /// </summary>
        public decimal GST_No { get; set; }
        /// <summary>
        /// An int, the same type as the moid that Approvals.Start, Decide and Choices take.
        /// </summary>
        public int MOID { get; set; }
        /// <summary>
        /// List properties have no column conversion; a result column with one of these names would
        /// make Db.Query throw.
        /// </summary>
        public List<GSTDetails> gstDetails { get; set; }
        public List<CategoryList> CategoryNameList { get; set; }
        public List<Client> ClientIDsList { get; set; }
        public List<State> StatesList { get; set; }
        public List<Client> ClientCodeList { get; set; }
        public List<NaturOfGroups> ClientNatureOfGroups { get; set; }
        public string ClientStatus { get; set; }
        public int CloseNotificationExist { get; set; }
        public int CloseDatePassed { get; set; }
        public DateTime ClosingDate { get; set; }
        public String CloseRemarks { get; set; }
        public string CloseLevelAccess { get; set; }
        public string CloseStatus { get; set; }
        public int CurrentRoleLevel { get; set; }
        public int CloseMinRoleLevel { get; set; }
        public int CloseMaxRoleLevel { get; set; }
        public string CloseAction { get; set; }
        public List<CloseVerificationPending> lstClientPending { get; set; }
        public List<CloseVerificationPending> lstSubclientpending { get; set; }
        public String CheckUpdationType { get; set; }
        public string SubClientStatus { get; set; }
        public string GroupId { get; set; }
        public string GroupName { get; set; }
        public string SubGroupId { get; set; }
        public string SubGroupName { get; set; }
        public string Nid { get; set; }
    }
}
