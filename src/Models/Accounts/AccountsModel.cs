/*
 * Declares plain data classes for accounting entries: a central day book, fixed-deposit payments,
 * general invoices and payments, cash payments, hold payments and journal vouchers, plus small
 * id-and-name pairs used in their lists. None of the classes hold logic; each is a set of
 * auto-properties, so every value is exactly what the caller assigns. Reference-typed members,
 * every list included, stay null until assigned, while int, long, decimal and bool members default
 * to 0 or false. Fields named Action, Status, ApprovalNote, a role id and MOID recur across
 * several classes and travel with the same object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.UI.WebControls;


namespace LanroMex.Models.Accounts
{
    // Central Day Book Model

    public class CentralDayBook
    {
        /// <summary>
        /// The Display Name becomes the label text wherever DataAnnotations metadata is read;
        /// changing that string changes only the label, and renaming the property leaves the label
        /// as it is.
        /// </summary>
        [Display(Name = "Transfer To")]
        public string TransferType { get; set; }

        /// <summary>
        /// Non-nullable DateTime: when nothing is assigned it holds DateTime.MinValue, not null, so
        /// a null check cannot detect an unset date.
        /// </summary>
        [Display(Name = "Date")]
        public DateTime TransferDate { get; set; }

        [Display(Name = "Remarks")]
        public string Remarks { get; set; }

        /// <summary>
        /// Amount is decimal and defaults to 0, so a missing amount cannot be told apart from zero;
        /// the balance properties below are strings and must be parsed before any arithmetic.
        /// </summary>
        [Display(Name = "Amount")]
        public decimal Amount { get; set; }

        [Display(Name = "UnAssigned Balance")]
        public string Unassignedbalance { get; set; }

        [Display(Name = "Total Balance With Cost Center")]
        public string TotalCostCenterBalance { get; set; }

        [Display(Name = "Debit Pending Balance With Cost Centers")]
        public string PendingCostCenterBalance { get; set; }

        [Display(Name = "Cost Center")]
        public string CostCenter { get; set; }

        [Display(Name = "Bank Name")]
        public string Bankname { get; set; }

        /// <summary>
        /// These lists stay null until assigned, so code that enumerates them must assign them or
        /// null-check them first.
        /// </summary>
        public List<BankDetails> BanksList { get; set; }
        public List<CostCenter> CcCodesList { get; set; }
        /// <summary>
        /// The property has the same name as its element type. C# allows this: inside this class a
        /// bare TransactionMode in an expression means the property, and in a type position it
        /// still means the class.
        /// </summary>
        public List<TransactionMode> TransactionMode { get; set; }
        
        public string RoleID { get; set; }
        /// <summary>
        /// MOID is an int defaulting to 0, so an unset MOID reads as 0.
        /// </summary>
        public int MOID { get; set; }
        public string Createdby { get; set; }
        public string Category { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// VoucherDate is a string while TransferDate is a DateTime, so moving a value between them
        /// needs formatting or parsing.
        /// </summary>
        public string Rowid { get; set; }
        public string VoucherDate { get; set; }
        public string Appstatus { get; set; }
        public string AppRemarks { get; set; }
        public string Allccbalance { get; set; }
        public string Pendingbalance { get; set; }      
    
    }

    // Transaction Mode

    public class TransactionMode
    {
        /// <summary>
        /// Both the id and the name are strings, so ids compare as text: "01" and "1" are different
        /// values.
        /// </summary>
        public string PaymentModeid { get; set; }

        public string PaymentModeName { get; set; }
    }

    // Client Deductions

    public class ClientDeductions
    {
        /// <summary>
        /// Only the id is numeric; every code and the value below are strings.
        /// </summary>
        public int ClientDeducationsId { get; set; }

        public string ClientInvoiceNo { get; set; }

        public string CCCode { get; set; }

        public string DCACode { get; set; }

        public string SubDcaCode { get; set; }

        /// <summary>
        /// The deduction value is text, so a total needs each value parsed first: "150.50" and
        /// "49.50" give 200.00 together.
        /// </summary>
        public string DeducationValue { get; set; }

        public string DCAName { get; set; }

        public string SubDcaName { get; set; }

    }

    // Client Taxes
    public class ClientTaxes
    {
        /// <summary>
        /// Holds two code groups, CCCode/DCACode/SubDCACode with TaxValue and TCSDca/TCSSDca with
        /// TCSValue. Both values are strings, with no numeric check.
        /// </summary>
        public string TypesOfTaxName { get; set; }

        public string CCCode { get; set; }

        public string DCACode { get; set; }

        public string SubDCACode { get; set; }

        public string TaxNo { get; set; }

        public string TaxValue { get; set; }

        public string TCSDca { get; set; }

        public string TCSSDca { get; set; }

        public string TCSValue { get; set; }
    }

    // Company Depreciation Configure

    public class CompanyDepreciationConfigure
    {
        /// <summary>
        /// Year is the only property in this class with a Display label.
        /// </summary>
        [Display(Name = "Year")]
        public string Year { get; set; }
        public string Subdcacode { get; set; }
        /// <summary>
        /// Percentage, and the plural-named Percentages and SubDCAs further down, are each a single
        /// string; the class places no format on their contents.
        /// </summary>
        public string Percentage { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Kept as a string beside Percentage, so comparing the two needs both parsed.
        /// </summary>
        public string previousyearpercentage { get; set; }

        public string Type { get; set; }

        public string Id { get; set; }
        public string Fyear { get; set; }
        public string Percentages { get; set; }
        public string SubDCAs { get; set; }


        public string Createdby { get; set; }

        /// <summary>
        /// Null until assigned, like every list here.
        /// </summary>
        public List<Years> CDFnyearsList { get; set; }

    }

    // FD Payments

    public class FDPayments
    {
        [Display(Name = "Transaction Type")]
        public string TransactionType { get; set; }

        [Display(Name = "FDR No")]
        public string FDRNo { get; set; }

        [Display(Name = "Closing Date")]
        public string FDRClosingDate { get; set; }

        /// <summary>
        /// The FD dates are strings, not DateTime, so no date validation or ordering comes from the
        /// type; "From" after "To" is not rejected here.
        /// </summary>
        [Display(Name = "From Date")]
        public string FDRFromDate { get; set; }

        [Display(Name = "To Date")]
        public string FDRToDate { get; set; }

        /// <summary>
        /// A decimal whose label carries "(%)", so 7.25 reads as 7.25 percent. The class has no
        /// range check, so negative values or values above 100 are accepted.
        /// </summary>
        [Display(Name = "Rate Of Intrest(%)")]
        public decimal FDRROI { get; set; }

        /// <summary>
        /// FDRAmount and FDRBalanceAmount are decimals defaulting to 0, whereas Amount further down
        /// is a string.
        /// </summary>
        [Display(Name = "FD Value")]
        public decimal FDRAmount { get; set; }

        [Display(Name = "Balance Amount")]
        public decimal FDRBalanceAmount { get; set; }

        /// <summary>
        /// Credit/debit is free text, so nothing here limits it to two values.
        /// </summary>
        [Display(Name = "Credit/Debit")]
        public string FDRCreditDebit { get; set; }

        [Display(Name = "Bank")]
        public string BankName { get; set; }

        [Display(Name = "Mode of Pay")]
        public string ModeofPay { get; set; }

        [Display(Name = "Payment Date")]
        public string PaymentDate { get; set; }

        [Display(Name = "No")]
        public string No { get; set; }

        [Display(Name = "Remarks")]
        public string Remarks { get; set; }

        [Display(Name = "Amount")]
        public string Amount { get; set; }
        //Paymnet Data
        [Display(Name = "Bank")]
        public string PaymentBankName { get; set; }


        /// <summary>
        /// The Payment-prefixed fields reuse the labels "Bank", "Mode of Pay", "Remarks" and
        /// "Amount" from the first group, so on a screen the two groups read alike and only the
        /// property names tell them apart.
        /// </summary>
        [Display(Name = "Mode of Pay")]
        public string PaymentModeofPay { get; set; }

        [Display(Name = "Transaction Date")]
        public string FDRPaymentDate { get; set; }

        [Display(Name = "RTGS/E-Trans Number")]
        public string PaymentNo { get; set; }


        [Display(Name = "Remarks")]
        public string PaymentRemarks { get; set; }

        [Display(Name = "Amount")]
        public string PaymentAmount { get; set; }

        [Display(Name = "Interest Date")]
        public string IntDate { get; set; }
        /// <summary>
        /// The attribute applies to IntAmount despite the blank line, because C# attaches an
        /// attribute to the next declaration.
        /// </summary>
        [Display(Name = "Interest Amount")]

        public string IntAmount { get; set; }

        public string Chequeid { get; set; }

        public string Bankid { get; set; }
        public string Createdby { get; set; }

        /// <summary>
        /// The deduction codes and amounts are plain strings, separate from the FDDeductionList of
        /// FDDeductionDetails objects further down.
        /// </summary>
        public string DedDcas { get; set; }
        public string DedSDcas { get; set; }
        public string DedAmounts { get; set; }

        public string Capitalcc { get; set; }

        public string Status { get; set; }

        public string PaymenttypeName { get; set; }

        public string Fdtype { get; set; }

        /// <summary>
        /// The interest and principal account codes are all strings and the class does not link
        /// them to one another.
        /// </summary>
        public string ParIntcc { get; set; }

        public string ParIntdca { get; set; }

        public string ParIntsdca { get; set; }

        public string ParIntitcode { get; set; }

        public string Principledca { get; set; }

        public string Principlesdca { get; set; }

        public string Principleitcode { get; set; }

        /// <summary>
        /// OldFDRAmount defaults to 0, and TranRefno is a long, so a reference above long range or
        /// with non-digits cannot be held.
        /// </summary>
        public decimal OldFDRAmount { get; set; }
        public long TranRefno { get; set; }

        /// <summary>
        /// The transaction id is an int, while its reference number is a string here.
        /// </summary>
        public int BankTransactionId { get; set; }
        public string BankTransactionRefNo { get; set; }
        public string Action { get; set; }
        public string ApprovalNote { get; set; }
        public int Roleid { get; set; }
        public string Bank { get; set; }

        /// <summary>
        /// Each list stays null until assigned.
        /// </summary>
        public List<BankchequeNos> FDChequesList { get; set; }
        public List<FdpaymentType> FDTransactionType { get; set; }

        public List<FDNumber> FDRNosList { get; set; }

        public List<BankDetails> FDbanklist { get; set; }
        
        public List<BankDetails> PaymentBankList { get; set; }

        public List<Pay_Mode> FDPaymentmodeList { get; set; }

        /// <summary>
        /// This list and the single NewFDDetails property further down are independent, so setting
        /// one does not fill the other.
        /// </summary>
        public List<NewFDDetials> NewFDDetailsList { get; set; }

        public List<FDDeductionDetails> FDDeductionList { get; set; }

        public int MOID { get; set; }
        /// <summary>
        /// The Return dates are strings, like the other FD dates in this class.
        /// </summary>
        public string ReturnFromDate { get; set; }

        public string ReturnToDate { get; set; }

        public string ReturnPayDate { get; set; }

        public NewFDDetials NewFDDetails { get; set; }

    }

    //FD Paymnet Type

    public class FdpaymentType
    {
        /// <summary>
        /// Id and name are both strings, so ids compare as text.
        /// </summary>
        public string FDTran_id { get; set; }

        public string FDTran_name { get; set; }
    }
    //New FD Details
    public class NewFDDetials
    {
        /// <summary>
        /// The dates here are strings, while the rate, amount and balance are decimals defaulting
        /// to 0.
        /// </summary>
        public string NewFDRNo { get; set; }

        public string NewFDRFromDate { get; set; }

        public string NewFDRToDate { get; set; }

        public decimal NewFDRROI { get; set; }

        public decimal NewFDRAmount { get; set; }
        public decimal NewFDBalance { get; set; }
    }

    //FD Deduction Detail
    public class FDDeductionDetails
    {

        /// <summary>
        /// This class uses DeductionValue and ClientDeductions uses DeducationValue, so anything
        /// that matches properties by name will not copy one to the other.
        /// </summary>
        public string CCCode { get; set; }

        public string DCACode { get; set; }

        public string SubDCACode { get; set; }


        /// <summary>
        /// A string, so it needs parsing before summing.
        /// </summary>
        public string DeductionValue { get; set; }
    }

    // FD Int Deduction
    public class FDIntDeductionData
    {
        /// <summary>
        /// Holds three codes with no value, unlike FDDeductionDetails.
        /// </summary>
        public string CC { get; set; }
        public string DCA { get; set; }
        public string SubDCA { get; set; }
    }

    // General Invoice Payment

    public class GeneralInvoicePayment
    {
        /// <summary>
        /// The label reads "Transaction Mode", but the property is DebitType; a separate
        /// TransactionMode string property is declared further down.
        /// </summary>
        [Display(Name = "Transaction Mode")]
        public string DebitType { get; set; }

        [Display(Name = "Self CostCenters")]
        public string SelfCC { get; set; }

        [Display(Name = "Other CostCenters")]
        public string OtherCC { get; set; }

        [Display(Name = "Self CC Balance")]
        public string SelfCCBalance { get; set; }

        /// <summary>
        /// InvoiceNo is a long here but a string in GeneralInvoiceNos, so using a chosen entry
        /// needs a parse: "1045" becomes 1045, and text that is not a whole number in long range
        /// fails.
        /// </summary>
        [Display(Name = "Invoice No")]
        public long InvoiceNo { get; set; }

        /// <summary>
        /// InvoiceAmount and PaidAmount are decimals defaulting to 0, so "not entered" and zero
        /// look the same.
        /// </summary>
        [Display(Name = "Invoice Amount")]
        public decimal InvoiceAmount { get; set; }

        [Display(Name = "Invoice Date")]
        public string InvoiceDate { get; set; }

        [Display(Name = "Remarks")]
        public string Remarks { get; set; }

        [Display(Name = "Paid Date")]
        public string PaidDate { get; set; }

        [Display(Name = "Paid Amount")]
        public decimal PaidAmount { get; set; }

        
        /// <summary>
        /// Each list stays null until assigned.
        /// </summary>
        public List<CashDebitType> DebitTypeList { get; set; }
        public List<AccountantCostCenter> SelfCCList { get; set; }
        public List<CashpaymentCostCenter> OtherCCList { get; set; }
        public List<GeneralInvoiceNos> InvoiceNoList { get; set; }

        /// <summary>
        /// A single InvPaymentAccess object, null until assigned; its two flags default to false.
        /// </summary>
        public InvPaymentAccess payAccessData { get; set; }
        
        public List<CostCenter> BankCCCodesList { get; set; }

        [Display(Name = "Name")]
        public string Name { get; set; }

        [Display(Name = "Bank Name")]
        public string Bank { get; set; }

        [Display(Name = "Mode of Pay")]
        public string Modeofpay { get; set; }

        [Display(Name = "Transaction No")]
        public string TransactionNo { get; set; }

        [Display(Name = "Transaction Date")]
        public string TransactionDate { get; set; }

        /// <summary>
        /// A decimal here, whereas GeneralPayment keeps TransactionAmount as a string.
        /// </summary>
        [Display(Name = "Transaction Amount")]
        public decimal TransactionAmount { get; set; }

        public List<BankDetails> BankNamesList { get; set; }
        public List<PayMode> ModeOfPayList { get; set; }

        /// <summary>
        /// BankId is an int here but a string in GeneralPayment.
        /// </summary>
        public int BankId { get; set; }
        public string Createdby { get; set; }
        public int RoleId { get; set; }

        public string TransactionMode { get; set; }
        public string CashDCACode { get; set; }
        public string CashSubDca { get; set; }
        public string TransactionRefNo { get; set; }

        /// <summary>
        /// Id and MOID are ints defaulting to 0.
        /// </summary>
        public int Id { get; set; }
        public int MOID { get; set; }
        public string ApprovalNote { get; set; }
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<ApprovedData> ApprovalDatalst { get; set; }
        public string Action { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// Account heads are held as codes, and their names travel separately in DCAName and
        /// SDCAName.
        /// </summary>
        [Display(Name = "Account Head")]
        public string DCACode { get; set; }

        [Display(Name = "Sub Account Head")]
        public string SubDca { get; set; }

        public List<DCA> DCAList { get; set; }
        public List<SubDCA> SUBDCAList { get; set; }

        public string TransactionType { get; set; }

        /// <summary>
        /// The name fields are independent of the codes, so nothing here keeps a name matched to
        /// its code.
        /// </summary>
        public string SelfCCName { get; set; }

        public string OtherCCName { get; set; }

        public string DCAName { get; set; }

        public string SDCAName { get; set; }
        /// <summary>
        /// The voucher id is a string.
        /// </summary>
        public string VoucherId { get; set; }

    }

    /// <summary>
    /// A type code with its description, both strings.
    /// </summary>
    public class CashDebitType
    {
        public string Type { get; set; }
        public string TypeDesc { get; set; }
    }


    /// <summary>
    /// The invoice number is a string here, unlike the long in GeneralInvoicePayment.
    /// </summary>
    public class GeneralInvoiceNos
    {
        public string InvoiceNo { get; set; }
        public string InvoiceNoDesc { get; set; }
    }

    /// <summary>
    /// Both flags default to false, so an instance built without setting them reports neither bank
    /// nor cash access; UserCCList stays null until assigned.
    /// </summary>
    public class InvPaymentAccess
    {
        public bool BankAccess { get; set; }
        public bool CashAccess { get; set; }
        public List<CostCenter> UserCCList { get; set; }
    }

    // General Payment by Cash

    public class GeneralPayablebyCash
    {
        /// <summary>
        /// Most fields carry the GPCash_ prefix, and the verify fields further down form a separate
        /// group.
        /// </summary>
        [Display(Name = "Mode Of Transaction")]
        public string GPCash_TransactionMode { get; set; }

        [Display(Name = "Other Cost Center")]
        public string GPCash_CCCode { get; set; }

        [Display(Name = "Self Cost Center")]
        public string OtherCash_CCCode { get; set; }

        [Display(Name = "Invoice No")]
        public string GPCash_InvoiceNo { get; set; }

        /// <summary>
        /// Both dates are non-nullable DateTime and default to DateTime.MinValue when unset.
        /// </summary>
        [Display(Name = "Date")]
        public DateTime GPCash_Date { get; set; }

        [Display(Name = "Paid Date")]
        public DateTime GPCash_PaidDate { get; set; }

        [Display(Name = "Account Head")]
        public string GPCash_DCACode { get; set; }

        [Display(Name = "Sub-Account Head")]
        public string GPCash_SDCACode { get; set; }

        [Display(Name = "Name")]
        public string GPCash_Name { get; set; }

        [Display(Name = "Remarks")]
        public string GPCash_Remarks { get; set; }

        /// <summary>
        /// The amount is a string, as is CCAmount further down.
        /// </summary>
        [Display(Name = "Amount")]
        public string GPCash_Amount { get; set; }
        /// <summary>
        /// Each list stays null until assigned.
        /// </summary>
        public List<GICash_TransactionMode> GICashTransactionmode { get; set; }
        public List<CashpaymentCostCenter> GICashCostCenter { get; set; }
        public List<AccountantCostCenter> AccountantCostCenter { get; set; }
        public List<GICash_AccountHead> GICashAccountHead { get; set; }
        public List<GICash_SubAccountHead> GICashSubAccountHead { get; set; }

        /// <summary>
        /// A cost-center code kept apart from GPCash_CCCode and OtherCash_CCCode.
        /// </summary>
        public string GPSessionCCCode { get; set; }
        public string ApprovalStatus { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// A string, so it needs parsing before any comparison with GPCash_Amount.
        /// </summary>
        public string CCAmount { get; set; }

        public int RoleID { get; set; }

        public string Createdby { get; set; }

        public string Voucherno { get; set; }

        public string PaidAgainstCCCode { get; set; }

        /// <summary>
        /// UID is an int defaulting to 0.
        /// </summary>
        public int UID { get; set; }

        public string SelfCCBalance { get; set; }
       

        /// <summary>
        /// Month entries hold only a name string, and both lists stay null until assigned.
        /// </summary>
        public List<Month> monthlst { get; set; }
        public List<Years> yearlst { get; set; }

        /// <summary>
        /// The month and year are strings, so no range check comes from the type.
        /// </summary>
        [Display(Name = "Voucher Paid Month")]
        public string EffectiveMonth { get; set; }

        [Display(Name = "Voucher Paid Year")]
        public string Year { get; set; }

        /// <summary>
        /// The verify code and head pair with the VerifyCostCenter and VerifyAccountHead lists
        /// further down.
        /// </summary>
        [Display(Name = "Cost Center")]
        public string VerifyCCCode { get; set; }
        [Display(Name = "Account Head")]
        public string VerifyDCA { get; set; }

        public List<VerifyCostCenter> VerifyCostCenter { get; set; }
        public List<VerifyAccountHead> VerifyAccountHead { get; set; }

        /// <summary>
        /// CID is an int defaulting to 0.
        /// </summary>
        public int CID { get; set; }
    }

    /// <summary>
    /// Holds only a name string.
    /// </summary>
    public class Month
    {
        public string name { get; set; }
    }

    /// <summary>
    /// A code-and-name pair, both strings.
    /// </summary>
    public class VerifyCostCenter
    {
        public string CCCode { get; set; }

        public string CCNAME { get; set; }

    }

    /// <summary>
    /// A code-and-name pair, both strings.
    /// </summary>
    public class VerifyAccountHead
    {
        public string DCACode { get; set; }

        public string DCAName { get; set; }

    }

    /// <summary>
    /// Id and name are both strings.
    /// </summary>
    public class GICash_SubAccountHead
    {
        public string GICashSDCACodeID { get; set; }
        public string GICashSDCACodeName { get; set; }
    }
    /// <summary>
    /// Id and name are both strings.
    /// </summary>
    public class GICash_AccountHead
    {
        public string GICashDCACodeID { get; set; }
        public string GICashDCACodeName { get; set; }
    }

    /// <summary>
    /// Id and name are both strings.
    /// </summary>
    public class GICash_TransactionMode
    {
        public string GICashPaymentModeid { get; set; }

        public string GICashPaymentModeName { get; set; }
    }

    /// <summary>
    /// The amount is a decimal defaulting to 0, and the name is a string.
    /// </summary>
    public class CashInvDetails
    {
        public decimal Inv_CashAmount { get; set; }
        public string Inv_CashName { get; set; }
    }

    //General Payment By Cash Details

    public class GeneralPayablebyCashDetails
    {
        /// <summary>
        /// A flat record whose fields carry no GPCash_ prefix, with dates as strings, so copying
        /// GPCash_Date into InvoiceDate needs the DateTime formatted to text.
        /// </summary>
        public int CID { get; set; }
        public string Voucherno { get; set; }
        public string SelfCCCode { get; set; }
        public string PaidAgainstCCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDCACode { get; set; }
        public string InvoiceDate { get; set; }
        public string PaymentDate { get; set; }
        public string Name { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// The amount is a string, as in GeneralPayablebyCash.
        /// </summary>
        public string Amount { get; set; }
        public string Approvalstatus { get; set; }
        public string ApprovalRemarks { get; set; }

        /// <summary>
        /// RoleID, MOID and UID are ints defaulting to 0.
        /// </summary>
        public int RoleID { get; set; }

        public string Createdby { get; set; }

        public int MOID { get; set; }

        public int UID { get; set; }


    }

    // General Payment
    public class GeneralPayment
    {
        /// <summary>
        /// Codes, bank id, amount and date are all strings here.
        /// </summary>
        public string CCCode { get; set; }
        public string DCACode { get; set; }
        public string SubDcaCode { get; set; }
        public string Name { get; set; }
        public string BankId { get; set; }
        public string ModeofPay { get; set; }
        public string Number { get; set; }
        public string TransactionDate { get; set; }
        /// <summary>
        /// TransactionAmount is text while OldAmount is decimal, so comparing them needs a parse:
        /// "2500.00" matches 2500m.
        /// </summary>
        public string TransactionAmount { get; set; }
        public string Remarks { get; set; }
        public string Createdby { get; set; }
        public int BankTransactionId { get; set; }
        public string BankTransactionRefNo { get; set; }
        public string Action { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public int Roleid { get; set; }
        public decimal OldAmount { get; set; }
        public string Bank { get; set; }
        /// <summary>
        /// Each list stays null until assigned.
        /// </summary>
        public List<CostCenter> GenPayCCList { get; set; }
        public List<DCA> GenPayDcaList { get; set; }

        public List<SubDCA> GenPaySubDcaList { get; set; }

        public List<BankDetails> BankNamesList { get; set; }
        public List<PayMode> GenPayModeList { get; set; }
        public int MOID { get; set; }
        public string CCCodename { get; set; }
        public string DCACodename { get; set; }
        /// <summary>
        /// chequeid is an int defaulting to 0.
        /// </summary>
        public int chequeid { get; set; }
        public string SubDcaname { get; set; }
    }

    //General Payment Invoice
    public class GeneralPaymentInvoice
    {
        /// <summary>
        /// CCCode has no Display label, unlike the other entered fields in this class.
        /// </summary>
        public string CCCode { get; set; }

        [Display(Name = "CostCenter Type")]
        public string CCType { get; set; }

        [Display(Name = "CostCenter SubType")]
        public string CCSubType { get; set; }

        [Display(Name = "Account Head")]
        public string DCA { get; set; }

        /// <summary>
        /// Credit and debit sub heads are separate codes with separate lists, CreditSubDcaList and
        /// DebitSubDcaList.
        /// </summary>
        [Display(Name = "Credit SubAccountHead")]
        public string CreditSubDCA { get; set; }

        [Display(Name = "Debit SubAccountHead")]
        public string DebitSubDCA { get; set; }

        [Display(Name = "Party Name")]
        public string PartyName { get; set; }

        [Display(Name = "Invoice Date")]
        public string InvoiceDate { get; set; }

        public string Remarks { get; set; }

        /// <summary>
        /// InvoiceAmount and OldInvoiceAmount are decimals defaulting to 0.
        /// </summary>
        [Display(Name = "Invoice Amount")]
        public decimal InvoiceAmount { get; set; }

        [Display(Name = "GST No")]
        public string GSTNo { get; set; }

        /// <summary>
        /// Each list stays null until assigned.
        /// </summary>
        public List<CCTypes> CCTypesList { get; set; }
        public List<CC_SubTypes> CCSubTypesList { get; set; }
        public List<CostCenter> CCCodesList { get; set; }
        public List<DCA> DcaList { get; set; }
        public List<SubDCA> CreditSubDcaList { get; set; }
        public List<SubDCA> DebitSubDcaList { get; set; }
        public List<TaxNo> GSTList { get; set; }
        public string Action { get; set; }
        public int RoleId { get; set; }
        public string Createdby { get; set; }
        public decimal OldInvoiceAmount { get; set; }
        /// <summary>
        /// GSTId is an int while GSTNo is a string, and the class does not link them.
        /// </summary>
        public int GSTId { get; set; }
        /// <summary>
        /// The invoice number is a string here.
        /// </summary>
        public string InvoiceNo { get; set; }
        public string ApprovalNote { get; set; }

        public string CCName { get; set; }

        public int Id { get; set; }
        public string Status { get; set; }

        public string DCAName { get; set; }

        public string CreditSDCAName { get; set; }

        public string DebitSDCAName { get; set; }

        public int MOID { get; set; }
    }


    // Hold Payment

    public class HoldPayment
    {
        /// <summary>
        /// The client, sub-client, cost-center and PO identifiers are strings.
        /// </summary>
        [Display(Name = "Client Code")]
        public string ClientCode { get; set; }

        [Display(Name = "SubClient Code")]
        public string SubClientCode { get; set; }

        [Display(Name = "Cost Center Code")]
        public string CCCode { get; set; }

        [Display(Name = "PO Number")]
        public string PO { get; set; }

        [Display(Name = "Bank Name")]
        public string BankName { get; set; }

        /// <summary>
        /// An int with no label, defaulting to 0.
        /// </summary>
        public int PaymenttypeId { get; set; }

        /// <summary>
        /// A DateTime here, unlike the string dates in FDPayments, and DateTime.MinValue when
        /// unset.
        /// </summary>
        [Display(Name = "Transaction Date")]
        public DateTime PaymentDate { get; set; }

        [Display(Name = "Payment Amount")]
        public decimal PaymentAmount { get; set; }

        [Display(Name = "Remarks")]
        public string Remarks { get; set; }

        public string Createdby { get; set; }

        /// <summary>
        /// InvoiceNos and InvoiceDates are single strings, separate from the HoldInvoiceList of
        /// HoldInvoiceDetails objects.
        /// </summary>
        public string InvoiceNos { get; set; }

        [Display(Name = "Mode of Pay")]
        public string ModeOfPay { get; set; }

        public int BankID { get; set; }

        [Display(Name = "Number")]
        public string No { get; set; }

        public string InvoiceDates { get; set; }

        public string Bank { get; set; }

        public int BankTransactionId { get; set; }

        /// <summary>
        /// An int here, while FDPayments and GeneralPayment hold this reference as a string.
        /// </summary>
        public int BankTransactionRefNo { get; set; }

        public string Action { get; set; }    

        public string Status { get; set; }

        public string ApprovalNote { get; set; }

        public int Roleid { get; set; }

        /// <summary>
        /// The old invoice numbers, old hold amounts and paid hold amounts are plain strings that
        /// need parsing before arithmetic.
        /// </summary>
        public string OldInvoicenos { get; set; }

        public string OldHoldamounts { get; set; }

        public string PaidHoldAmounts { get; set; }

        /// <summary>
        /// Each list stays null until assigned.
        /// </summary>
        public List<Client> HoldClientList { get; set; }
        public List<SubClient> HoldsubClientList { get; set; }
        public List<CostCenter> HoldCCList { get; set; }
        public List<ClientPO> HoldPOList { get; set; }
        public List<BankDetails> BankNamesList { get; set; }
        public List<PayMode> HoldModeList { get; set; }
        public List<BankchequeNos> ChequeList { get; set; }

        public List<HoldInvoiceDetails> HoldInvoiceList { get; set; }

        public int MOID { get; set; }
        public int chequeid { get; set; }
        /// <summary>
        /// A string date.
        /// </summary>
        public string ReturnPayDate { get; set; }
       

    }

    /// <summary>
    /// One invoice entry, whose HoldBalance is a decimal defaulting to 0.
    /// </summary>
    public class HoldInvoiceDetails
    {
        public string ClientInvoiceNo { get; set; }

        public string PONumber { get; set; }

        public string InvoiceDate { get; set; }

        public decimal HoldBalance { get; set; }
    }


    //Journal Voucher Creation

    public class JournalVoucherCreation
    {
        /// <summary>
        /// A non-nullable DateTime, and DateTime.MinValue when unset; the Date string further down
        /// is a separate property.
        /// </summary>
        [Display(Name = "JV Creation Date")]
        public DateTime JVCreationDate { get; set; }

        [Display(Name = "Description")]
        public string JVRemarks { get; set; }

        /// <summary>
        /// The element type is Ledgers, and the class also has a string property named Ledgers.
        /// Inside the class a bare Ledgers in an expression means the string, while
        /// List&lt;Ledgers&gt; still names the type.
        /// </summary>
        public List<Ledgers> LedgerList { get; set; }

        /// <summary>
        /// The class does not compute these sums from LedgerList or Ledgeramounts, and it does not
        /// keep credit equal to debit; each holds whatever is assigned.
        /// </summary>
        [Display(Name = "Credit Amount")]
        public decimal SumCreditamount { get; set; }
        [Display(Name = "Debit Amount")]
        public decimal SumDebitamount { get; set; }

        /// <summary>
        /// Ledgers, Trantypes, Ledgeramounts and Ledgerids are single strings, separate from
        /// LedgerList.
        /// </summary>
        public string Ledgers { get; set; }

        public string Trantypes { get; set; }

        public string Ledgeramounts { get; set; }

        public string CreatedBy { get; set; }

        public string Amount { get; set; }

        public int Roleid { get; set; }

        /// <summary>
        /// The transaction number is a string.
        /// </summary>
        public string TranNo { get; set; }

        public string Status { get; set; }

        public string ApprovalNote { get; set; }

        public string Date { get; set; }

        /// <summary>
        /// MOID and Roleid are ints defaulting to 0.
        /// </summary>
        public int MOID { get; set; }

        public string Action { get; set; }

        public string Ledgerids { get; set; }

    }
}
