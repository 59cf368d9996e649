using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.HR;
using TalvaroLocalApplication.BusinessLayer.Interfaces;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class HRBusinessLayer : IHRBusinessLayer
    {
        public string ApproveEmployeeTransfer(EmployeeTransfer mapResult)
        {
            throw new NotImplementedException();
        }

        public string ApproveLTARequest(LongTermAdvance longTermAdvance)
        {
            throw new NotImplementedException();
        }

        public string ApprovePayRoll(PayRollGeneration objemppayRoll)
        {
            throw new NotImplementedException();
        }

        public AdvanceRuleForLTA GETLTARule(string employeeID, string transactionRefNo, string status, string advanceType)
        {
            throw new NotImplementedException();
        }

        public List<ToCCCode> GetAllEmpCC(string cc)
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

        public List<EmployeeTransfer> GetEmployeeCCCode(string empid)
        {
            throw new NotImplementedException();
        }

        public List<EmployeeRegistration> GetEmployeeExtender(string prefix)
        {
            throw new NotImplementedException();
        }

        public List<EmployeeRegistration> GetEmployeeExtenderReport(string prefix)
        {
            throw new NotImplementedException();
        }

        public GenaratedPayRollData GetGenaratedPayRollData(string type, string createdBy, string payRoleDate)
        {
            throw new NotImplementedException();
        }

        public List<CostCenter> GetLTACostCenters(string employeeID)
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

        public LongTermAdvance LTADetailsbyTransNo(string transactionRefNo)
        {
            throw new NotImplementedException();
        }

        public LongTermAdvance LTARequestData(string employeeID, string transactionRefNo, string advanceType)
        {
            throw new NotImplementedException();
        }

        public List<LongTermAdvance> LTARequestDataForManager(string createdBy)
        {
            throw new NotImplementedException();
        }

        public List<LongTermAdvance> LTARequestDataForVerification(string createdBy, int roleID)
        {
            throw new NotImplementedException();
        }

        public List<LongTermAdvance> LTARequestRorReport()
        {
            throw new NotImplementedException();
        }

        public string SaveEmployeeLTARequest(LongTermAdvance longTermAdvance)
        {
            throw new NotImplementedException();
        }

        public string SaveEmployeeTransferDetails(EmployeeTransfer employeeTransfer)
        {
            throw new NotImplementedException();
        }

        public string SaveLTAPreClose(LongTermAdvance obj)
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

        public string SaveReportToMgrLTARequest(LongTermAdvance longTermAdvance)
        {
            throw new NotImplementedException();
        }

        public string UpdatePayRollForSingleEmp(SingleEmpPayRoll objemppayRoll)
        {
            throw new NotImplementedException();
        }

        public List<EmployeeTransfer> VerifyEmployeeTransferGrid(string roleid)
        {
            throw new NotImplementedException();
        }

        public List<EmployeeTransfer> VerifyEmployeeTransferReportView(string lvid)
        {
            throw new NotImplementedException();
        }

        public List<EmployeeTransfer> VerifyEmployeeTransferView(string lvid)
        {
            throw new NotImplementedException();
        }

    }
}
