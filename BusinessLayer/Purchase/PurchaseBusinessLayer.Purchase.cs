using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class PurchaseBusinessLayer
    {
        public List<TLLoans> GetTermloanForPayment()
        {
            throw new NotImplementedException();
        }

        public List<TLAgency> GetAgencybyTermloan(string loanno)
        {
            throw new NotImplementedException();
        }

        public string SaveInvThirdPartyPayment(SPPOInvoicePayment invoicePayment)
        {
            throw new NotImplementedException();
        }

        public List<TDSCostCenters> GetTDSCostCenterCodes(string userId, string roleid)
        {
            throw new NotImplementedException();
        }

        public List<SearchCategory> GetTDScategories()
        {
            throw new NotImplementedException();
        }

        public TDSReportData TDSDetailedReport(string ccVal, string catid, string fromDate, string toDate, string type, string itSdca)
        {
            throw new NotImplementedException();
        }

        public string CheckTDSbudget(VendorTDSPayment tDsData)
        {
            throw new NotImplementedException();
        }

        public string SaveTDSPayment(VendorTDSPayment tDsData)
        {
            throw new NotImplementedException();
        }

        public List<VendorTDSPayment> GetVerificationTDSPayment(int roleId)
        {
            throw new NotImplementedException();
        }

        public TDSPayData GetTDSPaymentbyNo(string transactionRefno)
        {
            throw new NotImplementedException();
        }

        public string ApproveTDSPayment(VendorTDSPayment doamindata)
        {
            throw new NotImplementedException();
        }

        public List<Employees> Getemployees()
        {
            throw new NotImplementedException();
        }

        public List<EmployeeAssetAllocation> AutoCompleteEmpAsset(string prefix, string ccCode)
        {
            throw new NotImplementedException();
        }

        public string SaveAssetItems(EmployeeAssetAllocation empitems)
        {
            throw new NotImplementedException();
        }

        public List<EmployeeAssetAllocation> GetItemCodesbyempid(string empRefno)
        {
            throw new NotImplementedException();
        }

        public string DeleteEmpAssetItem(EmployeeAssetAllocation empitems)
        {
            throw new NotImplementedException();
        }

        public string SaveEmployeeAssets(EmployeeAssetAllocation empitems)
        {
            throw new NotImplementedException();
        }

        public List<EmployeeAssetAllocation> VerifyEmployeeAssetAllocationGrid(string roleID, string createdby, string uid)
        {
            throw new NotImplementedException();
        }

        public List<EmployeeAssetAllocation> ViewemployeeAssetitemsDetailsVerify(string allocationRefno, string roleId)
        {
            throw new NotImplementedException();
        }

        public string ApproveAssetAllocation(EmployeeAssetAllocation astdata)
        {
            throw new NotImplementedException();
        }

        public List<Employees> GetDeAllocationemployees()
        {
            throw new NotImplementedException();
        }

        public List<EmployeeAssetAllocation> GetDeItemCodesbyempid(string empRefno)
        {
            throw new NotImplementedException();
        }

        public string SaveEmployeeAssetsDeAllocation(EmployeeAssetAllocation empitems)
        {
            throw new NotImplementedException();
        }

        public List<EmployeeAssetAllocation> VerifyEmployeeAssetDeAllocationGrid(string roleID, string createdby, string uid)
        {
            throw new NotImplementedException();
        }

        public List<EmployeeAssetAllocation> ViewempAssetDeAllocationitemsDetailsverify(string deallocationRefno, string roleId)
        {
            throw new NotImplementedException();
        }

        public string ApproveAssetDeAllocation(EmployeeAssetAllocation astdata)
        {
            throw new NotImplementedException();
        }

        public List<Employees> GetEmployeeRepDetails(string id)
        {
            throw new NotImplementedException();
        }

        public List<EmployeeAssetAllocation> ViewemployeeitemsDetails(string empRefno, string type)
        {
            throw new NotImplementedException();
        }

    }
}
