using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class AccountsBusinessLayer
    {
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
