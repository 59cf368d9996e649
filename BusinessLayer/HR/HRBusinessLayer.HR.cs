using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.HR;
using TalvaroLocalApplication.BusinessLayer.Interfaces;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class HRBusinessLayer : IHRBusinessLayer
    {
        public string ApprovePayRoll(PayRollGeneration objemppayRoll)
        {
            throw new NotImplementedException();
        }

        public List<BankDetails> GetBankDetails()
        {
            throw new NotImplementedException();
        }

        public List<StaffSalaryHeads> GetBonusHeadTypesForEmployee(string empRefno)
        {
            throw new NotImplementedException();
        }

        public List<StaffSalaryHeads> GetBonusHeadsForEmployee(string employeeid, string type)
        {
            throw new NotImplementedException();
        }

        public CMSPaymentFormat GetCMSReportData(string month, string year)
        {
            throw new NotImplementedException();
        }

        public GenaratedPayRollData GetGenaratedPayRollData(string type, string createdBy, string payRoleDate)
        {
            throw new NotImplementedException();
        }

        public PaySlipGeneration GetPSReportData(string month, string year, string empUID)
        {
            throw new NotImplementedException();
        }

        public PayRollGeneration GetPayRollgenerationRuleDate()
        {
            throw new NotImplementedException();
        }

        public GenaratedPayRollData GetVerificationPayRollData(string type, int id)
        {
            throw new NotImplementedException();
        }

        public string SavePayRoll(PayRollGeneration objpayroll)
        {
            throw new NotImplementedException();
        }

        public string SavePayRollForSingleEmp(SingleEmpPayRoll objsingleemppayroll)
        {
            throw new NotImplementedException();
        }

        public string UpdatePayRollForSingleEmp(SingleEmpPayRoll objemppayRoll)
        {
            throw new NotImplementedException();
        }

    }
}
