using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class AccountsBusinessLayer
    {



        public List<DCABalance> CheckBalanceofIntFdDca(DateTime intdate, string intDCACode, string intCC)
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











        public List<CashpaymentCostCenter> GetCashCostCenter()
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



        public List<BankchequeNos> GetChequeNos(string bankname)
        {
            throw new NotImplementedException();
        }

        public FDPayments GetCloseFDbyTransno(string transactionRefno)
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




        public GeneralPayment GetGeneralPaymentsbyRefno(string transactionRefno)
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



        public string Savechequedetails(ChequeBook chequeDetails)
        {
            throw new NotImplementedException();
        }

        public string SaveFDInterest(FDPayments fDPayments)
        {
            throw new NotImplementedException();
        }


        public string SaveGeneralPayment(GeneralPayment generalPayment)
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


    }
}
