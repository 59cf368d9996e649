/*
 * Groups bank, approval and closing values with lookup lists in one object of settable properties,
 * which Db.Query fills from columns matching the property names.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class AddBankDetails
    {
        public int Bankid { get; set; }
        public string BankName { get; set; }
        public string AccountHolderName { get; set; }
        public string Accountno { get; set; }
        /// <summary>
        /// Not nullable, so a NULL column read by Db.Query leaves DateTime.MinValue here; the same
        /// holds for BalanceAsOn and ClosingDate.
        /// </summary>
        public DateTime AccOpeningDate { get; set; }
        public string AccountType { get; set; }
        /// <summary>
        /// Decimal, so a numeric column converts exactly, while a NULL leaves 0, which can't be
        /// told from a stored 0.
        /// </summary>
        public decimal OpeningBalance { get; set; }
        public decimal MinimumBalance { get; set; }
        public DateTime BalanceAsOn { get; set; }
        public string Createdby { get; set; }
        public string Role { get; set; }
        public string Banklocation { get; set; }
        public string NatureGroupId { get; set; }
        public string NatureGroupName { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public int RoleId { get; set; }
        public string Action { get; set; }
        public int WorkFlowLevelId { get; set; }
        public DateTime ClosingDate { get; set; }
        public string BankStatus { get; set; }
        /// <summary>
        /// A result column named like any of these list properties would make Convert.ChangeType
        /// throw in Db.Query, because no database value converts to a List.
        /// </summary>
        public List<NaturOfGroups> BankNatureOfGroups { get; set; }
        public List<AccountTypes> BankACTypesList { get; set; }
        public List<CloseVerificationPending> BankPendingList { get; set; }
        public List<ClosingDetails> listClosingData { get; set; }
        public int CloseDatePassed { get; set; }
        public int CloseNotificationExist { get; set; }
        public String CloseRemarks { get; set; }
        public string CloseLevelAccess { get; set; }
        public string CloseStatus { get; set; }
        public int CurrentRoleLevel { get; set; }
        public int CloseMinRoleLevel { get; set; }
        public int CloseMaxRoleLevel { get; set; }
        public int MOID { get; set; }
        /// <summary>
        /// Being strings, these take any column through Convert.ChangeType, and a date column
        /// arrives as text in the current culture's format rather than as a DateTime.
        /// </summary>
        public string ReturnAccOpeningDate { get; set; }
        public string ReturnBalanceAsOn { get; set; }
        public string GroupId { get; set; }
        public string GroupName { get; set; }
        public string SubGroupId { get; set; }
        public string SubGroupName { get; set; }
    }
}
