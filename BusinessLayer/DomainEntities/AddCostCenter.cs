/*
 * Groups cost-centre, offer, limit, approval and closing values with lookup lists in one object of
 * settable properties. Db.Query fills the scalar properties from same-named columns in any letter
 * case.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AddCostCenter
    {
        public int CC_Id { get; set; }
        public string CCCode { get; set; }
        public string CCType { get; set; }
        public string NPCCOfficeType { get; set; }
        public string SubType { get; set; }
        public string ZENLETROFinalOfferNo { get; set; }
        /// <summary>
        /// Not nullable, so a NULL column leaves DateTime.MinValue here and in ClientAcceptanceDate
        /// and ClosingDate.
        /// </summary>
        public DateTime FinalOfferDate { get; set; }
        public string ClientAcceptanceReferenceNo { get; set; }
        public DateTime ClientAcceptanceDate { get; set; }
        public int GroupID { get; set; }
        public string Group { get; set; }
        public string CCName { get; set; }
        public string CCInchargeName { get; set; }
        public string InchargePhNo { get; set; }
        public string SiteAddress { get; set; }
        public string PhoneNo { get; set; }
        /// <summary>
        /// VoucherLimit and DayLimit are decimal; a NULL column leaves 0, which can't be told from
        /// a stored 0.
        /// </summary>
        public decimal VoucherLimit { get; set; }
        public decimal DayLimit { get; set; }
        /// <summary>
        /// Lowercase status, CC_Status and CCStatus are three properties, and Db.Query's match
        /// tells them apart by underscore and spelling: a status column fills status, cc_status
        /// fills CC_Status and ccstatus fills CCStatus.
        /// </summary>
        public string status { get; set; }
        public int StateID { get; set; }
        public string Createdby { get; set; }
        public string Action { get; set; }
        public string State { get; set; }
        public string RemarksNote { get; set; }
        public int RoleId { get; set; }
        public string CC_Status { get; set; }
        /// <summary>
        /// A column named like any of these lists would make Convert.ChangeType throw, because no
        /// database value converts to a List.
        /// </summary>
        public List<CCTypes> CCTypesList { get; set; }
        public List<CC_SubTypes> SubTypesList { get; set; }
        public List<State> StatesList { get; set; }
        public List<Groups> GroupsList { get; set; }
        public List<CloseVerificationPending> lstCCPending { get; set; }
        public int CloseNotificationExist { get; set; }
        public int CloseDatePassed { get; set; }
        public DateTime ClosingDate { get; set; }
        public string CloseRemarks { get; set; }
        public string CloseLevelAccess { get; set; }
        public string CloseStatus { get; set; }
        public int CurrentRoleLevel { get; set; }
        public int CloseMinRoleLevel { get; set; }
        public int CloseMaxRoleLevel { get; set; }
        public string CCStatus { get; set; }
        public int MOID { get; set; }
        public string CheckUpdationType { get; set; }
        public int UID { get; set; }
        public int ProjectMgrid { get; set; }
        public string ProjectMgr { get; set; }
        public List<Users> Projectmgrlist { get; set; }
        /// <summary>
        /// FinalOffDate, UpFinalOfferDate and UpClientAcceptanceDate are strings, so a date column
        /// read into them becomes text in the current culture's format.
        /// </summary>
        public string FinalOffDate { get; set; }
        public List<NPCCOfficetype> NPCCTypesList { get; set; }
        /// <summary>
        /// A boolean column converts directly; text converts only when it reads True or False, and
        /// a number converts as nonzero meaning true.
        /// </summary>
        public bool isRegionExist { get; set; }
        public string UpFinalOfferDate { get; set; }
        public string UpClientAcceptanceDate { get; set; }
        public List<StoreTypes> NPStoreTypesList { get; set; }
        public string StoreType { get; set; }
        public string IsStoreApplicable { get; set; }
        public string ClientInchargeName { get; set; }
        public string ClientInchargePhNo { get; set; }
        public string ClientInchargemailid { get; set; }
    }
}
