/*
 * Plain data types for the Accounts screens: a cash-voucher report filter whose fields are all
 * strings, dates included, and small lookup rows and totals that use decimals for money.
 */
namespace LanroMex.Models
{
    /// <summary>
    /// Lookup and filter types used by the Accounts screens.
    /// </summary>
    public class GetCashVocher
    {
        public string PaidAgainstCC { get; set; }
        public string PaidToCC { get; set; }
        public string DCA { get; set; }
        public string SubDCA { get; set; }
        public string ITCode { get; set; }
        /// <summary>
        /// Fromdate and Todate are strings, so the caller's text is carried as given and no date
        /// parsing happens here.
        /// </summary>
        public string Fromdate { get; set; }
        public string Todate { get; set; }
        public string ReportBy { get; set; }
        public string Role { get; set; }
        public string SessionCC { get; set; }
        public string User { get; set; }
    }
    /// <summary>
    /// Pairs a cost centre's cash amount with the amount still pending. Both are decimals, so a
    /// missing value reads as 0, not null.
    /// </summary>
    public class BankDepositCostCenterAmount
    {
        public string CC_Code { get; set; }
        public decimal CC_Amount { get; set; }
        public decimal PendingAmount { get; set; }
    }
    public class CashBookTotal
    {
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }
        public decimal Balance { get; set; }
    }
    public class CashpaymentAccountHead
    {
        public string DCACode { get; set; }
        public string DCAName { get; set; }
    }
    public class CashpaymentSubAccountHead
    {
        public string SDCACode { get; set; }
        public string SDCAName { get; set; }
    }
    public class ClientInvoice
    {
        public int ClientInvoiceId { get; set; }
        public string ClientInvoiceNo { get; set; }
    }
    public class DCABalance
    {
        public string DCACode { get; set; }
        public decimal Balance { get; set; }
    }
    public class NamebyCode
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
    public class UnsecuredLoanNumbers
    {
        /// <summary>
        /// The property name is spelled UnsecuredLoadId; the loan test reads a property of exactly
        /// that name from BindUnsLoan_No.
        /// </summary>
        public int UnsecuredLoadId { get; set; }
        public string LoanNo { get; set; }
    }
    public class centraldaybookamounts
    {
        /// <summary>
        /// Both balances are strings here, unlike the decimal totals above.
        /// </summary>
        public string Allccbalance { get; set; }
        public string Pendingbalance { get; set; }
    }
}
