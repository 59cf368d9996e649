using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class AccountsBusinessLayer
    {
        public string ApproveGeneralInvoice(GeneralInvoiceCreation intsUpload)
        {
            throw new NotImplementedException();
        }

        public string ApproveGenInvBankPayment(GeneralInvoicePayment saveData)
        {
            throw new NotImplementedException();
        }

        public string ApproveGenInvCashPayment(GeneralInvoicePayment saveData)
        {
            throw new NotImplementedException();
        }

        public List<DCABalance> CheckBalanceofIntFdDca(DateTime intdate, string intDCACode, string intCC)
        {
            throw new NotImplementedException();
        }

        public List<AccountantCostCenter> GetACCCashCostCenter(string uid, string roleid)
        {
            throw new NotImplementedException();
        }

        public List<MenuItems> GetACCCashCostCenterMenu(string uid, string roleid)
        {
            throw new NotImplementedException();
        }

        public List<TermloanPayment> GetAgencycode(string type)
        {
            throw new NotImplementedException();
        }

        public List<Termloannos> GetAllloans(string type)
        {
            throw new NotImplementedException();
        }

        public List<MiscClient> GetAllMiscClient()
        {
            throw new NotImplementedException();
        }

        public List<BankDepositCostCenter> GetBankDepositCostCenter()
        {
            throw new NotImplementedException();
        }

        public List<BankDetails> Getbanks()
        {
            throw new NotImplementedException();
        }

        public List<BankDetails> Getbanksfordeposit()
        {
            throw new NotImplementedException();
        }

        public List<CCCashTransfer> GetCash(string cashcc)
        {
            throw new NotImplementedException();
        }

        public List<centraldaybookamounts> GetCashAmounts()
        {
            throw new NotImplementedException();
        }

        public List<DCA> GetCashBookDCA(string cc, string paidAgainstCC)
        {
            throw new NotImplementedException();
        }

        public List<ITCodes> GetCashBookITCodes(string cc, string paidAgainstCC)
        {
            throw new NotImplementedException();
        }

        public List<CostCenter> GetCashBookPaidAgainstCC()
        {
            throw new NotImplementedException();
        }

        public List<CostCenter> GetCashBookPaidToCC(string ccCode)
        {
            throw new NotImplementedException();
        }

        public List<SubDCA> GetCashBookSDCA(string cc, string dca, string paidAgainstCC)
        {
            throw new NotImplementedException();
        }

        public List<CashpaymentCostCenter> GetCashCC(string cc, string type)
        {
            throw new NotImplementedException();
        }

        public List<CashpaymentCostCenter> GetCashCostCenter()
        {
            throw new NotImplementedException();
        }

        public List<CashpaymentAccountHead> GetCashDCA(string cashcc)
        {
            throw new NotImplementedException();
        }

        public List<CashpaymentSubAccountHead> GetCashSDCA(string cashdca)
        {
            throw new NotImplementedException();
        }

        public List<CashBook> GetCashVocherRepostDetails(GetCashVocher getCashvocher)
        {
            throw new NotImplementedException();
        }

        public List<CashBookTotal> GetCashVocherRepostTotal(GetCashVocher getCashvocher)
        {
            throw new NotImplementedException();
        }

        public List<BankDepositCostCenterAmount> GetCCAmounts(string cc)
        {
            throw new NotImplementedException();
        }

        public List<BankDepositCostCenterAmount> GetCCAmountsNew(string cc, string bankTranId)
        {
            throw new NotImplementedException();
        }

        public List<GeneralPayablebyCash> GetCCCash(string cashcc)
        {
            throw new NotImplementedException();
        }

        public List<CostCenterDayLimitConfig> GetCClimitAmount(string code)
        {
            throw new NotImplementedException();
        }

        public List<BankchequeNos> GetChequeNos(string bankname)
        {
            throw new NotImplementedException();
        }

        public FDPayments GetCloseFDbyTransno(string transactionRefno)
        {
            throw new NotImplementedException();
        }

        public List<CostCenter> GetCostCenterbySubTypeForGPInvoice(string subType)
        {
            throw new NotImplementedException();
        }

        public List<CostCenter> GetCostCentersbyType(string ccType, string subType)
        {
            throw new NotImplementedException();
        }

        public List<DCA> GetDCAByCC(string ccCode)
        {
            throw new NotImplementedException();
        }

        public List<DCA> GetDCAFormisc(string cc, string date)
        {
            throw new NotImplementedException();
        }

        public List<FDPayments> GetFDDetailsbyFdno(string fdno)
        {
            throw new NotImplementedException();
        }

        public FDIntDeductionData GetFDIntDeductionData()
        {
            throw new NotImplementedException();
        }

        public FDPayments GetFDInterestbyTransno(string transactionRefno)
        {
            throw new NotImplementedException();
        }

        public List<FDPayments> GetFDLastTransaction(string fdno)
        {
            throw new NotImplementedException();
        }

        public List<FDNumber> GetFDNumbers()
        {
            throw new NotImplementedException();
        }

        public List<FdpaymentType> GetFDPaymentTypes()
        {
            throw new NotImplementedException();
        }

        public List<GeneralInvoiceCreation> GetGeneralInvoice(string ccCode)
        {
            throw new NotImplementedException();
        }

        public GeneralInvoiceCreation GetGeneralInvoicebyNo(long invno)
        {
            throw new NotImplementedException();
        }

        public InvPaymentAccess GetGeneralInvPayAccess(int roleId, int userId)
        {
            throw new NotImplementedException();
        }

        public GeneralPayment GetGeneralPaymentsbyRefno(string transactionRefno)
        {
            throw new NotImplementedException();
        }

        public GeneralInvoicePayment GetGenInvPayByRefno(string refno, string type)
        {
            throw new NotImplementedException();
        }

        public List<Ledgers> GetLedger()
        {
            throw new NotImplementedException();
        }

        public List<Ledgers> GetLedgerWithLID(int lid)
        {
            throw new NotImplementedException();
        }

        public decimal GetLoanReturnAmount(string loanno)
        {
            throw new NotImplementedException();
        }

        public List<UnSecuredLoan> GetLoanReturnDate(string loanNumber)
        {
            throw new NotImplementedException();
        }

        public List<MiscDedCC> Getmiscdedcc(string value)
        {
            throw new NotImplementedException();
        }

        public List<Misc_IntrestTypes> GetMiscPaymentTypes()
        {
            throw new NotImplementedException();
        }

        public NamebyCode GetNamebyCode(string code, string type)
        {
            throw new NotImplementedException();
        }

        public FDPayments GetPartialFDbyTransno(string transactionRefno)
        {
            throw new NotImplementedException();
        }

        public List<DCA> GetPartialFdDca(DateTime closingdate)
        {
            throw new NotImplementedException();
        }

        public PrintBankpayments Getprint(string refno)
        {
            throw new NotImplementedException();
        }

        public PrintCashVoucher Getprintcashvoucher(string vid)
        {
            throw new NotImplementedException();
        }

        public List<RefundpaymentType> GetRefundPaymentTypes()
        {
            throw new NotImplementedException();
        }

        public List<SubDCA> GetSDCAFormisc(string dca)
        {
            throw new NotImplementedException();
        }

        public List<MiscSubClient> GetSubclientMisc(string clientid)
        {
            throw new NotImplementedException();
        }

        public List<UnSecuredLoan> GetUnsecuredLoanDetails(int loanid)
        {
            throw new NotImplementedException();
        }

        public List<UnsecuredLoanNumbers> GetUnsecuredLoanNumbers()
        {
            throw new NotImplementedException();
        }

        public List<DCA> GetUnsLoanDedDCA(string loandate)
        {
            throw new NotImplementedException();
        }

        public List<UnsecuredLoanTypes> GetUnsLoanPaymentTypes()
        {
            throw new NotImplementedException();
        }

        public List<GeneralInvoiceCreation> GetVerificationGeneralInvoice(int roleid)
        {
            throw new NotImplementedException();
        }

        public List<GeneralInvoicePayment> GetVerificationGenInvPay(int rignId)
        {
            throw new NotImplementedException();
        }

        public string InsertGeneralInvoice(GeneralInvoiceCreation intsUpload)
        {
            throw new NotImplementedException();
        }

        public string InsertUpdateGenPayInvoice(GeneralPaymentInvoice intsUpload)
        {
            throw new NotImplementedException();
        }

        public string Savebankdepositdetails(BankTransfer newcbanktransfer)
        {
            throw new NotImplementedException();
        }

        public string Savebankwithdrawldetails(Withdrawal bankwithdrawlrgs)
        {
            throw new NotImplementedException();
        }

        public string Saveccbanktransferdetails(Deposit newCCCashbankdeposit)
        {
            throw new NotImplementedException();
        }

        public string Savecccashtransferdetails(CCCashTransfer newCCCashtransfer)
        {
            throw new NotImplementedException();
        }

        public string Savecdbdetails(CentralDayBook cDBDetails)
        {
            throw new NotImplementedException();
        }

        public string Savechequedetails(ChequeBook chequeDetails)
        {
            throw new NotImplementedException();
        }

        public string SaveFDInterest(FDPayments fDPayments)
        {
            throw new NotImplementedException();
        }

        public string SaveGeneralCashPaymentDetails(GeneralPayablebyCash generalpayment)
        {
            throw new NotImplementedException();
        }

        public string SaveGeneralPayment(GeneralPayment generalPayment)
        {
            throw new NotImplementedException();
        }

        public string SaveGenInvBankPayment(GeneralInvoicePayment saveData)
        {
            throw new NotImplementedException();
        }

        public string SaveGenInvCashPayment(GeneralInvoicePayment saveData)
        {
            throw new NotImplementedException();
        }

        public string Savejournal(JournalVoucherCreation jDetails)
        {
            throw new NotImplementedException();
        }

        public string Savemiscellaneousdetails(Miscellaneous miscellaneous)
        {
            throw new NotImplementedException();
        }

        public string SaveNewUnsecuredLoan(UnSecuredLoan unsloan)
        {
            throw new NotImplementedException();
        }

        public string SaveOpenFD(FDPayments fDPayments)
        {
            throw new NotImplementedException();
        }

        public string SaveParitalFD(FDPayments fDPayments)
        {
            throw new NotImplementedException();
        }

        public string Saverefunddetails(Refund rDetails)
        {
            throw new NotImplementedException();
        }

        public string Savetermloanpaymentdetails(TermloanPayment tlDetails)
        {
            throw new NotImplementedException();
        }

        public string SaveTLDetails(Termloancreation tlDetails)
        {
            throw new NotImplementedException();
        }
    }
}
