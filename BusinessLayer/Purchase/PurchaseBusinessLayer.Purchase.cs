using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class PurchaseBusinessLayer
    {
        public PaymentAccess GetVendorPaymentCC(int roleid, int uid)
        {
            throw new NotImplementedException();
        }

        public List<SPPOPaymentTypes> GetSPPOPaymentTypes(string vendorType)
        {
            throw new NotImplementedException();
        }

        public List<Vendor> GetSPPOPaymentVendorbyCC(string vendorType, string ccCode, string paymentType)
        {
            throw new NotImplementedException();
        }

        public List<Vendor> GetSPPOPaymentVendor(string vendorType, string paymentType)
        {
            throw new NotImplementedException();
        }

        public List<PONumbers> GetPOForPayment(string vendorCode, string vendorType, string paymentType)
        {
            throw new NotImplementedException();
        }

        public List<PONumbers> GetPOForCashPayment(string vendorCode, string vendorType, string ccCode, string paymenttype)
        {
            throw new NotImplementedException();
        }

        public List<Vendor> GetPendingVendorsForPayment(string vendorType, string ccCode, string transtype)
        {
            throw new NotImplementedException();
        }

        public List<SPPOInvoice> GetInvoiceDataForPayment(string vendorCode, string poNo, string payType)
        {
            throw new NotImplementedException();
        }

        public List<SPPOInvoice> GetPOInvoiceForPayment(string vendor, string po, string type)
        {
            throw new NotImplementedException();
        }

        public string CheckSupplierPOType(string tempPO)
        {
            throw new NotImplementedException();
        }

        public List<InvoiceTaxDeductionDetails> GetInvoiceTaxDeduction(string invoiceNo)
        {
            throw new NotImplementedException();
        }

        public List<DomainEntities.BankDetails> GetBankDetails()
        {
            throw new NotImplementedException();
        }

        public List<TLLoans> GetTermloanForPayment()
        {
            throw new NotImplementedException();
        }

        public List<DomainEntities.CostCenter> GetVendorPaymentOtherCC(string currentCC)
        {
            throw new NotImplementedException();
        }

        public List<TLAgency> GetAgencybyTermloan(string loanno)
        {
            throw new NotImplementedException();
        }

        public string SaveNewSPPOInvoicePayment(SPPOInvoicePayment invoicePayment)
        {
            throw new NotImplementedException();
        }

        public string SaveNewSPPOAdvancePayment(SPPOInvoicePayment invoicePayment)
        {
            throw new NotImplementedException();
        }

        public string SaveNewSupplierAdvancePayment(SPPOInvoicePayment invoicePayment)
        {
            throw new NotImplementedException();
        }

        public string SaveNewSPPORetentionPayment(SPPOInvoicePayment invoicePayment)
        {
            throw new NotImplementedException();
        }

        public string SaveNewSPPOHoldPayment(SPPOInvoicePayment invoicePayment)
        {
            throw new NotImplementedException();
        }

        public string SaveInvThirdPartyPayment(SPPOInvoicePayment invoicePayment)
        {
            throw new NotImplementedException();
        }

        public List<SPPOInvoicePayment> GetVerificationVendorPayments(int userRoleId)
        {
            throw new NotImplementedException();
        }

        public SPPOInvoicePayment GetVerificationVendorPaybyRefno(string refno, string transtype, string vendorcode)
        {
            throw new NotImplementedException();
        }

        public string ApproveVendorPayment(SPPOInvoicePayment data)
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
