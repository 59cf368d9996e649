/*
 * Gathers what a CC entry form and its workflow screens exchange: the CC's offer, acceptance,
 * incharge and limit fields, the audit fields Createdby, Action, RoleId and MOID, a block of
 * closing fields, and the lists that fill its drop-downs. Dates exist twice, as DateTime values
 * and as strings such as FinalOffDate and UpFinalOfferDate. Groups, NPCCOfficetype and StoreTypes
 * are the id/name pairs behind three of those lists.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace LanroMex.Models
{
    public class AddCostCenter
    {

        public int CC_Id { get; set; }
        public string CCCode { get; set; }
        [Display(Name = "CC Type")]
        public string CCType { get; set; }
        [Display(Name = "NPCC Office Type")]
        public string NPCCOfficeType { get; set; }

        [Display(Name = "Sub Type")]
        public string SubType { get; set; }
        [Display(Name = "ZENLETRO Final Offer No")]
        public string ZENLETROFinalOfferNo { get; set; }
        /// <summary>
        /// DateTime is not nullable, so when no date is posted this keeps DateTime.MinValue rather
        /// than being empty; the string date fields further down can stay blank instead.
        /// </summary>
        [Display(Name = "Final Offer Date")]
        public DateTime FinalOfferDate { get; set; }
        [Display(Name = "Client Acceptance Reference No")]
        public string ClientAcceptanceReferenceNo { get; set; }
        [Display(Name = "Date")]
        public DateTime ClientAcceptanceDate { get; set; }
        public int GroupID { get; set; }
        [Display(Name = "Group")]
        public string Group { get; set; }
        [Display(Name = "CC Name")]
        public string CCName { get; set; }
        [Display(Name = "CC Incharge Name")]
        public string CCInchargeName { get; set; }
        [Display(Name = "Incharge PhNo")]
        public string InchargePhNo { get; set; }
        [Display(Name = "Site Address")]
        public string SiteAddress { get; set; }
        [Display(Name = "Phone No")]
        public string PhoneNo { get; set; }
        /// <summary>
        /// Plain decimals with no range attribute, so any value, including zero or a negative,
        /// binds unchanged.
        /// </summary>
        [Display(Name = "Voucher Limit")]
        public decimal VoucherLimit { get; set; }
        [Display(Name = "Day Limit")]
        public decimal DayLimit { get; set; }
        /// <summary>
        /// The "State" label is attached to this status property, while State and StateID below
        /// carry no Display name.
        /// </summary>
        [Display(Name = "State")]
        public string status { get; set; }

        public int StateID { get; set; }
        public string Createdby { get; set; }
        public string Action { get; set; }
        public string State { get; set; }
        public string RemarksNote { get; set; }
        public int RoleId { get; set; }
        public string CC_Status { get; set; }
        /// <summary>
        /// None of the lists is created in this class, so each is null until a controller or
        /// service fills it.
        /// </summary>
        public List<CCTypes> CCTypesList { get; set; }

        public List<CC_SubTypes> SubTypesList { get; set; }
        public List<State> StatesList { get; set; }

        public List<Groups> GroupsList { get; set; }
        public List<CloseVerificationPending> lstCCPending { get; set; }

        /// <summary>
        /// This closing block, with notification and date-passed flags as ints, closing date,
        /// remarks, access, status and the current, minimum and maximum role levels, is repeated
        /// field for field on AddTermLoan, DCAdetails and ITCode.
        /// </summary>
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
        public string FinalOffDate { get; set; }
        public List<NPCCOfficetype> NPCCTypesList { get; set; }
        public bool isRegionExist { get; set; }

        public string UpFinalOfferDate { get; set; }
        public string UpClientAcceptanceDate { get; set; }
        public List<StoreTypes> NPStoreTypesList { get; set; }
        [Display(Name = "Store Type")]
        public string StoreType { get; set; }
        public string IsStoreApplicable { get; set; }

        [Display(Name = "Client Incharge Name")]
        public string ClientInchargeName { get; set; }
        [Display(Name = "Client Incharge PhNo")]
        public string ClientInchargePhNo { get; set; }
        [Display(Name = "Client Incharge MailId")]
        public string ClientInchargemailid { get; set; }


    }
    public class Groups
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
    }

    public class NPCCOfficetype
    {
        public int NPCCTypeID { get; set; }
        public string CCTypeName { get; set; }
    }

    public class StoreTypes
    {
        public string Value { get; set; }
        public string TypeName { get; set; }
    }
}
