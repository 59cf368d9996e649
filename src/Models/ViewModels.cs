/*
 * Form models for maintaining DCA codes, clients, sub-clients, client POs and their amendments,
 * cost center details and bank accounts. Each pairs the values a user edits with lookup lists,
 * plus workflow fields such as RoleId, Action, Status, ApprovalNote and MOID, and a set of
 * Close-prefixed fields. Every member is an auto-property without an initializer. Unset lists are
 * therefore null, unset numbers zero and unset DateTime values DateTime.MinValue. Display
 * attributes give the labels that MVC helpers render.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
namespace LanroMex.Models
{
    /// <summary>
    /// Selections are held twice: as id lists such as TaxNoIDs, CCTypeIDs and PaymentTypeIDs, and
    /// as name lists such as TaxNames and PaymentNames. Nothing here keeps the two in step, so code
    /// that changes one must update the other itself.
    /// </summary>
    public class AddEditDCA
    {
        /// <summary>
        /// Ids without defaults stay zero when nothing sets them, so zero must not be mistaken for
        /// a real id.
        /// </summary>
        public int TypeOfTax { get; set; }
        public int NatureOfTax { get; set; }
        public String DCACode { get; set; }
        public String DCAName { get; set; }
        public int DCACodeID { get; set; }
        public List<int> TaxNoIDs { get; set; }
       
        /// <summary>
        /// CCTypeIDs and CCTypeIDsgeneral carry the same Display label, so a form showing both gets
        /// identical captions even though they are bound separately.
        /// </summary>
        [Display(Name = "Cost Center Type")]
        public List<int> CCTypeIDs { get; set; }
        [Display(Name = "Cost Center Type")]
        public List<int> CCTypeIDsgeneral { get; set; }
        public List<int> PaymentTypeIDs { get; set; }
       
        public int ITCodeID { get; set; }
        public int DCATypeID { get; set; }
        public string ModifiedBy { get; set; }
        public string Action { get; set; }
        public string RemarksNote { get; set; }
        public int RoleId { get; set; }
        public string Createdby { get; set; }
        public string DCAStatus { get; set; }

        public List<string> TaxNames { get; set; }
        public List<string> CCTypeNames { get; set; }
        public List<string> PaymentNames { get; set; }

        /// <summary>
        /// These lookup lists are null until code assigns them, so any view that enumerates them
        /// needs them filled first.
        /// </summary>
        public List<TypeOfTaxes> TypeOfTaxList { get; set; }
        public List<NatureOfTaxes> NatureOfTaxList { get; set; }
        public List<TaxNos> TaxNoList { get; set; }
        public List<CCTypes> CCtypeList { get; set; }
        public List<CCTypesGeneral> CCtypeListGeneral { get; set; }
        public List<PaymentTypes> PaymentTypesList { get; set; }
       
        public List<ITCodes> ITCodesList { get; set; }
        public List<Taxes> DCATaxes { get; set; }
        /// <summary>
        /// The property named ITCheck is a string. In List&lt;ITCheck&gt; below, the name still
        /// resolves to the ITCheck class, because type-argument lookup only considers types.
        /// </summary>
        [Display(Name = "Is the DCA CODE Having SubDCA?")]
        public String ITCheck { get; set; }
        public List<ITCheck> Itchecking { get; set; }
        public String ITCodename { get; set; }
        public String CheckUpdationType { get; set; }

        public string status { get; set; }

    }
    public class ITCheck
    {
        public string id { get; set; }
        public string name { get; set; }
    }
    /// <summary>
    /// ClientID is a string here but an int in AddClient, so moving the value between the two
    /// models needs a conversion.
    /// </summary>
    public class AddSubClient
    {
        [Display(Name = "Client ID")]
        public string ClientID { get; set; }
        public string SubClientID { get; set; }
        [Display(Name = "Client Code")]
        public String ClientCode { get; set; }
        public String SubClientCode { get; set; }
        [Display(Name = "Branch")]
        public String Branch { get; set; }
        [Display(Name = "Person Name")]
        public String SC_Person_Name { get; set; }
        [Display(Name = "Phone Number")]
        public String SC_Phone_No { get; set; }
        [Display(Name = "TIN Number")]
        public String SC_TINNo { get; set; }
        [Display(Name = "PAN Number")]
        public String SC_PANNo { get; set; }
        [Display(Name = "TAN Number")]
        public String SC_TANNo { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// Action is an int here and in AddClient, but a string in AddEditDCA, ClientNewAndAmendPO
        /// and AddBankDetails, so values cannot be copied between these models unchanged.
        /// </summary>
        public int Action { get; set; }
        public string NatureGroupId { get; set; }
        public string NatureGroupName { get; set; }
        public string Createdby { get; set; }
        public string CreatedDate { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public string ClientName { get; set; }
        public int RoleId { get; set; }
        public string Verificationtype { get; set; }
        public List<NaturOfGroups> SClientNatureOfGroups { get; set; }
        public string SubClientStatus { get; set; }
        /// <summary>
        /// These close flags are ints rather than bools, so their meaning is set by the code that
        /// fills them. ClosingDate is non-nullable and reads as DateTime.MinValue when no date was
        /// loaded.
        /// </summary>
        public int CloseNotificationExist { get; set; }
        public int CloseDatePassed { get; set; }
        public DateTime ClosingDate { get; set; }
        public String CloseRemarks { get; set; }
        public string CloseLevelAccess { get; set; }
        public string CloseStatus { get; set; }
        /// <summary>
        /// No checks here force CurrentRoleLevel to lie between CloseMinRoleLevel and
        /// CloseMaxRoleLevel.
        /// </summary>
        public int CurrentRoleLevel { get; set; }
        public int CloseMinRoleLevel { get; set; }
        public int CloseMaxRoleLevel { get; set; }
        public string CloseAction { get; set; }
        public int MOID { get; set; }
        public List<CloseVerificationPending> lstSubclientpending { get; set; }
        public String CheckUpdationType { get; set; }

        [Display(Name = "State")]
        public string State { get; set; }
        [Display(Name = "GST Number")]
        public decimal GST_No { get; set; }
        public List<State> StatesList { get; set; }

        /// <summary>
        /// GST details come in two forms: gstDetails as typed rows, and GSTStatesList, GSTNoList
        /// and DelGSTStatesList as single strings. The format of those strings is set by whatever
        /// code builds and parses them.
        /// </summary>
        public List<GSTDetails> gstDetails { get; set; }
        public string GSTStatesList { get; set; }
        public string GSTNoList { get; set; }
        public string DelGSTStatesList { get; set; }
        public string GST_Applicable { get; set; }
    }
    /// <summary>
    /// Has the same members as GSTDetails but is a distinct type, so a list of one cannot be
    /// assigned where the other is expected.
    /// </summary>
    public class SubClientGSTDetails
    {
        public int State { get; set; }
        public string GstNo { get; set; }
        public string Status { get; set; }
    }
    public class ClientNewAndAmendPO
    {
        [Display(Name = "PO No")]
        public String pono { get; set; }
        [Display(Name = "PO Start Date")]
        public DateTime postartdate { get; set; }
        [Display(Name = "PO Completion Date")]
        public DateTime pocompletiondate { get; set; }
        /// <summary>
        /// total, povalue and gst are independent decimals. Nothing here computes total from the
        /// other two, and the same holds for the amend values below, so the filling code must keep
        /// each set consistent.
        /// </summary>
        [Display(Name = "Total")]
        public decimal total { get; set; }
        [Display(Name = "PO Value")]
        public decimal povalue { get; set; }
        [Display(Name = "GST")]
        public decimal gst { get; set; }
        [Display(Name = "Client Id")]
        public String clientid { get; set; }
        [Display(Name = "Sub-Client Id")]
        public String subclientid { get; set; }
        /// <summary>
        /// Madvance is a bool, Mobilizeadvance a string and Mobadvance a list of id-name pairs.
        /// They are three separate members, and none is derived from another.
        /// </summary>
        [Display(Name = "Mobilization Advance")]
        public bool Madvance { get; set; }
        [Display(Name = "RA Bill")]
        public string rabill { get; set; }
        [Display(Name = "Payment Dues of RA Bill")]
        public string rabilldues { get; set; }
        [Display(Name = "Advance Settelment")]
        public string advancesettelment { get; set; }
        [Display(Name = "Cost Center")]
        public String CostCenter { get; set; }
        public int RoleId { get; set; }
        public string Action { get; set; }
        public List<SubClient> SubClientList { get; set; }
        public List<CostCenter> AllCostCenters { get; set; }
        public List<CostCenter> AmendCostCenters { get; set; }
        public List<Client> AllClients { get; set; }

        public List<CostCenterList> CostCenterNameList { get; set; }
        public List<MobilizationAdv> Mobadvance { get; set; }
        /// <summary>
        /// The amend fields sit beside the original PO fields in the same model. oldPONO and
        /// Amendpono are separate strings that no code here links.
        /// </summary>
        [Display(Name = "Cost Center")]
        public String AmendCostCenter { get; set; }
        [Display(Name = "PO NO")]
        public String oldPONO { get; set; }
        [Display(Name = "Amend PO No")]
        public String Amendpono { get; set; }
        [Display(Name = "PO Completion Date")]
        public DateTime amendpocompletiondate { get; set; }
        [Display(Name = "Present PO Value")]
        public decimal Presentpovalue { get; set; }
        [Display(Name = "Amend PO Value")]
        public decimal Amendpovalue { get; set; }
        [Display(Name = "GST")]
        public decimal Amendegst { get; set; }
        [Display(Name = "Total Amend Value")]
        public decimal Amendtotalvalue { get; set; }
        public DateTime CreatedDate { get; set; }
        public string Createdby { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }

        public String Mobilizeadvance { get; set; }

        public List<CostCenteramendList> CostCenterNameamendList { get; set; }
        public List<PONOamendList> PONOamendList { get; set; }
        public int MOID { get; set; }
        /// <summary>
        /// Holds MasterWorkFlowStatus rows, each with a master code, a WorkflowExist flag and a
        /// role id.
        /// </summary>
        public List<MasterWorkFlowStatus> BudgetWFStatuslist { get; set; }
        public int ROWID { get; set; }
    }

    /// <summary>
    /// This class and the next three each hold a code and a display name as two strings. They share
    /// a shape but are distinct types, so they are not interchangeable.
    /// </summary>
    public class CostCenteramendList
    {
        public string AmendCostCenter { get; set; }
        public string AmendCostCenterName { get; set; }
    }
    public class PONOamendList
    {
        public string AmendPONO { get; set; }
        public string AmendPOName { get; set; }
    }

    public class CostCenterList
    {
        public string CostCenter { get; set; }
        public string CostCenterName { get; set; }
    }
    public class MobilizationAdv
    {
        public string movadvid { get; set; }
        public String movadvname { get; set; }

    }
    /// <summary>
    /// Every property has a Display label. Final_Offerdate and Ref_Date are non-nullable, so
    /// missing dates read as DateTime.MinValue.
    /// </summary>
    public class viewcostcenter
    {
        [Display(Name = "CC Code")]
        public String CC_Code { get; set; }
        [Display(Name = "CC Name")]
        public String CC_Name { get; set; }
        [Display(Name = "CC Type")]
        public String CC_Type { get; set; }
        [Display(Name = "CC Sub Type")]
        public String CC_SubType { get; set; }
        [Display(Name = "Final Arpproval No")]
        public String Final_Offerno { get; set; }
        [Display(Name = "Final Offer Date")]
        public DateTime Final_Offerdate { get; set; }
        [Display(Name = "Client Acceptance Reference No")]
        public String Ref_No { get; set; }
        [Display(Name = "Reference Date")]
        public DateTime Ref_Date { get; set; }
        [Display(Name = "Contact No")]
        public String CC_Phoneno { get; set; }
        [Display(Name = "Incharge Name")]
        public String CC_Inchargename { get; set; }
        [Display(Name = "Address")]
        public String Address { get; set; }
        [Display(Name = "Incharge Phone No")]
        public String CC_Incharge_Phno { get; set; }
    }
    /// <summary>
    /// AccOpeningDate and BalanceAsOn are DateTime, whereas ReturnAccOpeningDate and
    /// ReturnBalanceAsOn are strings, so the latter get no conversion or validation inside this
    /// class.
    /// </summary>
    public class AddBankDetails
    {
        public int Bankid { get; set; }
        [Display(Name = "Bank Name")]
        public string BankName { get; set; }
        [Display(Name = "A/C Holder Name")]
        public string AccountHolderName { get; set; }
        [Display(Name = "A/C Number")]
        public string Accountno { get; set; }
        [Display(Name = "A/C Opening Date")]
        public DateTime AccOpeningDate { get; set; }
        [Display(Name = "A/C Type")]
        public string AccountType { get; set; }
        /// <summary>
        /// There are no range attributes, so this model accepts any decimal for the balances,
        /// negative values included.
        /// </summary>
        [Display(Name = "Opening Balance")]
        public decimal OpeningBalance { get; set; }
        public decimal MinimumBalance { get; set; }
        [Display(Name = "Balance As On")]
        public DateTime BalanceAsOn { get; set; }
        public string Createdby { get; set; }
        public string Role { get; set; }
        [Display(Name = "Location")]
        public string Banklocation { get; set; }

        /// <summary>
        /// Nature group, group and sub-group each come as an id-and-name string pair. The model
        /// does not check that a name matches its id.
        /// </summary>
        public string NatureGroupId { get; set; }
        public string NatureGroupName { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public int RoleId { get; set; }
        public string Action { get; set; }
        public int WorkFlowLevelId { get; set; }
        [Display(Name = "Closing As on Date")]
        public DateTime ClosingDate { get; set; }

        public string BankStatus { get; set; }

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
        public string ReturnAccOpeningDate { get; set; }
        public string ReturnBalanceAsOn { get; set; }

        public string GroupId { get; set; }
        public string GroupName { get; set; }
        public string SubGroupId { get; set; }
        public string SubGroupName { get; set; }
    }
    public class AccountTypes
    {
        public string AcType { get; set; }
        public string AcType_Desc { get; set; }
    }
    /// <summary>
    /// ClientID is an int and Client_ID a string. They are two separate members that nothing here
    /// keeps equal.
    /// </summary>
    public class AddClient
    {
        public int ClientID { get; set; }
        [Display(Name = "Client Classification")]
        public String Category { get; set; }
        [Display(Name = "Client Code")]
        public String Client_Code { get; set; }
        [Display(Name = "Client Name")]
        public String Client_Name { get; set; }
        [Display(Name = "TIN Number")]
        public String TINNo { get; set; }
        [Display(Name = "PAN Number")]
        public String PANNo { get; set; }
        [Display(Name = "TAN Number")]
        public String TANNo { get; set; }
        [Display(Name = "Contact Person")]
        public String Contact_Person_Name { get; set; }
        [Display(Name = "Phone Number")]
        public String Person_PhoneNo { get; set; }
        [Display(Name = "Address")]
        public String Address { get; set; }
        /// <summary>
        /// Typed as a string rather than a bool, so the values it accepts are decided by the code
        /// and views that use it.
        /// </summary>
        [Display(Name = "GST Applicable")]
        public string GST_Applicable { get; set; }
        public string Client_ID { get; set; }
        public int Action { get; set; }
        public int RoleId { get; set; }
        public string VerificationType { get; set; }
        public string NatureGroupId { get; set; }
        public string NatureGroupName { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public string GSTStatesList { get; set; }
        public string GSTNoList { get; set; }
        public string Createdby { get; set; }
        public DateTime CreatedDate { get; set; }
        public string DelGSTStatesList { get; set; }
        [Display(Name = "State")]
        public string State { get; set; }
        [Display(Name = "GST Number")]
        public decimal GST_No { get; set; }
        public int MOID { get; set; }

        public List<GSTDetails> gstDetails { get; set; }
        public List<CategoryList> CategoryNameList { get; set; }
        /// <summary>
        /// ClientIDsList and ClientCodeList share the Client element type and are told apart only
        /// by which property holds them.
        /// </summary>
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
        /// <summary>
        /// Both pending lists use CloseVerificationPending, and only the property name separates
        /// client entries from sub-client entries.
        /// </summary>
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
    /// <summary>
    /// Serves as the row type of gstDetails in both AddClient and AddSubClient. State is an int
    /// here, while AddClient.State and AddSubClient.State are strings.
    /// </summary>
    public class GSTDetails
    {
        public int State { get; set; }
        public string GstNo { get; set; }
        public string Status { get; set; }
    }
    /// <summary>
    /// The row type of AddClient.CategoryNameList. The chosen value itself is held separately in
    /// AddClient.Category as a string.
    /// </summary>
    public class CategoryList
    {
        public string Category { get; set; }
        public string CategoryName { get; set; }
    }
    
}
