/*
 * These controller actions record purchase-order payments and serve lookup lists for the payment
 * screens. Each save action copies its posted string fields into a Purchase.SPPOInvoicePayment
 * view model and stamps it with the role id and creator held in Session. It then maps the model
 * with AutoMapper to the business-layer LTP.SPPOInvoicePayment and passes it to one
 * _PurchaseBusiness save method, returning that method's string wrapped in Result<string> as JSON.
 * The invoice, advance, supplier-advance and third-party actions first rewrite TransactionDate
 * from dd-MMM-yyyy to yyyy-MM-dd, while the retention and hold actions pass it on as received. The
 * lookup actions map business lists to view-model lists and return them as bare JSON arrays.
 */
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex.Controllers.Base;
using AutoMapper;
using System;
using System.Web;
using System.Web.Mvc;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Globalization;

using LTP = TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;
using APP = LanroMex.Models;
using ESS = LanroMex.Models;
using LanroMex.Controllers;

namespace LanroMex.Controllers.Purchase
{
    using Purchase = LanroMex.Models.Purchase;

    public partial class PurchaseController : Controller
    {

        /// <summary>
        /// Static and read-only, so a single label string is shared by every instance and by every
        /// part of this partial controller.
        /// </summary>
        private static readonly string _controller = "Purchase Controller ";

        #region Invoice Payment

        /// <summary>
        /// Records a cash payment against one or more invoices of a purchase order, given in
        /// InvoiceNos, and saves it through SaveNewSPPOInvoicePayment. CashTransMode is a
        /// non-nullable int, so ASP.NET MVC model binding rejects a request that omits it before
        /// the body runs, while the string parameters simply arrive as null when absent.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewInvoiceCashPayment(string InvoiceNos, string PONumber, string TransactionDate,
           string TransactionAmount, string Remarks, string Paytype, string VendorType, string BankorCash, string VendorCode, string OtherCCCode, string CCCode, int CashTransMode)
        {
            string res = null;
            try
            {
                Purchase.SPPOInvoicePayment InvPayment = new Purchase.SPPOInvoicePayment();
                InvPayment.InvoiceNos = InvoiceNos;
                InvPayment.PONumber = PONumber;
                InvPayment.TransactionDate = TransactionDate;
                InvPayment.CCCode = CCCode;
                InvPayment.OtherCCCode = OtherCCCode;
                InvPayment.CashTransMode = CashTransMode;
                InvPayment.TransactionAmount = TransactionAmount;
                InvPayment.Remarks = Remarks;
                InvPayment.Paytype = Paytype;
                InvPayment.VendorType = VendorType;
                InvPayment.BankorCash = BankorCash;
                InvPayment.VendorCode = VendorCode;
                // The date must match dd-MMM-yyyy exactly, with the invariant culture fixing
                // English month abbreviations. For example, 07-Mar-YYYY becomes YYYY-03-07. A null
                // date throws ArgumentNullException and any other shape throws FormatException,
                // and either one ends the action before anything is saved.
                DateTime dateValue = DateTime.ParseExact(InvPayment.TransactionDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture);
                string outputDate = dateValue.ToString("yyyy-MM-dd");
                InvPayment.TransactionDate = outputDate;
                // Convert.ToInt32 turns a missing Roleid entry into 0. A missing Createdby entry
                // makes the ToString call on the next line throw NullReferenceException, so the
                // session must hold Createdby before any save action can succeed.
                InvPayment.Roleid = Convert.ToInt32(Session["Roleid"]);
                InvPayment.Createdby = Session["Createdby"].ToString();
                LTP.SPPOInvoicePayment InvoicePayment = new LTP.SPPOInvoicePayment();
                // AutoMapper needs a map between the two SPPOInvoicePayment types in its static
                // configuration. The object it returns is the one handed to the business layer.
                InvoicePayment = Mapper.Map<Purchase.SPPOInvoicePayment,
                    LTP.SPPOInvoicePayment>(InvPayment);
                // The string the business layer returns is passed back to the client unchanged,
                // with no interpretation here.
                res = _PurchaseBusiness.SaveNewSPPOInvoicePayment(InvoicePayment);
            }
            catch (Exception ex)
            {
                // Rethrowing means a failure in parsing, session access, mapping or saving
                // produces an error response rather than a JSON Result.
                throw ex;
            }

            // The client reads the business result from the Result<string> wrapper, unlike the
            // lookup actions, which return bare lists.
            return Json(new Result<string>(res), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Records a bank advance against a purchase order as a whole, so no invoice numbers are
        /// set. BankName, ModeofPay, BankId and Number carry the bank details, and it shares
        /// SaveNewSPPOAdvancePayment with the cash advance action.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewSPPOAdvanceBankPayment(string PONumber, string TransactionDate, string BankName, string ModeofPay, string BankId, string TransactionAmount,
            string Remarks, string Number, string Paytype, string BankorCash, string VendorType, string VendorCode)
        {
            string res = null;
            try
            {
                Purchase.SPPOInvoicePayment InvPayment = new Purchase.SPPOInvoicePayment();
                InvPayment.PONumber = PONumber;
                InvPayment.TransactionDate = TransactionDate;
                InvPayment.BankName = BankName;
                InvPayment.ModeofPay = ModeofPay;
                InvPayment.BankId = BankId;
                InvPayment.TransactionAmount = TransactionAmount;
                InvPayment.Remarks = Remarks;
                InvPayment.Number = Number;
                InvPayment.Paytype = Paytype;
                InvPayment.VendorType = VendorType;
                InvPayment.BankorCash = BankorCash;
                InvPayment.VendorCode = VendorCode;
                DateTime dateValue = DateTime.ParseExact(InvPayment.TransactionDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture);
                string outputDate = dateValue.ToString("yyyy-MM-dd");
                InvPayment.TransactionDate = outputDate;
                InvPayment.Roleid = Convert.ToInt32(Session["Roleid"]);
                InvPayment.Createdby = Session["Createdby"].ToString();
                LTP.SPPOInvoicePayment InvoicePayment = new LTP.SPPOInvoicePayment();
                InvoicePayment = Mapper.Map<Purchase.SPPOInvoicePayment,
                    LTP.SPPOInvoicePayment>(InvPayment);
                // The bank and cash advance actions call this same business method; only the
                // fields populated on the entity, together with BankorCash, tell the two kinds
                // apart.
                res = _PurchaseBusiness.SaveNewSPPOAdvancePayment(InvoicePayment);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new Result<string>(res), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Records a cash advance against a purchase order. It fills CCCode, OtherCCCode and
        /// CashTransMode in place of the bank fields and leaves InvoiceNos unset.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewSPPOAdvanceCashPayment(string PONumber, string TransactionDate,
           string TransactionAmount, string Remarks, string Paytype, string BankorCash, string VendorType, string VendorCode, string OtherCCCode, string CCCode, int CashTransMode)
        {
            string res = null;
            try
            {
                Purchase.SPPOInvoicePayment InvPayment = new Purchase.SPPOInvoicePayment();
                InvPayment.PONumber = PONumber;
                InvPayment.TransactionDate = TransactionDate;
                InvPayment.CCCode = CCCode;
                InvPayment.OtherCCCode = OtherCCCode;
                InvPayment.CashTransMode = CashTransMode;
                InvPayment.TransactionAmount = TransactionAmount;
                InvPayment.Remarks = Remarks;
                InvPayment.Paytype = Paytype;
                InvPayment.VendorType = VendorType;
                InvPayment.BankorCash = BankorCash;
                InvPayment.VendorCode = VendorCode;
                DateTime dateValue = DateTime.ParseExact(InvPayment.TransactionDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture);
                string outputDate = dateValue.ToString("yyyy-MM-dd");
                InvPayment.TransactionDate = outputDate;
                InvPayment.Roleid = Convert.ToInt32(Session["Roleid"]);
                InvPayment.Createdby = Session["Createdby"].ToString();
                LTP.SPPOInvoicePayment InvoicePayment = new LTP.SPPOInvoicePayment();
                InvoicePayment = Mapper.Map<Purchase.SPPOInvoicePayment,
                    LTP.SPPOInvoicePayment>(InvPayment);
                res = _PurchaseBusiness.SaveNewSPPOAdvancePayment(InvoicePayment);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new Result<string>(res), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Records a bank payment that releases retention on the listed invoices, and also carries
        /// an Action value to the business layer. It does not convert TransactionDate, so the
        /// client must already send the date in whatever form SaveNewSPPORetentionPayment expects.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewSPPORetentionBankPayment(string InvoiceNos, string PONumber, string BankId, string TransactionDate, string Number, string Remarks,
             string TransactionAmount, string BankName, string ModeofPay, string Paytype, string Action, string VendorType, string BankorCash, string VendorCode)
        {
            string res = null;
            try
            {
                Purchase.SPPOInvoicePayment InvPayment = new Purchase.SPPOInvoicePayment();
                InvPayment.InvoiceNos = InvoiceNos;
                InvPayment.PONumber = PONumber;
                InvPayment.BankId = BankId;
                InvPayment.TransactionDate = TransactionDate;
                InvPayment.Number = Number;
                InvPayment.Remarks = Remarks;
                InvPayment.TransactionAmount = TransactionAmount;
                InvPayment.BankName = BankName;
                InvPayment.ModeofPay = ModeofPay;
                InvPayment.Paytype = Paytype;
                InvPayment.Action = Action;
                InvPayment.VendorType = VendorType;
                InvPayment.BankorCash = BankorCash;
                InvPayment.VendorCode = VendorCode;
                // Session values are stamped straight after the field copy, because this action
                // has no date reformatting step.
                InvPayment.Roleid = Convert.ToInt32(Session["Roleid"]);
                InvPayment.Createdby = Session["Createdby"].ToString();
                LTP.SPPOInvoicePayment InvoicePayment = new LTP.SPPOInvoicePayment();
                InvoicePayment = Mapper.Map<Purchase.SPPOInvoicePayment,
                    LTP.SPPOInvoicePayment>(InvPayment);
                res = _PurchaseBusiness.SaveNewSPPORetentionPayment(InvoicePayment);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new Result<string>(res), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Takes exactly the same parameters and fills the same fields as the retention bank
        /// action; the only difference is the call to SaveNewSPPOHoldPayment instead of the
        /// retention save.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewSPPOHoldBankPayment(string InvoiceNos, string PONumber, string BankId, string TransactionDate, string Number, string Remarks,
             string TransactionAmount, string BankName, string ModeofPay, string Paytype, string Action, string VendorType, string BankorCash, string VendorCode)
        {
            string res = null;
            try
            {
                Purchase.SPPOInvoicePayment InvPayment = new Purchase.SPPOInvoicePayment();
                InvPayment.InvoiceNos = InvoiceNos;
                InvPayment.PONumber = PONumber;
                InvPayment.BankId = BankId;
                InvPayment.TransactionDate = TransactionDate;
                InvPayment.Number = Number;
                InvPayment.Remarks = Remarks;
                InvPayment.TransactionAmount = TransactionAmount;
                InvPayment.BankName = BankName;
                InvPayment.ModeofPay = ModeofPay;
                InvPayment.Paytype = Paytype;
                InvPayment.Action = Action;
                InvPayment.VendorType = VendorType;
                InvPayment.BankorCash = BankorCash;
                InvPayment.VendorCode = VendorCode;
                InvPayment.Roleid = Convert.ToInt32(Session["Roleid"]);
                InvPayment.Createdby = Session["Createdby"].ToString();
                LTP.SPPOInvoicePayment InvoicePayment = new LTP.SPPOInvoicePayment();
                InvoicePayment = Mapper.Map<Purchase.SPPOInvoicePayment,
                    LTP.SPPOInvoicePayment>(InvPayment);
                // Keeping hold and retention on separate business methods is what separates the
                // two payment kinds, since the entities built for them are identical.
                res = _PurchaseBusiness.SaveNewSPPOHoldPayment(InvoicePayment);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new Result<string>(res), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Cash counterpart of the retention bank payment: it sets the cost-centre codes and
        /// CashTransMode instead of bank details, still passes the date through unconverted, and
        /// saves through the same SaveNewSPPORetentionPayment.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewSPPORetentionCashPayment(string InvoiceNos, string PONumber, string TransactionDate, string Remarks,
              string TransactionAmount, string Paytype, string Action, string VendorType, string BankorCash, string VendorCode, string OtherCCCode, string CCCode,int CashTransMode)
        {
            string res = null;
            try
            {
                Purchase.SPPOInvoicePayment InvPayment = new Purchase.SPPOInvoicePayment();
                InvPayment.InvoiceNos = InvoiceNos;
                InvPayment.PONumber = PONumber;
                InvPayment.TransactionDate = TransactionDate;
                InvPayment.Remarks = Remarks;
                InvPayment.TransactionAmount = TransactionAmount;
                InvPayment.Paytype = Paytype;
                InvPayment.Action = Action;
                InvPayment.VendorType = VendorType;
                InvPayment.BankorCash = BankorCash;
                InvPayment.VendorCode = VendorCode;
                InvPayment.CCCode = CCCode;
                InvPayment.OtherCCCode = OtherCCCode;
                InvPayment.CashTransMode = CashTransMode;
                InvPayment.Roleid = Convert.ToInt32(Session["Roleid"]);
                InvPayment.Createdby = Session["Createdby"].ToString();
                LTP.SPPOInvoicePayment InvoicePayment = new LTP.SPPOInvoicePayment();
                InvoicePayment = Mapper.Map<Purchase.SPPOInvoicePayment,
                    LTP.SPPOInvoicePayment>(InvPayment);
                res = _PurchaseBusiness.SaveNewSPPORetentionPayment(InvoicePayment);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new Result<string>(res), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Cash counterpart of the hold bank payment. Its fields match the retention cash action,
        /// and it saves through SaveNewSPPOHoldPayment.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewSPPOHoldCashPayment(string InvoiceNos, string PONumber, string TransactionDate, string Remarks,
              string TransactionAmount, string Paytype, string Action, string VendorType, string BankorCash, string VendorCode, string OtherCCCode, string CCCode,int CashTransMode)
        {
            string res = null;
            try
            {
                Purchase.SPPOInvoicePayment InvPayment = new Purchase.SPPOInvoicePayment();
                InvPayment.InvoiceNos = InvoiceNos;
                InvPayment.PONumber = PONumber;
                InvPayment.TransactionDate = TransactionDate;
                InvPayment.Remarks = Remarks;
                InvPayment.TransactionAmount = TransactionAmount;
                InvPayment.Paytype = Paytype;
                InvPayment.Action = Action;
                InvPayment.VendorType = VendorType;
                InvPayment.BankorCash = BankorCash;
                InvPayment.VendorCode = VendorCode;
                InvPayment.CCCode = CCCode;
                InvPayment.OtherCCCode = OtherCCCode;
                InvPayment.CashTransMode = CashTransMode;
                InvPayment.Roleid = Convert.ToInt32(Session["Roleid"]);
                InvPayment.Createdby = Session["Createdby"].ToString();
                LTP.SPPOInvoicePayment InvoicePayment = new LTP.SPPOInvoicePayment();
                InvoicePayment = Mapper.Map<Purchase.SPPOInvoicePayment,
                    LTP.SPPOInvoicePayment>(InvPayment);
                res = _PurchaseBusiness.SaveNewSPPOHoldPayment(InvoicePayment);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new Result<string>(res), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Fetches the exchange items for a purchase-order number and returns the mapped list
        /// directly as a JSON array, without the Result wrapper. A null or unknown PONo is passed
        /// through to the business layer as is.
        /// </summary>
        [HttpPost]
        public JsonResult GetPOExchangeITems(string PONo)
        {
            List<LTP.ExchangeITems> _Module = _PurchaseBusiness.GetPOExchangeITems(PONo);
            List<Purchase.ExchangeITems> _Module1 = Mapper.Map<List<LTP.ExchangeITems>,
                                           List<Purchase.ExchangeITems>>(_Module);
            return Json(_Module1);
        }

        /// <summary>
        /// Returns the mapped agency list for a loan number, in the same bare-list form as the
        /// other lookups.
        /// </summary>
        [HttpPost]
        public JsonResult GetAgencybyTermloan(string Loanno)
        {
            List<LTP.TLAgency> _TLAgency = _PurchaseBusiness.GetAgencybyTermloan(Loanno);
            List<Purchase.TLAgency> _TLAgency1 = Mapper.Map<List<LTP.TLAgency>,
                                           List<Purchase.TLAgency>>(_TLAgency);
            return Json(_TLAgency1);
        }

        /// <summary>
        /// Records an invoice payment identified by LoanNo and Agency instead of bank or
        /// cash-counter details. Paytype is not set, and the payment is saved through
        /// SaveInvThirdPartyPayment after the usual date rewrite.
        /// </summary>
        [HttpPost]
        public JsonResult SaveThirpartyInvPayment(string InvoiceNos, string PONumber, string TransactionDate,string LoanNo,string Agency,
          string TransactionAmount, string Remarks, string VendorType, string BankorCash, string VendorCode)
        {
            string res = null;
            try
            {
                Purchase.SPPOInvoicePayment InvPayment = new Purchase.SPPOInvoicePayment();
                InvPayment.InvoiceNos = InvoiceNos;
                InvPayment.PONumber = PONumber;
                InvPayment.TransactionDate = TransactionDate;
                InvPayment.LoanNo = LoanNo;
                InvPayment.Agency = Agency;
                InvPayment.TransactionAmount = TransactionAmount;
                InvPayment.Remarks = Remarks;
                InvPayment.VendorType = VendorType;
                InvPayment.BankorCash = BankorCash;
                InvPayment.VendorCode = VendorCode;
                // Applies the same dd-MMM-yyyy to yyyy-MM-dd rewrite as the invoice and advance
                // actions, so a malformed date stops the save here.
                DateTime dateValue = DateTime.ParseExact(InvPayment.TransactionDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture);
                string outputDate = dateValue.ToString("yyyy-MM-dd");
                InvPayment.TransactionDate = outputDate;
                InvPayment.Roleid = Convert.ToInt32(Session["Roleid"]);
                InvPayment.Createdby = Session["Createdby"].ToString();
                LTP.SPPOInvoicePayment InvoicePayment = new LTP.SPPOInvoicePayment();
                InvoicePayment = Mapper.Map<Purchase.SPPOInvoicePayment,
                    LTP.SPPOInvoicePayment>(InvPayment);
                res = _PurchaseBusiness.SaveInvThirdPartyPayment(InvoicePayment);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new Result<string>(res), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Passes the four filters to the business layer in the order VendorCode, VendorType,
        /// CCCode, Paymenttype, and returns the matching purchase orders as a bare JSON list for
        /// the cash payment screens.
        /// </summary>
        [HttpPost]
        public JsonResult GetPOForCashPayment(string VendorCode, string VendorType,string CCCode,string Paymenttype)
        {
            List<LTP.PONumbers> _pomodel = _PurchaseBusiness.GetPOForCashPayment(VendorCode, VendorType,CCCode, Paymenttype);
            List<Purchase.PONumbers> _pomodel1 = Mapper.Map<List<LTP.PONumbers>,
                                           List<Purchase.PONumbers>>(_pomodel);
            return Json(_pomodel1);
        }

        /// <summary>
        /// Builds the same entity as SaveNewSPPOAdvanceBankPayment, field for field, including the
        /// date rewrite, but saves it through SaveNewSupplierAdvancePayment. The choice of action
        /// alone decides which advance store receives the payment.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewSupplierAdvanceBankPayment(string PONumber, string TransactionDate, string BankName, string ModeofPay, string BankId, string TransactionAmount,
           string Remarks, string Number, string Paytype, string BankorCash, string VendorType, string VendorCode)
        {
            string res = null;
            try
            {
                Purchase.SPPOInvoicePayment InvPayment = new Purchase.SPPOInvoicePayment();
                InvPayment.PONumber = PONumber;
                InvPayment.TransactionDate = TransactionDate;
                InvPayment.BankName = BankName;
                InvPayment.ModeofPay = ModeofPay;
                InvPayment.BankId = BankId;
                InvPayment.TransactionAmount = TransactionAmount;
                InvPayment.Remarks = Remarks;
                InvPayment.Number = Number;
                InvPayment.Paytype = Paytype;
                InvPayment.VendorType = VendorType;
                InvPayment.BankorCash = BankorCash;
                InvPayment.VendorCode = VendorCode;
                DateTime dateValue = DateTime.ParseExact(InvPayment.TransactionDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture);
                string outputDate = dateValue.ToString("yyyy-MM-dd");
                InvPayment.TransactionDate = outputDate;
                InvPayment.Roleid = Convert.ToInt32(Session["Roleid"]);
                InvPayment.Createdby = Session["Createdby"].ToString();
                LTP.SPPOInvoicePayment InvoicePayment = new LTP.SPPOInvoicePayment();
                InvoicePayment = Mapper.Map<Purchase.SPPOInvoicePayment,
                    LTP.SPPOInvoicePayment>(InvPayment);
                // This business method is shared with the supplier cash advance action below.
                res = _PurchaseBusiness.SaveNewSupplierAdvancePayment(InvoicePayment);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new Result<string>(res), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Supplier-side twin of SaveNewSPPOAdvanceCashPayment: it takes the same cost-centre and
        /// CashTransMode inputs and reformats the date the same way, then saves through
        /// SaveNewSupplierAdvancePayment.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewSupplierAdvanceCashPayment(string PONumber, string TransactionDate,
           string TransactionAmount, string Remarks, string Paytype, string BankorCash, string VendorType, string VendorCode, string OtherCCCode, string CCCode,int CashTransMode)
        {
            string res = null;
            try
            {
                Purchase.SPPOInvoicePayment InvPayment = new Purchase.SPPOInvoicePayment();
                InvPayment.PONumber = PONumber;
                InvPayment.TransactionDate = TransactionDate;
                InvPayment.CCCode = CCCode;
                InvPayment.OtherCCCode = OtherCCCode;
                InvPayment.CashTransMode = CashTransMode;
                InvPayment.TransactionAmount = TransactionAmount;
                InvPayment.Remarks = Remarks;
                InvPayment.Paytype = Paytype;
                InvPayment.VendorType = VendorType;
                InvPayment.BankorCash = BankorCash;
                InvPayment.VendorCode = VendorCode;
                DateTime dateValue = DateTime.ParseExact(InvPayment.TransactionDate, "dd-MMM-yyyy", CultureInfo.InvariantCulture);
                string outputDate = dateValue.ToString("yyyy-MM-dd");
                InvPayment.TransactionDate = outputDate;
                InvPayment.Roleid = Convert.ToInt32(Session["Roleid"]);
                // Like every save action, this requires Createdby in the session. Without it the
                // request fails here, before mapping or saving.
                InvPayment.Createdby = Session["Createdby"].ToString();
                LTP.SPPOInvoicePayment InvoicePayment = new LTP.SPPOInvoicePayment();
                InvoicePayment = Mapper.Map<Purchase.SPPOInvoicePayment,
                    LTP.SPPOInvoicePayment>(InvPayment);
                res = _PurchaseBusiness.SaveNewSupplierAdvancePayment(InvoicePayment);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new Result<string>(res), JsonRequestBehavior.AllowGet);
        }
        #endregion Invoice Payment

    }
}
