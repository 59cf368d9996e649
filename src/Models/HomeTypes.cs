/*
 * Data types for the home screen and the approval pages: menu entries with their path and session
 * cost centre, close requests of master records, pending verification rows, client tax
 * registrations and income/expenditure heads.
 */
using System.Collections.Generic;

namespace LanroMex.Models
{
    public class MenuItems
    {
        public int FirmFunctionalAreaId { get; set; }
        public string FirmFunctionalAreaName { get; set; }
        public string GroupName { get; set; }
        /// <summary>
        /// Path is the controller/action that a menu entry opens; the hub test looks in
        /// GetMenuItems for an entry whose Path is "Accounts/BankPayments".
        /// </summary>
        public string Path { get; set; }
        public string UL { get; set; }
        public string LI { get; set; }
        public string SUBLI { get; set; }
        public string Type { get; set; }
        public string Page { get; set; }
        public string SessionCCVal { get; set; }
        public string SessionCCText { get; set; }
        /// <summary>
        /// The cost centres offered with the menu; this stays null unless a caller fills it.
        /// </summary>
        public List<AccountantCostCenter> AccountantCostCenter { get; set; }
    }
    public class Approvalstatus
    {
        public string Status { get; set; }
        public string StatusText { get; set; }
    }
    public class Check { }
    public class ClientTax
    {
        public string ClientCode { get; set; }
        public string SubClientCode { get; set; }
        public int StateId { get; set; }
        public string State { get; set; }
        public string GSTNo { get; set; }
        public string Status { get; set; }
    }
    /// <summary>A close request of a master record: which master, the record, when it closes, where it stands.</summary>
    public class ClosingDetailsForAll
    {
        public string ClosingFor { get; set; }
        public string RecordCode { get; set; }
        public string RecordName { get; set; }
        /// <summary>
        /// ClosingDate is a DateTime value type, so an unset value is DateTime.MinValue, not null.
        /// </summary>
        public System.DateTime ClosingDate { get; set; }
        public string Remarks { get; set; }
        public string Status { get; set; }
        public int WorkFlowLevelId { get; set; }
        public string CreatedBy { get; set; }
    }
    public class VerificationPending
    {
        /// <summary>
        /// MOID, WorkFlowLevelID and RoleID are ints, so a row that is missing them reads as 0.
        /// </summary>
        public int MOID { get; set; }
        public string OperationDescription { get; set; }
        public string RecordID { get; set; }
        public int WorkFlowLevelID { get; set; }
        public int RoleID { get; set; }
        public string CreatedBy { get; set; }
    }
    public class roleids { }
    public class IncomeExpAccountHead
    {
        public int IncomeExpenditureId { get; set; }
        public string IncomeExpenditure { get; set; }
        public int NatureGroupId { get; set; }
    }
}
