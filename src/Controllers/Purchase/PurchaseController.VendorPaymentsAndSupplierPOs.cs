/*
 * Serves the vendor payment and supplier purchase-order screens. Read actions fetch domain objects
 * from _PurchaseBusiness, map them with AutoMapper's static Mapper into the web model types, and
 * return them as JSON, a full view or a partial view. Save and approve actions work the other way:
 * they stamp the caller's role id and creator name from Session onto the posted model, map it to
 * the domain type, and return the business layer's string result as { Response }. Session must
 * hold "Roleid" and "Createdby", and "UID" for the pay-details grid, before those actions run. The
 * invoice, retention and hold grids all load invoices the same way, by vendor code, PO numbers and
 * pay type.
 */
#region

using AutoMapper;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using TalvaroTestApplication.Utilities;
using LanroMex.Models;
using LanroMex.Models.Purchase;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Runtime.Caching;
using System.Security.Policy;
using System.Web;
using System.Web.Mvc;
using System.IO.Compression;
using System.Reflection.Emit;
using System.Web.Configuration;
using TalvaroLocalApplication.BusinessLayer;
using BusinessTalvaro = TalvaroLocalApplication;
using ModelsDomain = TalvaroLocalApplication.BusinessLayer.DomainEntities;
using DomainModels = TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;
using Models = LanroMex.Models.Purchase;

#endregion

namespace LanroMex.Controllers.Purchase
{
    public partial class PurchaseController : Controller
    {
        /// <summary>
        /// Returns the vendor's invoices for the given PO numbers and pay type as JSON. The action
        /// accepts POST only, so Json needs no AllowGet here.
        /// </summary>
        [HttpPost]
        public JsonResult GetInvoiceDataForPayment(string VendorCode, string PONo, string PayType)
        {
            List<DomainModels.SPPOInvoice> data = _PurchaseBusiness.GetInvoiceDataForPayment(VendorCode, PONo, PayType);
            List<Models.Purchase.SPPOInvoice> ls = Mapper.Map<List<DomainModels.SPPOInvoice>, List<Models.Purchase.SPPOInvoice>>(data);
            return Json(ls);
        }
        /// <summary>
        /// Lists vendors with pending payments, filtered by vendor type, cost centre code and
        /// transaction type, and returns them as web Vendor models.
        /// </summary>
        [HttpPost]
        public JsonResult GetPendingVendorsForPayment(string VendorType, string CCCode, string Transtype)
        {
            List<DomainModels.Vendor> data = _PurchaseBusiness.GetPendingVendorsForPayment(VendorType, CCCode, Transtype);
            List<Models.Purchase.Vendor> ls = Mapper.Map<List<DomainModels.Vendor>, List<Models.Purchase.Vendor>>(data);
            return Json(ls);
        }


        /// <summary>
        /// Builds the invoice payment grid. PONo may hold several comma-separated PO numbers.
        /// polength is the caller's count of selected POs and is stored unchanged as
        /// SelectedPOCount; it is not recomputed from PONo.
        /// </summary>
        public ActionResult VendorInvoicePayGrid(string VendorCode, string PONo, string PayType, string VendorName, string Vendortype, int polength, string Transtype)
        {
            Models.Purchase.SPPOInvoicePayment ssinv = new Models.Purchase.SPPOInvoicePayment();
            List<DomainModels.SPPOInvoice> data = _PurchaseBusiness.GetInvoiceDataForPayment(VendorCode, PONo, PayType);
            List<Models.Purchase.SPPOInvoice> ls = Mapper.Map<List<DomainModels.SPPOInvoice>, List<Models.Purchase.SPPOInvoice>>(data);
            ssinv.InvoiceData = ls;
            ssinv.VendorType = Vendortype;
            ssinv.Paytype = PayType;
            ssinv.SelectedPOCount = polength;
            // Only when exactly one PO is selected for a Supplier vendor paying by Bank does the
            // transaction type come from that PO's own type through CheckSupplierPOType. Every
            // other case keeps the requested Transtype. For example, PONo "PO1," splits with
            // RemoveEmptyEntries to ["PO1"], so "PO1" is checked. PONo must then hold at least one
            // non-empty entry, or tempPO[0] throws IndexOutOfRangeException.
            if (polength == 1 && Vendortype == "Supplier" && Transtype == "Bank")
            {
                string[] tempPO = PONo.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                var ponotype = _PurchaseBusiness.CheckSupplierPOType(tempPO[0]);
                ssinv.TransactionType = ponotype;
            }
            else
            {
                ssinv.TransactionType = Transtype;
            }
            return PartialView(ssinv);
        }

        /// <summary>
        /// Builds the tax and deduction breakdown for one invoice. Amounts and balances are summed
        /// by row Type, and deductions are netted off both totals.
        /// </summary>
        public ActionResult GetVendorInvoiceTaxDeductionGrid(string InvoiceNo)
        {
            Models.Purchase.TaxDeductionData ssinv = new Models.Purchase.TaxDeductionData();
            List<DomainModels.InvoiceTaxDeductionDetails> data = _PurchaseBusiness.GetInvoiceTaxDeduction(InvoiceNo);
            List<Models.Purchase.InvoiceTaxDeductionDetails> ls = Mapper.Map<List<DomainModels.InvoiceTaxDeductionDetails>, List<Models.Purchase.InvoiceTaxDeductionDetails>>(data);
            ssinv.TaxDedList = ls;
            // Amttotal collects rows of Type "GST", sgstTotal collects rows of Type "Other", and
            // DeductTotal collects rows of Type "Deduction". The match is exact and
            // case-sensitive, so rows of any other Type count toward no total.
            decimal Amttotal = 0;
            decimal sgstTotal = 0;
            decimal DeductTotal = 0;

            decimal Balamt = 0;
            decimal sgstBalamt = 0;
            decimal DeductBalamt = 0;
            foreach (var item in ls)
            {
                if (item.Type == "GST")
                {
                    Amttotal = Amttotal + item.Amount;
                }
                if (item.Type == "Other")
                {
                    sgstTotal = sgstTotal + item.Amount;
                }
                if (item.Type == "Deduction")
                {
                    DeductTotal = DeductTotal + item.Amount;
                }
            }
            // The second pass applies the same Type grouping to Balance instead of Amount, so
            // BalanceTotal is built the same way as FinalTotal.
            foreach (var item in ls)
            {
                if (item.Type == "GST")
                {
                    Balamt = Balamt + item.Balance;
                }
                if (item.Type == "Other")
                {
                    sgstBalamt = sgstBalamt + item.Balance;
                }
                if (item.Type == "Deduction")
                {
                    DeductBalamt = DeductBalamt + item.Balance;
                }
            }
            // With GST 100, Other 20 and Deduction 15, FinalTotal is 100 + 20 - 15 = 105.
            // Convert.ToDecimal on a decimal returns the value unchanged. An empty list gives 0
            // for both totals.
            ssinv.FinalTotal = Convert.ToDecimal(Amttotal + sgstTotal) - Convert.ToDecimal(DeductTotal);
            ssinv.BalanceTotal = Convert.ToDecimal(Balamt + sgstBalamt) - Convert.ToDecimal(DeductBalamt);
            // The view name is given explicitly because it differs from the action name.
            return PartialView("VendorInvoiceTaxDeductionGrid", ssinv);
        }

        /// <summary>
        /// Renders the same tax-deduction partial with no model, so the view's Model is null.
        /// </summary>
        public ActionResult GetPOPUp(string InvoiceNo)
        {

            return PartialView("VendorInvoiceTaxDeductionGrid");
        }

        /// <summary>
        /// Retention payment grid: loads the vendor's invoices and the bank list for choosing a
        /// paying bank. The vendor name, vendor type, pay type and transaction type are echoed onto
        /// the model for the partial.
        /// </summary>
        public ActionResult VendorRetentionPayGrid(string VendorCode, string PONo, string PayType, string VendorName, string Vendortype, string Transtype)
        {
            Models.Purchase.SPPOInvoicePayment ssinv = new Models.Purchase.SPPOInvoicePayment();

            List<DomainModels.SPPOInvoice> data = _PurchaseBusiness.GetInvoiceDataForPayment(VendorCode, PONo, PayType);
            List<Models.Purchase.SPPOInvoice> ls = Mapper.Map<List<DomainModels.SPPOInvoice>, List<Models.Purchase.SPPOInvoice>>(data);
            ssinv.InvoiceData = ls;

            List<ModelsDomain.BankDetails> bankdata = _PurchaseBusiness.GetBankDetails();
            List<Models.BankDetails> l = Mapper.Map<List<ModelsDomain.BankDetails>, List<Models.BankDetails>>(bankdata);
            ssinv.BankNamesList = l;

            ssinv.Name = VendorName;
            ssinv.VendorType = Vendortype;
            ssinv.Paytype = PayType;
            ssinv.TransactionType = Transtype;

            return PartialView(ssinv);
        }

        /// <summary>
        /// Hold payment grid: loads the same data as the retention grid but renders the partial
        /// view named after this action.
        /// </summary>
        public ActionResult VendorHoldPayGrid(string VendorCode, string PONo, string PayType, string VendorName, string Vendortype, string Transtype)
        {
            Models.Purchase.SPPOInvoicePayment ssinv = new Models.Purchase.SPPOInvoicePayment();

            List<DomainModels.SPPOInvoice> data = _PurchaseBusiness.GetInvoiceDataForPayment(VendorCode, PONo, PayType);
            List<Models.Purchase.SPPOInvoice> ls = Mapper.Map<List<DomainModels.SPPOInvoice>, List<Models.Purchase.SPPOInvoice>>(data);
            ssinv.InvoiceData = ls;

            List<ModelsDomain.BankDetails> bankdata = _PurchaseBusiness.GetBankDetails();
            List<Models.BankDetails> l = Mapper.Map<List<ModelsDomain.BankDetails>, List<Models.BankDetails>>(bankdata);
            ssinv.BankNamesList = l;

            ssinv.Name = VendorName;
            ssinv.VendorType = Vendortype;
            ssinv.Paytype = PayType;
            ssinv.TransactionType = Transtype;

            return PartialView(ssinv);
        }

        /// <summary>
        /// Advance payment grid: loads no invoices, only the bank list and the identifying fields,
        /// so InvoiceData keeps whatever the model's constructor gives it.
        /// </summary>
        public ActionResult VendorAdvancePayGrid(string VendorCode, string PONo, string PayType, string VendorName, string Vendortype, string Transtype)
        {
            Models.Purchase.SPPOInvoicePayment ssinv = new Models.Purchase.SPPOInvoicePayment();

            List<ModelsDomain.BankDetails> bankdata = _PurchaseBusiness.GetBankDetails();
            List<Models.BankDetails> l = Mapper.Map<List<ModelsDomain.BankDetails>, List<Models.BankDetails>>(bankdata);
            ssinv.BankNamesList = l;

            ssinv.Name = VendorName;
            ssinv.VendorType = Vendortype;
            ssinv.Paytype = PayType;
            ssinv.TransactionType = Transtype;

            return PartialView(ssinv);
        }

        [HttpPost]
        public JsonResult SaveInvoicePayment(Models.Purchase.invoicesavedata payData)
        {
            string Result = null;

            return Json(new { Response = Result }, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public JsonResult SaveNewSPPOInvoicePayment(string InvoiceNos)
        {
            string Result = null;
            try
            {
                Models.Purchase.SPPOInvoicePayment test = new Models.Purchase.SPPOInvoicePayment();
            }
            catch (Exception e)
            {
                throw (e);
            }


            return Json(new { Response = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves a retention payment. Convert.ToInt32 turns a missing Session["Roleid"] into 0,
        /// while a missing Session["Createdby"] makes ToString throw NullReferenceException. Any
        /// exception is rethrown to MVC's error handling, so the client gets no { Response } for
        /// that request.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewSPPORetentionPayment(Models.Purchase.SPPOInvoicePayment payData)
        {
            string Result = null;
            try
            {
                payData.Roleid = Convert.ToInt32(Session["Roleid"]);
                payData.Createdby = Session["Createdby"].ToString();

                DomainModels.SPPOInvoicePayment data = new DomainModels.SPPOInvoicePayment();

                data = Mapper.Map<Models.Purchase.SPPOInvoicePayment, DomainModels.SPPOInvoicePayment>(payData);

                // The string the business layer returns is sent back as-is in { Response }, so the
                // client reads the outcome from it.
                Result = _PurchaseBusiness.SaveNewSPPORetentionPayment(data);
            }
            catch (Exception e)
            {
                throw (e);
            }


            return Json(new { Response = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves a hold payment by the same steps as the retention save, differing only in the
        /// business method it calls.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewSPPOHoldPayment(Models.Purchase.SPPOInvoicePayment payData)
        {
            string Result = null;
            try
            {
                payData.Roleid = Convert.ToInt32(Session["Roleid"]);
                payData.Createdby = Session["Createdby"].ToString();

                DomainModels.SPPOInvoicePayment data = new DomainModels.SPPOInvoicePayment();

                data = Mapper.Map<Models.Purchase.SPPOInvoicePayment, DomainModels.SPPOInvoicePayment>(payData);

                Result = _PurchaseBusiness.SaveNewSPPOHoldPayment(data);
            }
            catch (Exception e)
            {
                throw (e);
            }


            return Json(new { Response = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Shell page for payment verification. Paytype is carried in ViewBag, and the grid itself
        /// is loaded by VerifyVendorPaymentGrid.
        /// </summary>
        public ActionResult VerifyVendorPayment(string Paytype)
        {

            ViewBag.Paytype = Paytype;
            return View();
        }

        /// <summary>
        /// Lists payments awaiting verification for the caller's role. Only the role id filters the
        /// data; Paytype only goes to ViewBag. Session["Roleid"].ToString() throws if the role is
        /// absent from Session.
        /// </summary>
        public ActionResult VerifyVendorPaymentGrid(string Paytype)
        {
            List<Models.Purchase.SPPOInvoicePayment> ls = new List<Models.Purchase.SPPOInvoicePayment>();

            int UserRoleId = Convert.ToInt32(Session["Roleid"].ToString());
            List<DomainModels.SPPOInvoicePayment> data = _PurchaseBusiness.GetVerificationVendorPayments(UserRoleId);
            ViewBag.Paytype = Paytype;
            // When the business layer returns no rows, ls stays the empty list created above, so
            // the view always gets a list to iterate.
            if (data.Any())
            {
                ls = Mapper.Map<List<DomainModels.SPPOInvoicePayment>, List<Models.Purchase.SPPOInvoicePayment>>(data);
            }

            return PartialView("VerifyVendorPaymentGrid", ls);
        }

        /// <summary>
        /// Loads one payment by reference number, transaction type and vendor code for
        /// verification. paytype is copied onto the model as PaymentTypeName.
        /// </summary>
        public ActionResult VerifyVendorPayView(string Refno, string transtype, string paytype, string Vendorcode)
        {
            Models.Purchase.SPPOInvoicePayment ssinv = new Models.Purchase.SPPOInvoicePayment();

            int UserRoleId = Convert.ToInt32(Session["Roleid"].ToString());
            DomainModels.SPPOInvoicePayment data = _PurchaseBusiness.GetVerificationVendorPaybyRefno(Refno, transtype, Vendorcode);
            ssinv = Mapper.Map<DomainModels.SPPOInvoicePayment, Models.Purchase.SPPOInvoicePayment>(data);
            ssinv.PaymentTypeName = paytype;
            // Remarks is stored as one string with entries separated by "||". For example,
            // "Checked||Sent back" becomes two RemarksList rows. Remarks must be non-null, or
            // Split throws.
            string Reamarks = ssinv.Remarks;
            List<Remarkslist> rls = new List<Remarkslist>();
            string[] splitremarks = Reamarks.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in splitremarks)
            {
                // RemoveEmptyEntries drops only zero-length pieces, so a piece that is only spaces
                // still becomes a row.
                if (item != "")
                {
                    Remarkslist rl = new Remarkslist();
                    rl.Remarks = item;
                    rls.Add(rl);
                }
            }
            ssinv.RemarksList = rls;
            return View("VerifyVendorPayView", ssinv);
        }

        /// <summary>
        /// Builds the payment-details panel: bank list, fixed pay-mode lists, third-party loan
        /// data, and the caller's payment access.
        /// </summary>
        public ActionResult VendorPayDetailsGrid(string VendorName, string Paymenttype, string VendorType, string Maxinvdate, string Transtype)
        {
            Models.Purchase.SPPOInvoicePayment ssinv = new Models.Purchase.SPPOInvoicePayment();

            List<ModelsDomain.BankDetails> bankdata = _PurchaseBusiness.GetBankDetails();
            List<Models.BankDetails> l = Mapper.Map<List<ModelsDomain.BankDetails>, List<Models.BankDetails>>(bankdata);
            ssinv.BankNamesList = l;

            ssinv.Name = VendorName;
            ssinv.VendorType = VendorType;
            ssinv.Paytype = Paymenttype;
            ssinv.MaxInvoiceDate = Maxinvdate;
            // Bank transactions offer Cheque, RTGS/E-Trans and DD, while cash transactions offer
            // only Cash. Mode and description are the same text.
            ssinv.GenPayModeList = new List<PayMode>
            {
                new PayMode{Mode="Cheque",ModeDesc="Cheque"},
                new PayMode{Mode="RTGS/E-Trans",ModeDesc="RTGS/E-Trans"},
                new PayMode{Mode="DD",ModeDesc="DD"}
            };
            ssinv.CashPayModeList = new List<PayMode>
            {
                new PayMode{Mode="Cash",ModeDesc="Cash"}
            };
            // Convert.ToInt32 turns missing Session values into 0, so an absent role or user id is
            // passed on as 0 rather than failing here.
            int Roleid = Convert.ToInt32(Session["Roleid"]);
            int UID = Convert.ToInt32(Session["UID"]);

            // Only the "ThirdParty" transaction type loads term loans. Its agency list starts with
            // a single placeholder entry whose code is "0".
            if (Transtype == "ThirdParty")
            {
                ssinv.ThirdParyAccess = true;
                List<DomainModels.TLLoans> TLLoandata = _PurchaseBusiness.GetTermloanForPayment();
                ssinv.TLLoanlist = Mapper.Map<List<DomainModels.TLLoans>, List<Models.Purchase.TLLoans>>(TLLoandata);
                ssinv.TLAgencylist = new List<Models.Purchase.TLAgency>
                {
                    new Models.Purchase.TLAgency{Agencycode="0",AgencyDesc="-Please Select-"}
                };
            }
            else
            {
                ssinv.ThirdParyAccess = false;
            }
            // TransactionType is chosen from the caller's access, not from Transtype. When
            // CashAccess is true the panel defaults to "Cash"; otherwise it defaults to "Bank".
            // payIntialData must map to a non-null object, or reading CashAccess throws.
            DomainModels.PaymentAccess PayAccess = _PurchaseBusiness.GetVendorPaymentCC(Roleid, UID);
            Models.Purchase.PaymentAccess PayAccessData = Mapper.Map<DomainModels.PaymentAccess, Models.Purchase.PaymentAccess>(PayAccess);
            ssinv.payIntialData = PayAccessData;
            if (ssinv.payIntialData.CashAccess)
            {
                ssinv.TransactionType = "Cash";
            }
            else
            {
                ssinv.TransactionType = "Bank";
            }
            return PartialView(ssinv);
        }

        /// <summary>
        /// Records an approval action on a payment. The model is built from the posted fields plus
        /// the caller's role id and creator name from Session, then mapped and passed to the
        /// business layer, whose string result is returned.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveVendorPayment(string TransactionRefNo, string Action, string ApprovalNote, string PaymentType, string TransactionType)
        {
            string Result = null;
            try
            {
                Models.Purchase.SPPOInvoicePayment SPPOpay = new Models.Purchase.SPPOInvoicePayment();
                SPPOpay.TransactionRefNo = TransactionRefNo;
                SPPOpay.Action = Action;
                SPPOpay.ApprovalNote = ApprovalNote;
                SPPOpay.PaymentType = PaymentType;
                SPPOpay.TransactionType = TransactionType;
                SPPOpay.Roleid = Convert.ToInt32(Session["Roleid"]);
                SPPOpay.Createdby = Session["Createdby"].ToString();

                DomainModels.SPPOInvoicePayment data = new DomainModels.SPPOInvoicePayment();
                data = Mapper.Map<Models.Purchase.SPPOInvoicePayment, DomainModels.SPPOInvoicePayment>(SPPOpay);
                Result = _PurchaseBusiness.ApproveVendorPayment(data);
            }
            catch (Exception e)
            {
                throw (e);
            }
            return Json(new { Response = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns as JSON the cost centres the business layer gives for CurrentCC.
        /// </summary>
        [HttpPost]
        public JsonResult GetVendorPaymentOtherCC(string CurrentCC)
        {
            List<ModelsDomain.CostCenter> data = _PurchaseBusiness.GetVendorPaymentOtherCC(CurrentCC);
            List<Models.CostCenter> ls = Mapper.Map<List<ModelsDomain.CostCenter>, List<Models.CostCenter>>(data);
            return Json(ls);
        }

        /// <summary>
        /// Opens the supplier PO page. The indent data from GetSupplierIndent replaces the new
        /// model through the mapping. The supplier vendor list, held in bankdata despite its name,
        /// and the two payment types, Direct and ThirdParty, are then added.
        /// </summary>
        public ActionResult SupplierPOCreation()
        {
            Models.Purchase.SupplierPO SupplierPO = new Models.Purchase.SupplierPO();
            DomainModels.SupplierPO data = _PurchaseBusiness.GetSupplierIndent();
            SupplierPO = Mapper.Map<DomainModels.SupplierPO, Models.Purchase.SupplierPO>(data);

            List<Models.Purchase.Vendor> l = new List<Models.Purchase.Vendor>();
            List<DomainModels.Vendor> bankdata = _PurchaseBusiness.GetSupplierVendors();
            l = Mapper.Map<List<DomainModels.Vendor>, List<Models.Purchase.Vendor>>(bankdata);
            SupplierPO.Vendorlist = l;
            SupplierPO.PaymentTypelist = new List<Models.Purchase.POPayType>
            {
                new Models.Purchase.POPayType{Type="Direct",TypeDesc="Direct"},
                new Models.Purchase.POPayType{Type="ThirdParty",TypeDesc="ThirdParty"}
            };
            return View(SupplierPO);
        }

        /// <summary>
        /// Returns as JSON the PO type check the business layer makes for this indent number.
        /// </summary>
        [HttpPost]
        public JsonResult CheckIfPartIndentExistForIndentNo(string IndentNo)
        {
            DomainModels.CheckPOType data = _PurchaseBusiness.CheckIfPartIndentExistForIndentNo(IndentNo);
            Models.Purchase.CheckPOType postd = Mapper.Map<DomainModels.CheckPOType, Models.Purchase.CheckPOType>(data);
            return Json(postd);
        }

        /// <summary>
        /// Returns the PO quantity rows for an indent. It renders through View, not PartialView, so
        /// any layout that the view or _ViewStart sets applies.
        /// </summary>
        public ActionResult GetSupplerPOGridData(string IndentNo)
        {
            List<Models.Purchase.POQuantityData> SupplierPO = new List<Models.Purchase.POQuantityData>();
            List<DomainModels.POQuantityData> data = _PurchaseBusiness.GetSupplerPOGridData(IndentNo);
            SupplierPO = Mapper.Map<List<DomainModels.POQuantityData>, List<Models.Purchase.POQuantityData>>(data);
            return View("SupplierPOGrid", SupplierPO);
        }

        /// <summary>
        /// Shows earlier supplier POs for an item code in the ViewPreviousSupplierPO partial.
        /// </summary>
        public ActionResult GetPreviousePODetails(string Itemcode)
        {
            List<Models.Purchase.SupplierPO> SupplierPO = new List<Models.Purchase.SupplierPO>();
            List<DomainModels.SupplierPO> data = _PurchaseBusiness.GetPreviousePODetails(Itemcode);
            SupplierPO = Mapper.Map<List<DomainModels.SupplierPO>, List<Models.Purchase.SupplierPO>>(data);
            return PartialView("ViewPreviousSupplierPO", SupplierPO);
        }

        /// <summary>
        /// Checks the posted PO against the budget and returns the business layer's string. Without
        /// an HttpPost attribute, the action accepts both GET and POST.
        /// </summary>
        public JsonResult CheckBudgetForSupplierPO(Models.Purchase.SupplierPO supplierPO)
        {
            string Result = null;
            try
            {
                DomainModels.SupplierPO suppPO = new DomainModels.SupplierPO();
                suppPO = Mapper.Map<Models.Purchase.SupplierPO, DomainModels.SupplierPO>(supplierPO);
                Result = _PurchaseBusiness.CheckBudgetForSupplierPO(suppPO);
            }
            catch (Exception e)
            {
                throw (e);
            }
            return Json(new { Response = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves a supplier PO after stamping the caller's role and creator name from Session.
        /// </summary>
        [HttpPost]
        public JsonResult SaveSupplierPO(Models.Purchase.SupplierPO poData)
        {
            string Result = null;
            try
            {
                poData.RoleId = Convert.ToInt32(Session["Roleid"]);
                poData.CreatedBy = Session["Createdby"].ToString();
                // IndentNo is split on '/': segment 2 becomes Indent and segment 0 becomes CCCode.
                // For example, "CC01/IND/0042" gives Indent "0042" and CCCode "CC01". Fewer than
                // three segments throws IndexOutOfRangeException, which is rethrown.
                poData.Indent = poData.IndentNo.Split('/')[2];
                poData.CCCode = poData.IndentNo.Split('/')[0];
                DomainModels.SupplierPO sppo = new DomainModels.SupplierPO();
                sppo = Mapper.Map<Models.Purchase.SupplierPO, DomainModels.SupplierPO>(poData);
                Result = _PurchaseBusiness.SaveSupplierPO(sppo);
            }
            catch (Exception e)
            {
                throw (e);
            }
            return Json(new { Response = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Passes the indent number straight to the business layer and returns its string result.
        /// </summary>
        [HttpPost]
        public JsonResult CancelIndent(string IndentNo)
        {

            string Result = _PurchaseBusiness.CancelIndent(IndentNo);
            return Json(new { Response = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Shell page for PO verification; its grid is loaded by VerifySupplierPOGrid.
        /// </summary>
        public ActionResult VerifySupplierPO()
        {

            return View();
        }

        /// <summary>
        /// Lists supplier POs awaiting verification for the caller's role. An empty result leaves
        /// ls as an empty list, so the partial always gets a list.
        /// </summary>
        public ActionResult VerifySupplierPOGrid()
        {
            List<Models.Purchase.SupplierPO> ls = new List<Models.Purchase.SupplierPO>();

            int UserRoleId = Convert.ToInt32(Session["Roleid"].ToString());
            List<DomainModels.SupplierPO> data = _PurchaseBusiness.GetVerificationSupplierPO(UserRoleId);
            if (data.Any())
            {
                ls = Mapper.Map<List<DomainModels.SupplierPO>, List<Models.Purchase.SupplierPO>>(data);
            }

            return PartialView("VerifySupplierPOGrid", ls);
        }
    }
}
