/*
 * Small lookup classes that drop-down lists and JSON replies bind to. Most are a value/text pair,
 * such as an id or code with a name. A few have no members. BudgetReportDetails joins budget
 * totals with lists of cost-centre and DCA budget rows from the Budget models.
 */
using System.Collections.Generic;
using LanroMex.Models.Budget;

namespace LanroMex.Models
{
    /// <summary>
    /// Lookup items that the models and controllers bind drop-down lists to.
    /// </summary>
    public class CostCenter
    {
        /// <summary>
        /// CC_Id is an int here, while the cash-payment, cash-transfer and deduction cost-centre
        /// types below keep CC_Id as a string.
        /// </summary>
        public int CC_Id { get; set; }
        public string CC_Code { get; set; }
        public string CC_Name { get; set; }
    }
    public class BankDetails
    {
        public int BankId { get; set; }
        public string BankName { get; set; }
    }
    public class DCA
    {
        public int DCAID { get; set; }
        public string DCACode { get; set; }
        /// <summary>
        /// DCAIDSTR is a string that sits beside the int DCAID; the two are separate properties and
        /// nothing here keeps them in step.
        /// </summary>
        public string DCAIDSTR { get; set; }
    }
    public class Years
    {
        public string Year { get; set; }
        public string YearValue { get; set; }
    }
    public class CCTypes
    {
        public int CCTypeID { get; set; }
        public string CCTypeName { get; set; }
    }
    public class CloseVerificationPending { }
    public class PayMode
    {
        public string Mode { get; set; }
        public string ModeDesc { get; set; }
    }
    public class TaxNo
    {
        public int TaxNoID { get; set; }
        public string TaxNoName { get; set; }
    }
    public class CC_SubTypes
    {
        public string CC_SubType { get; set; }
    }
    /// <summary>
    /// Both fields are strings, so cheque numbers keep their leading zeros: the tests expect
    /// "000098" back, not 98.
    /// </summary>
    public class BankchequeNos
    {
        public string Chequeid { get; set; }
        public string ChequeNo { get; set; }
    }
    public class Client
    {
        public int ClientID { get; set; }
        public string ClientCode { get; set; }
    }
    public class SubClient
    {
        public int SubClientId { get; set; }
        public string SubClientCode { get; set; }
        public string SubClientCodename { get; set; }
    }
    public class ClientPO
    {
        public int ClientPOId { get; set; }
        public string PONumber { get; set; }
    }
    public class NaturOfGroups
    {
        public int NatureGroupId { get; set; }
        public string NatureGroupName { get; set; }
    }
    public class ITCodes
    {
        public int ITCodeID { get; set; }
        public string ITCode { get; set; }
        public string ITCodeName { get; set; }
    }
    public class CashpaymentCostCenter
    {
        /// <summary>
        /// CC_Id is a string in this type, so it can carry a cost-centre code as well as a number.
        /// </summary>
        public string CC_Id { get; set; }
        public string CC_Code { get; set; }
    }
    public class CCInvoiceType
    {
        public string InvoiceType { get; set; }
        public string InvoiceTypeName { get; set; }
    }
    public class AccountantCostCenter
    {
        public string CC_Code { get; set; }
        public string CC_Name { get; set; }
    }
    public class UserRole
    {
        public int RoleID { get; set; }
        public string RoleCode { get; set; }
        public string RoleName { get; set; }
        /// <summary>
        /// ApplicableForCC is plain text; no values for it are defined here.
        /// </summary>
        public string ApplicableForCC { get; set; }
    }
    public class PaymentTypes
    {
        public int PaytypeId { get; set; }
        public string PaymentType { get; set; }
    }
    public class TypeOfTaxes
    {
        public int TypeOfTaxID { get; set; }
        public string TypeOfTaxName { get; set; }
    }
    public class NatureOfTaxes
    {
        public int NatureOfTaxID { get; set; }
        public string NatureOfTaxName { get; set; }
    }
    public class CC_FinancialYear
    {
        public string Year { get; set; }
    }
    public class TaxNos { }
    public class BankDepositCostCenter
    {
        public string CC_Code { get; set; }
        public string CC_Name { get; set; }
    }
    public class CashtransferCostCenter
    {
        public string CC_Id { get; set; }
        public string CC_Code { get; set; }
    }
    public class MiscDedCC
    {
        public string CC_Id { get; set; }
        public string CC_Code { get; set; }
    }
    public class MiscClient
    {
        /// <summary>
        /// ClientId is a string here, unlike the int ClientID of Client.
        /// </summary>
        public string ClientId { get; set; }
        public string ClientName { get; set; }
    }
    public class MiscSubClient
    {
        public string SubClientCode { get; set; }
        public string SubClientName { get; set; }
    }
    /// <summary>
    /// FDRNo is the property the FD tests read from GetParFDnos to see whether a deposit is
    /// offered.
    /// </summary>
    public class FDNumber
    {
        public string FDRNo { get; set; }
    }
    public class Days { }
    public class Months { }
    public class CCTypesGeneral { }
    /// <summary>
    /// GroupId is a string here, although the other id properties above are mostly ints.
    /// </summary>
    public class Group
    {
        public string GroupId { get; set; }
        public string GroupName { get; set; }
    }
    public class LedgerAccHead
    {
        public string AccHeadVal { get; set; }
        public string AccHeadName { get; set; }
    }
    /// <summary>
    /// A budget report: the three DCA totals, lists of cost-centre and DCA budget rows, and the
    /// year and cost centre the report was asked for.
    /// </summary>
    public class BudgetReportDetails
    {
        public decimal DcaTotalBudgetBalance { get; set; }
        public decimal TotalDcaBudget { get; set; }
        public decimal TotalDcaConsumedBudget { get; set; }
        /// <summary>
        /// The class does not create either list, so both stay null until a caller assigns them.
        /// </summary>
        public List<CCDetails> CCBudget { get; set; }
        public List<DCABudgetDetails> DCABudget { get; set; }
        /// <summary>
        /// This property is named in lower case, year, unlike the others.
        /// </summary>
        public string year { get; set; }
        public string CCCode { get; set; }
    }
}
