using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class AccountsBusinessLayer
    {
        public List<GeneralPayment> GetVerificationGeneralPayments(string roleId)
        {
            throw new NotImplementedException();
        }

        public string ApproveGeneralPayment(GeneralPayment generalPayment)
        {
            throw new NotImplementedException();
        }

        public string UpdateGeneralPayment(GeneralPayment generalPayment)
        {
            throw new NotImplementedException();
        }

        public List<UnSecuredLoan> GetVerificationUnsecuredLoans(string roleId, string kind)
        {
            throw new NotImplementedException();
        }

        public UnSecuredLoan GetLoanbyRefno(string transRefno, string type)
        {
            throw new NotImplementedException();
        }

        public string ApproveLoan(UnSecuredLoan unsLoan)
        {
            throw new NotImplementedException();
        }

        public string UpdateUnsecuredLoan(UnSecuredLoan ls)
        {
            throw new NotImplementedException();
        }

        public List<FDPayments> GetVerificationOpenFD(string roleId)
        {
            throw new NotImplementedException();
        }

        public FDPayments GetOpenFDbyTransno(string transactionRefno)
        {
            throw new NotImplementedException();
        }

        public string ApproveOpenFD(FDPayments apprval)
        {
            throw new NotImplementedException();
        }

        public string UpdateOpenFD(FDPayments apprval)
        {
            throw new NotImplementedException();
        }

        public List<FDPayments> GetVerificationPartialFD(string roldid)
        {
            throw new NotImplementedException();
        }

        public List<FDPayments> GetVerificationCloseFD(string roleid)
        {
            throw new NotImplementedException();
        }

        public string ApprovePartialFD(FDPayments apprPfdVal)
        {
            throw new NotImplementedException();
        }

        public string UpdateParitalFD(FDPayments apprtfdVal)
        {
            throw new NotImplementedException();
        }

        public List<FDPayments> GetVerificationFDInterest(string roleid)
        {
            throw new NotImplementedException();
        }

        public string ApproveFDInterest(FDPayments apprfditVal)
        {
            throw new NotImplementedException();
        }

        public string UpdateFDInterest(FDPayments apprtfdVal)
        {
            throw new NotImplementedException();
        }

        public List<BankWithDrawnDetails> GetVerificationWithdrawnDetails(string roleid)
        {
            throw new NotImplementedException();
        }

        public List<BankWithDrawnDetails> GetVerificationwithdrawnbyId(int id)
        {
            throw new NotImplementedException();
        }

        public Withdrawal GetReturnVerificationwithdrawnbyId(int id)
        {
            throw new NotImplementedException();
        }

        public string Verifywithdraw(BankWithDrawnDetails apprwithdrawVal)
        {
            throw new NotImplementedException();
        }

        public string updatewithdraw(Withdrawal deposit)
        {
            throw new NotImplementedException();
        }

        public List<DepositDetails> GetVerificationBankDepositDetails(string roleid)
        {
            throw new NotImplementedException();
        }

        public List<DepositDetails> GetVerificationdepositbyId(int id)
        {
            throw new NotImplementedException();
        }

        public Deposit GetReturnVerificationdepositbyId(int id)
        {
            throw new NotImplementedException();
        }

        public string Verifydeposit(DepositDetails apprdepositVal)
        {
            throw new NotImplementedException();
        }

        public string updatedeposit(Deposit deposit)
        {
            throw new NotImplementedException();
        }

        public List<BankTransferDetails> GetVerificationBankTransferDetails(string roleid)
        {
            throw new NotImplementedException();
        }

        public List<BankTransferDetails> GetVerificationtransferbyId(string tranRefno)
        {
            throw new NotImplementedException();
        }

        public BankTransfer GetReturnVerificationbanktransferbyId(string tranRefno)
        {
            throw new NotImplementedException();
        }

        public string VerifyTransfer(BankTransferDetails apprwithdrawVal)
        {
            throw new NotImplementedException();
        }

        public string updatetransfer(BankTransfer deposit)
        {
            throw new NotImplementedException();
        }

        public List<MiscDetails> GetVerificationMiscDetails(string roleid)
        {
            throw new NotImplementedException();
        }

        public List<MiscDetails> GetVerificationmiscbyId(string tranRefno)
        {
            throw new NotImplementedException();
        }

        public Miscellaneous GetReturnVerificationmiscbyId(string tranRefno)
        {
            throw new NotImplementedException();
        }

        public string VerifyMisc(MiscDetails nt)
        {
            throw new NotImplementedException();
        }

        public string updatemisc(Miscellaneous newdeposit)
        {
            throw new NotImplementedException();
        }

        public List<VerifyCostCenter> GetVerifyCostCenter(string roleid)
        {
            throw new NotImplementedException();
        }

        public List<VerifyAccountHead> GetAllCashDCAs(string cc, string roleid)
        {
            throw new NotImplementedException();
        }

        public List<GeneralPayablebyCashDetails> GetVerificationGeneralpayablebycashDetailsFirst(string roleid)
        {
            throw new NotImplementedException();
        }

        public List<GeneralPayablebyCashDetails> GetVerificationGeneralpayablebycashDetails(string roleid, string cc, string dca, string month, string year)
        {
            throw new NotImplementedException();
        }

        public List<GeneralPayablebyCashDetails> GetVerificationgeneralpayablebycashbyId(string bankTranid)
        {
            throw new NotImplementedException();
        }

        public GeneralPayablebyCash GetUpdategeneralpayablebycashbyId(string voucherID)
        {
            throw new NotImplementedException();
        }

        public string VerifyGeneralPayablebycash(GeneralPayablebyCashDetails nt)
        {
            throw new NotImplementedException();
        }

        public string SaveUpdateGeneralCashPaymentDetails(GeneralPayablebyCash newdeposit)
        {
            throw new NotImplementedException();
        }

        public List<CCCashTransferDetails> GetVerificationCCcashtransferDetails(string roleid)
        {
            throw new NotImplementedException();
        }

        public List<CCCashTransferDetails> GetVerificationcccashtransferbyId(string voucherid)
        {
            throw new NotImplementedException();
        }

        public CCCashTransfer GetUpdationcccashtransferbyId(string voucherID)
        {
            throw new NotImplementedException();
        }

        public List<CashtransferCostCenter> GetCashtransferCostCenter(string sessionCostCenter)
        {
            throw new NotImplementedException();
        }

        public string VerifyCCCashTransfer(CCCashTransferDetails nt)
        {
            throw new NotImplementedException();
        }

        public string SaveUpdatecccashtransferDetails(CCCashTransfer newdeposit)
        {
            throw new NotImplementedException();
        }

        public List<RefundDetails> GetVerificationRefundDetails(string roleid)
        {
            throw new NotImplementedException();
        }

        public List<RefundDetails> GetVerificationrefundbyId(string refno)
        {
            throw new NotImplementedException();
        }

        public Refund GetReturnVerificationrefundbyId(string refno)
        {
            throw new NotImplementedException();
        }

        public string VerifyRefund(RefundDetails nt)
        {
            throw new NotImplementedException();
        }

        public string updateRefund(Refund refundDetails)
        {
            throw new NotImplementedException();
        }

        public List<ChequeBook> GetVerificationchequeDetails(string roleid)
        {
            throw new NotImplementedException();
        }

        public List<ChequeBook> GetVerificationchequebyId(int chqid)
        {
            throw new NotImplementedException();
        }

        public ChequeBook GetReturnVerificationchequebyId(int chqid)
        {
            throw new NotImplementedException();
        }

        public string Verifycheque(ChequeBook checkbookDetail)
        {
            throw new NotImplementedException();
        }

        public string updatecheque(ChequeBook checkbookDetail)
        {
            throw new NotImplementedException();
        }

        public List<CentralDayBook> GetVerificationcdbDetails(string roleid)
        {
            throw new NotImplementedException();
        }

        public List<CentralDayBook> GetVerificationcdbbyId(string rowid)
        {
            throw new NotImplementedException();
        }

        public CentralDayBook GetReturnVerificationcdbId(string rowid)
        {
            throw new NotImplementedException();
        }

        public string Verifycdb(CentralDayBook cdbdetail)
        {
            throw new NotImplementedException();
        }

        public string UpdateCentralDaybookData(CentralDayBook cdbdetail)
        {
            throw new NotImplementedException();
        }

        public List<JournalVoucherCreation> GetVerificationJV(string roleid)
        {
            throw new NotImplementedException();
        }

        public JournalVoucherCreation GetVerificationJVbyNo(string tranNo)
        {
            throw new NotImplementedException();
        }

        public List<JournalVoucherCreation> GetJVledgerDetailsbyTranno(string tranNo)
        {
            throw new NotImplementedException();
        }

        public string ApproveJV(JournalVoucherCreation jv)
        {
            throw new NotImplementedException();
        }

        public string Saveupdatejournal(JournalVoucherCreation jv)
        {
            throw new NotImplementedException();
        }

        public List<Termloancreation> GetVerificationtlDetails(string roleid)
        {
            throw new NotImplementedException();
        }

        public List<Termloancreation> GetVerificationtlbyId(string rowid)
        {
            throw new NotImplementedException();
        }

        public Termloancreation GetReturnVerificationtlId(string rowid)
        {
            throw new NotImplementedException();
        }

        public string Verifytermloan(Termloancreation termLoanEntity)
        {
            throw new NotImplementedException();
        }

        public string UpdateTermLoanData(Termloancreation tlcreation)
        {
            throw new NotImplementedException();
        }

        public List<TermloanPayment> GetVerificationtlPDetails(string roleid)
        {
            throw new NotImplementedException();
        }

        public List<TermloanPayment> GetVerificationtlpbyId(string rowid)
        {
            throw new NotImplementedException();
        }

        public TermloanPayment GetReturnupdateVerificationtlId(string rowid)
        {
            throw new NotImplementedException();
        }

        public string Verifytermloanpayment(TermloanPayment termLoanEntity)
        {
            throw new NotImplementedException();
        }

        public string ReturnUpdateTermLoanpaymentData(TermloanPayment tlpayment)
        {
            throw new NotImplementedException();
        }

        public List<GeneralPaymentInvoice> GetVerificationGenPayInvoice(string roleid)
        {
            throw new NotImplementedException();
        }

        public GeneralPaymentInvoice GetGenPayInvoicebyNo(string invoiceno)
        {
            throw new NotImplementedException();
        }

        public string ApproveGenPayInvoice(GeneralPaymentInvoice gpInvoice)
        {
            throw new NotImplementedException();
        }
    }
}
