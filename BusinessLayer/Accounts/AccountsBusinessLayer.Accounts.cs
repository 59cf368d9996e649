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

        public List<GeneralPayablebyCash> GetCCCash(string cashcc)
        {
            throw new NotImplementedException();
        }

        public List<CostCenterDayLimitConfig> GetCClimitAmount(string code)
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

        public PrintCashVoucher Getprintcashvoucher(string vid)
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

        public string Savecccashtransferdetails(CCCashTransfer newCCCashtransfer)
        {
            throw new NotImplementedException();
        }

        public string Savecdbdetails(CentralDayBook cDBDetails)
        {
            throw new NotImplementedException();
        }

        public string SaveGeneralCashPaymentDetails(GeneralPayablebyCash generalpayment)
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
