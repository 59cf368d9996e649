/*
 * Serves the general invoice payment screens. The entry form is built according to whether the
 * session user has cash or bank access. AJAX posts return invoice lists and single invoices, and
 * cash and bank payment saves and approvals are handed to the accounts business layer. It also
 * supplies the verification grid and a detail view that splits the stored remarks into approval
 * entries. Values move between domain entities and view models through the static AutoMapper
 * mapper. Save and approve actions stamp the session role and creator onto the posted model before
 * mapping it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using AutoMapper;
using DomainEntities = TalvaroLocalApplication.BusinessLayer.DomainEntities;
using TalvaroLocalApplication.BusinessLayer.Interfaces;

namespace LanroMex.Controllers.Accounts
{
    public partial class AccountsController : Controller
    {
        #region "Declarations"
        private static readonly string _controller = "Accounts Controller ";

        // creates the cache for system accounts for assigned cost centers.
        private static string SYSTEM_ACCESS_CACHE_KEY_CC = "SYSTEM_ACCESS_CACHE_KEY_CC";

        // duration of cache time in hours        
        private static int CACHE_TIME_CC = 1;

        #endregion

        /// <summary>
        /// Load View When Click General Invoice Payment
        /// </summary>
        /// <returns></returns>
        public ActionResult GeneralInvoicePayment()
        {
            // The view model is filled by the cash branch or the bank branch, never both. The
            // invoice list and access data are set in every case.
            Models.Accounts.GeneralInvoicePayment obj = new Models.Accounts.GeneralInvoicePayment();
            // Convert.ToInt32 turns a missing session value (null) into 0, so a missing role or
            // user id is passed on as 0.
            int roleId = Convert.ToInt32(Session["Roleid"]);
            int userId = Convert.ToInt32(Session["UID"]);
            DomainEntities.InvPaymentAccess cashBankAccess = _accountsBusiness.GetGeneralInvPayAccess(roleId, userId);
            Models.Accounts.InvPaymentAccess viewCashBankAccess = AutoMapper.Mapper.Map<DomainEntities.InvPaymentAccess, Models.Accounts.InvPaymentAccess>(cashBankAccess);
            obj.payAccessData = viewCashBankAccess;
            // Cash access is checked first, so a user with both flags gets only the cash lists. A
            // user with neither flag gets only the access data and the invoice placeholder.
            if (viewCashBankAccess.CashAccess)
            {
                // The Type codes "SelfCC" and "OtherCC" are what the page posts back; TypeDesc is
                // only the label shown.
                obj.DebitTypeList = new List<Models.Accounts.CashDebitType>
                {
                    new Models.Accounts.CashDebitType { Type= "SelfCC", TypeDesc="Self Debit"},
                    new Models.Accounts.CashDebitType { Type= "OtherCC", TypeDesc="Debit From Other CC"}
                };
                // The cost-centre lookup takes the ids as strings, so they are read from Session
                // again rather than reusing the parsed ints.
                string UID = Session["UID"].ToString();
                string Roleid = Session["Roleid"].ToString();
                List<DomainEntities.AccountantCostCenter> objCashCostCenter = _accountsBusiness.GetACCCashCostCenter(UID, Roleid); // No Need to prefix Please Select
                List<Models.AccountantCostCenter> viewCashCostCenter = AutoMapper.Mapper.Map<List<DomainEntities.AccountantCostCenter>, List<Models.AccountantCostCenter>>(objCashCostCenter);
                obj.SelfCCList = viewCashCostCenter;
                // The other-CC, DCA and sub-DCA lists start with only a placeholder whose value is
                // "0". The page therefore opens with nothing selectable beyond the prompt.
                obj.OtherCCList = new List<Models.CashpaymentCostCenter>
                {
                    new Models.CashpaymentCostCenter{ CC_Id="0", CC_Code="Please Select"}
                };
                obj.DCAList = new List<Models.DCA>
                {
                    new Models.DCA{DCACode = "0", DCAIDSTR="-Please Select-" }
                };
                obj.SUBDCAList = new List<Models.SubDCA>
                {
                    new Models.SubDCA{ SubDCACode = "0", SubDCAIDSTR="-Please Select-" }
                };
            }
            else if(viewCashBankAccess.BankAccess)
            {
                // Bank cost-centre codes come from the user's access record rather than from a
                // separate lookup.
                obj.BankCCCodesList = viewCashBankAccess.UserCCList;
                List<DomainEntities.BankDetails> objBankNames = _accountsBusiness.GetBankDetails();
                List<Models.BankDetails> viewBankNames = AutoMapper.Mapper.Map<List<DomainEntities.BankDetails>, List<Models.BankDetails>>(objBankNames);
                obj.BankNamesList = viewBankNames;
                // Each payment mode uses the same string for its value and its label.
                obj.ModeOfPayList = new List<Models.PayMode>
                { 
                    new Models.PayMode() {Mode ="Cheque", ModeDesc = "Cheque"},
                    new Models.PayMode() {Mode ="RTGS/E-Trans", ModeDesc = "RTGS/E-Trans"},
                    new Models.PayMode() {Mode ="DD", ModeDesc = "DD"},
                };
            }
            // The invoice list starts with only a "0" placeholder; GetGeneralInvoice returns the
            // invoices for a chosen cost centre.
            obj.InvoiceNoList = new List<Models.Accounts.GeneralInvoiceNos>
            {
                new Models.Accounts.GeneralInvoiceNos{ InvoiceNo="0", InvoiceNoDesc="Please Select"}
            };
            return View(obj);
        }

        /// <summary>
        /// Returns the invoices of one cost-centre code as a JSON array. Because Json is called
        /// without AllowGet, the action answers POST only.
        /// </summary>
        [HttpPost]
        public JsonResult GetGeneralInvoice(string CCCode)
        {
            List<DomainEntities.GeneralInvoiceCreation> objList = _accountsBusiness.GetGeneralInvoice(CCCode);
            List<Models.Accounts.GeneralInvoiceCreation> viewList = AutoMapper.Mapper.Map<List<DomainEntities.GeneralInvoiceCreation>, List<Models.Accounts.GeneralInvoiceCreation>>(objList);
            return Json(viewList);
        }

        /// <summary>
        /// Returns one invoice, looked up by its number, as a JSON object.
        /// </summary>
        [HttpPost]
        public JsonResult GetInvoiceData(long InvoiceNo)
        {
            DomainEntities.GeneralInvoiceCreation objList = _accountsBusiness.GetGeneralInvoicebyNo(InvoiceNo);
            Models.Accounts.GeneralInvoiceCreation viewList = AutoMapper.Mapper.Map<DomainEntities.GeneralInvoiceCreation, Models.Accounts.GeneralInvoiceCreation>(objList);
            return Json(viewList);
        }

        /// <summary>
        /// Saves a bank payment against a general invoice and returns the business layer's result
        /// string to the client.
        /// </summary>
        [HttpPost]
        public JsonResult SaveGenInvBankPayment(Models.Accounts.GeneralInvoicePayment InvData)
        {
            string result = null;
            try
            {
                // Role and creator are overwritten from the session, so any values the client
                // posted for them are not used.
                InvData.RoleId = Convert.ToInt32(Session["Roleid"]);
                InvData.Createdby = Session["Createdby"].ToString();
                // This instance is replaced by the mapped object on the next line.
                DomainEntities.GeneralInvoicePayment _SaveData = new DomainEntities.GeneralInvoicePayment();
                _SaveData = AutoMapper.Mapper.Map<Models.Accounts.GeneralInvoicePayment, DomainEntities.GeneralInvoicePayment>(InvData);
                result = _accountsBusiness.SaveGenInvBankPayment(_SaveData);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            // The client reads the outcome from the "result" property of the JSON object.
            return Json(new { result = result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same steps as the bank save, but the mapped payment is passed to the cash save routine.
        /// </summary>
        [HttpPost]
        public JsonResult SaveGenInvCashPayment(Models.Accounts.GeneralInvoicePayment InvData)
        {
            string result = null;
            try
            {
                InvData.RoleId = Convert.ToInt32(Session["Roleid"]);
                InvData.Createdby = Session["Createdby"].ToString();
                DomainEntities.GeneralInvoicePayment _SaveData = new DomainEntities.GeneralInvoicePayment();
                _SaveData = AutoMapper.Mapper.Map<Models.Accounts.GeneralInvoicePayment, DomainEntities.GeneralInvoicePayment>(InvData);
                result = _accountsBusiness.SaveGenInvCashPayment(_SaveData);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return Json(new { result = result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Approves a cash payment, with role and creator taken from the session as in the saves.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveGenInvCashPayment(Models.Accounts.GeneralInvoicePayment InvData)
        {
            string result = null;
            try
            {
                InvData.RoleId = Convert.ToInt32(Session["Roleid"]);
                InvData.Createdby = Session["Createdby"].ToString();
                DomainEntities.GeneralInvoicePayment _SaveData = new DomainEntities.GeneralInvoicePayment();
                _SaveData = AutoMapper.Mapper.Map<Models.Accounts.GeneralInvoicePayment, DomainEntities.GeneralInvoicePayment>(InvData);
                result = _accountsBusiness.ApproveGenInvCashPayment(_SaveData);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return Json(new { result = result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Approves a bank payment, with role and creator taken from the session as in the saves.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveGenInvBankPayment(Models.Accounts.GeneralInvoicePayment InvData)
        {
            string result = null;
            try
            {
                InvData.RoleId = Convert.ToInt32(Session["Roleid"]);
                InvData.Createdby = Session["Createdby"].ToString();
                DomainEntities.GeneralInvoicePayment _SaveData = new DomainEntities.GeneralInvoicePayment();
                _SaveData = AutoMapper.Mapper.Map<Models.Accounts.GeneralInvoicePayment, DomainEntities.GeneralInvoicePayment>(InvData);
                result = _accountsBusiness.ApproveGenInvBankPayment(_SaveData);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return Json(new { result = result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders only the page shell. The Paytype query value is kept in ViewBag for the view,
        /// and the grid is loaded separately by VerifyGenInvPayGrid.
        /// </summary>
        public ActionResult VerifyGenInvPay(string Paytype)
        {
            ViewBag.Paytype = Paytype;
            return View();
        }

        public ActionResult VerifyGenInvPayGrid(string Paytype)
        {
            List<Models.Accounts.GeneralInvoicePayment> viewList = new List<Models.Accounts.GeneralInvoicePayment>();
            // Payments awaiting verification are fetched by the session role alone; Paytype is
            // passed to the view but not used in the query.
            int RignId = Convert.ToInt32(Session["Roleid"].ToString());
            List<DomainEntities.GeneralInvoicePayment> objBankChequeCreation = _accountsBusiness.GetVerificationGenInvPay(RignId);
            ViewBag.Paytype = Paytype;
            // When nothing is pending, the empty list built above is kept, so the partial view
            // always receives a non-null model.
            if (objBankChequeCreation.Any())
            {
                viewList = AutoMapper.Mapper.Map<List<DomainEntities.GeneralInvoicePayment>, List<Models.Accounts.GeneralInvoicePayment>>(objBankChequeCreation);
            }
            return PartialView(viewList);
        }

        /// <summary>
        /// Loads one payment by reference number and type, and expands its stored approval history
        /// for display.
        /// </summary>
        public ActionResult VerifyGenInvPayView(string Refno, string Type)
        {
            Models.Accounts.GeneralInvoicePayment viewList = new Models.Accounts.GeneralInvoicePayment();
            DomainEntities.GeneralInvoicePayment objBankChequeCreation = _accountsBusiness.GetGenInvPayByRefno(Refno, Type);
            viewList = AutoMapper.Mapper.Map<DomainEntities.GeneralInvoicePayment, Models.Accounts.GeneralInvoicePayment>(objBankChequeCreation);
            // Remarks hold approval entries separated by "||", each written as
            // "Role:Employee:Remarks". For example, "Head:E1:ok||Manager:E2:paid" yields two
            // entries with roles Head and Manager.
            string ApprovalData = viewList.Remarks;
            if (ApprovalData != null)
            {
                List<Models.Accounts.ApprovedData> _ApprovalDatalist = new List<Models.Accounts.ApprovedData>();
                var ApprovalDatalist = ApprovalData.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in ApprovalDatalist)
                {
                    if (item != "")
                    {
                        // Each entry needs at least two colons. If the remark text contains
                        // further colons, only the part before the next colon is kept as Remarks.
                        string[] Arprovereslt = item.Split(':');
                        Models.Accounts.ApprovedData _ApprovedData = new Models.Accounts.ApprovedData();
                        _ApprovedData.Rolename = Arprovereslt[0];
                        _ApprovedData.Empname = Arprovereslt[1];
                        _ApprovedData.Remarks = Arprovereslt[2];
                        _ApprovalDatalist.Add(_ApprovedData);
                    }
                }
                // When Remarks is null, ApprovalDatalst keeps whatever value the mapper gave it.
                viewList.ApprovalDatalst = _ApprovalDatalist;
            }
            return PartialView(viewList);
        }

    }
}
