/*
 * Controller actions for a multi-stage accounts verification workflow covering client receivables,
 * advance, retention, hold and general payments, unsecured loans, client invoice receivables and
 * fixed-deposit openings. Most payment kinds follow the same path: a parameterless action returns
 * an empty shell view, a grid action loads pending items for the role id held in session, a detail
 * action loads one item by id or reference number, and approve or update posts send the edited
 * item back. Each approve and update post stamps the item with Createdby and Roleid from session,
 * maps the view model to the business-layer domain entity with the static AutoMapper Mapper, and
 * returns the business layer's string result as JSON. The session must therefore hold Roleid
 * before any grid is shown, and Createdby as well before any approve or update is posted.
 */
using AutoMapper;
using TalvaroLocalApplication.BusinessLayer;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex.Models;
using LanroMex.Models.Accounts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace LanroMex.Controllers
{
    public partial class AccountsApprovalController : Controller
    {
        #region Client Recievable
        /// <summary>
        /// Lists the client receivables awaiting verification for the current role; the business
        /// layer does the filtering by role id, and this action only maps the domain entities to
        /// view models.
        /// </summary>
        public ActionResult VerifyClientRecievableGrid()
        {
            List<ClientRecievables> lstClientRec = new List<ClientRecievables>();
            // Session values are stored as object, so ToString is needed to pass a string role id;
            // if the session has no Roleid entry the call throws before the business layer is
            // reached.
            string roleId = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientRecievables> lstClientRecieve = _accountsBusiness.GetVerificationClientRecievable(roleId);

            // When the business layer returns an empty list, the empty list created above is kept,
            // so the grid view still receives a list rather than a mapped result.
            if (lstClientRecieve.Any())
            {
                lstClientRec = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientRecievables>, List<ClientRecievables>>(lstClientRecieve);
            }

            return View("VerifyClientRecievableGrid", lstClientRec);
        }

        /// <summary>
        /// Loads the receivable lines for one transaction id, which is bound from the request by
        /// MVC model binding, and shows them in the verification detail view; an unknown id gives
        /// an empty list.
        /// </summary>
        public ActionResult VerifyClientRecievableView(int TransId)
        {
            List<ClientRecievables> lstClientRec = new List<ClientRecievables>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientRecievables> lstClientRecieve = _accountsBusiness.GetVerificationClientRecievablebyTransId(TransId);

            if (lstClientRecieve.Any())
            {
                lstClientRec = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientRecievables>, List<ClientRecievables>>(lstClientRecieve);
            }

            return View("VerifyClientRecievableView", lstClientRec);
        }

        /// <summary>
        /// Returns the deductions recorded against an invoice number as a JSON array; it is called
        /// by POST from the page, not rendered as a view, and it uses no session values.
        /// </summary>
        [HttpPost]
        public JsonResult GetClientDeduction(string InvNo)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientDeductions> lstDeductions = _accountsBusiness.GetClientDeductions(InvNo);
            List<Models.Accounts.ClientDeductions> clientDeductions = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientDeductions>, List<Models.Accounts.ClientDeductions>>(lstDeductions);

            // Unlike the approve and update actions, this Json call does not pass AllowGet, so MVC
            // would refuse to serve it to a GET request; with HttpPost on the action, only POST
            // reaches it anyway.
            return Json(clientDeductions);
        }
        /// <summary>
        /// Builds the edit form for one receivable: the receivable itself is mapped from the
        /// business layer, and the bank list for the form's drop-down is fetched separately and
        /// attached.
        /// </summary>
        public ActionResult UpdateClientRecievableView(int TransId)
        {
            ClientRecievables clientRecivable = new ClientRecievables();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientRecievables clientRecievables = _accountsBusiness.GetClientRecievablebyId(TransId);
            clientRecivable = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientRecievables, ClientRecievables>(clientRecievables);

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails> bankDetails = _accountsBusiness.GetBankDetails();
            List<Models.BankDetails> bankNamesList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<Models.BankDetails>>(bankDetails);
            // The bank list is set after mapping because Mapper.Map returns a new object, so
            // anything set on the instance created at the start of the method would not carry
            // over.
            clientRecivable.BankNamesList = bankNamesList;
           
            return View("UpdateClientRecievableView", clientRecivable);
        }
        /// <summary>
        /// Approves a receivable posted from the form and returns the business layer's result
        /// string to the caller as { result = ... }.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveClientRecievable(ClientRecievables apprclientRec)
        {
            string res = null;
            try
            {
                // Createdby and Roleid come from session rather than from the form, so whatever
                // the client posts for these two fields is overwritten before mapping.
                apprclientRec.Createdby = Session["Createdby"].ToString();
                // Convert.ToInt32 on a null object returns 0, so a missing Roleid entry reaches
                // the business layer as role 0 here instead of throwing.
                apprclientRec.Roleid = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientRecievables clientRec = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientRecievables();
                // Mapping goes from view model to domain entity, the reverse of the read actions,
                // so a mapping for this direction must be configured for the call to succeed.
                clientRec = Mapper.Map<ClientRecievables, TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientRecievables>(apprclientRec);
                res = _accountsBusiness.ApproveClientRecievable(clientRec);
                
            }
            catch (Exception ex)
            {
                // The exception is rethrown, so on failure no JSON body is produced and the caller
                // receives the framework's error response instead of a result.
                throw ex;
            }

            // res holds exactly what the business layer returned, since any exception leaves the
            // method before this line.
            return Json(new { result = res }, JsonRequestBehavior.AllowGet);

        }
        #endregion

        #region Advance Payment
        /// <summary>
        /// Returns the advance payment verification page with no model; its data comes from the
        /// grid action below.
        /// </summary>
        public ActionResult VerifyAdvancePayment()
        {
            return View();
        }
        /// <summary>
        /// Loads the advance payments pending verification for the session role, mapping them only
        /// when the list is not empty.
        /// </summary>
        public ActionResult VerifyAdvancePaymentGrid()
        {
            List<AdvancePayment> lstAdvancePay = new List<AdvancePayment>();
            string roleId = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AdvancePayment> lstAdvanceSubmited = _accountsBusiness.GetVerificationAdvancePeyments(roleId);
            if (lstAdvanceSubmited.Any())
            {
                lstAdvancePay = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AdvancePayment>, List<AdvancePayment>>(lstAdvanceSubmited);
            }
            return View("VerifyAdvancePaymentGrid", lstAdvancePay);
        }
        /// <summary>
        /// Despite its Get prefix, this returns a rendered view, VerifyAdvancePaymentView, filled
        /// with the advance payment rows for one transaction id.
        /// </summary>
        public ActionResult GetVerificationAdvancePaybyId(int TransactionId)
        {
            List<AdvancePayment> lstAdvance = new List<AdvancePayment>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AdvancePayment> lstAdvanceOpenFD = _accountsBusiness.GetVerificationAdvancePaybyId(TransactionId);
            if (lstAdvanceOpenFD.Any())
            {
                lstAdvance = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AdvancePayment>, List<AdvancePayment>>(lstAdvanceOpenFD);
            }
            return View("VerifyAdvancePaymentView", lstAdvance);
        }

        /// <summary>
        /// Serves both new and existing advance payment forms: with the default Transactionid of 0
        /// an empty model is used, and any other id loads the stored payment first.
        /// </summary>
        public ActionResult ClientAdvancePaymentView(int Transactionid = 0)
        {
            AdvancePayment openfdAdvance = new AdvancePayment();
            // Zero is the marker for a new entry; for example, a request without a Transactionid
            // binds 0 and skips the lookup, while Transactionid=42 loads and maps that payment.
            if (Transactionid != 0)
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AdvancePayment openFD = _accountsBusiness.GetAdvancePaybyId(Transactionid);
                openfdAdvance = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AdvancePayment, AdvancePayment>(openFD);
            }

            // Only the client list is loaded from the business layer; the sub-client, PO and cost
            // center lists are filled in later by the page.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Client> lstClients = _accountsBusiness.GetAdvPayPOClients();
            List<Client> _lstClients = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Client>, List<Client>>(lstClients);
            openfdAdvance.AdvClientList = _lstClients;
            // Each dependent list starts with a single placeholder entry whose id is 0, so the
            // drop-downs render with "-Please Select-" until the page fills them.
            openfdAdvance.AdvsubClientList = new List<SubClient>() { new SubClient() { SubClientId = 0, SubClientCode = "-Please Select-" } };
            openfdAdvance.AdvPOList = new List<ClientPO>() { new ClientPO() { ClientPOId = 0, PONumber = "-Please Select-" } };
            openfdAdvance.AdvCCList = new List<CostCenter>() { new CostCenter() { CC_Id = 0, CC_Code = "-Please Select-" } };

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails> BankNames = _accountsBusiness.GetBankDetails();
            List<Models.BankDetails> BankDetailsList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<Models.BankDetails>>(BankNames);
            openfdAdvance.BankNamesList = BankDetailsList;

            // The full path is used because the view lives in the Accounts views folder, not this
            // controller's folder, so a bare view name would not find it.
            return View("~/Views/Accounts/ClientAdvancePayment.cshtml", openfdAdvance);

        }
        /// <summary>
        /// Approves an advance payment with the same steps as the receivable approval: stamp
        /// session values, map to the domain entity, call the business layer, and return its result
        /// as JSON.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveAdvancePayment(AdvancePayment apprAdvancepay)
        {
            string res = null;
            try
            {
                apprAdvancepay.Roleid = Convert.ToInt32(Session["Roleid"]);
                apprAdvancepay.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AdvancePayment advPay = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AdvancePayment();
                advPay = Mapper.Map<AdvancePayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.AdvancePayment>(apprAdvancepay);
                res = _accountsBusiness.ApproveAdvancePayment(advPay);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { result = res }, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Saves edits to an advance payment; the form posts the whole model, and the session role
        /// and creator replace the posted values before the update call.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateClientAdvancePayment(AdvancePayment advPay)
        {
            string res = null; 
            try
            {
                advPay.Roleid = Convert.ToInt32(Session["Roleid"]);
                advPay.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AdvancePayment _advpay = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AdvancePayment();
                _advpay = Mapper.Map<AdvancePayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.AdvancePayment>(advPay);
                res = _accountsBusiness.UpdateClientAdvancePayment(_advpay);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { result = res }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Retention Payment
        /// <summary>
        /// Returns the retention payment verification page; the grid is loaded by the following
        /// action.
        /// </summary>
        public ActionResult VerifyRetentionPayment()
        {
            return View();
        }
        /// <summary>
        /// Loads the retention payments pending verification for the session role.
        /// </summary>
        public ActionResult VerifyRetentionPaymentGrid()
        {
            List<Models.Accounts.RetentionPayment> lstRetentionPay = new List<RetentionPayment>();
            string roleId = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.RetentionPayment> lstGenPayment = _accountsBusiness.GetVerificationRetentionPeyments(roleId);

            if (lstGenPayment.Any())
            {
                lstRetentionPay = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.RetentionPayment>, List<Models.Accounts.RetentionPayment>>(lstGenPayment);
            }

            // The view name here, VerifyRetentionPayGrid, differs from the action name, so
            // renaming either one requires updating this string.
            return View("VerifyRetentionPayGrid", lstRetentionPay);
        }
        /// <summary>
        /// Loads a single retention payment by its transaction reference number; there is no empty
        /// check here because a single entity, not a list, is returned.
        /// </summary>
        public ActionResult GetVerificationRetentionDetailsbyRefno(string TransRefno)
        {
            Models.Accounts.RetentionPayment retentionPay = new Models.Accounts.RetentionPayment();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.RetentionPayment empInvoice = _accountsBusiness.GetVerificationRetentionDetailsbyRefno(TransRefno);
            retentionPay = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.RetentionPayment, Models.Accounts.RetentionPayment>(empInvoice);
            return View("VerifyRetentionPaymentView", retentionPay);
        }
        /// <summary>
        /// Approves a retention payment posted from the detail view and returns the business
        /// layer's result string.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveRetentionPayment(Models.Accounts.RetentionPayment apprRetpay)
        {
            string res = null;
            try
            {
                apprRetpay.Createdby = Session["Createdby"].ToString();
                apprRetpay.Roleid = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.RetentionPayment retpay = new TalvaroLocalApplication.BusinessLayer.DomainEntities.RetentionPayment();
                retpay = Mapper.Map<Models.Accounts.RetentionPayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.RetentionPayment>(apprRetpay);
                res = _accountsBusiness.ApproveRetentionPayment(retpay);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { result = res }, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Saves edits to a retention payment, setting the creator and role from session before
        /// mapping to the domain entity.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateClientRetentionPayment(Models.Accounts.RetentionPayment retPay)
        {
            string res = null;
            
            try
            {
                retPay.Createdby = Session["Createdby"].ToString();
                retPay.Roleid = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.RetentionPayment _retpay = new TalvaroLocalApplication.BusinessLayer.DomainEntities.RetentionPayment();
                _retpay = Mapper.Map<Models.Accounts.RetentionPayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.RetentionPayment>(retPay);
                res = _accountsBusiness.UpdateClientRetentionPayment(_retpay);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { result = res }, JsonRequestBehavior.AllowGet);
        }


        #endregion

        #region Hold Payment
        /// <summary>
        /// Returns the hold payment verification page; its grid comes from the next action.
        /// </summary>
        public ActionResult VerifyHoldPayment()
        {
            return View();
        }
        /// <summary>
        /// Loads the hold payments pending verification for the session role, leaving the list
        /// empty when none are found.
        /// </summary>
        public ActionResult VerifyHoldPaymentGrid()
        {
            List<Models.Accounts.HoldPayment> lstHoldPay = new List<HoldPayment>();
            string roleId = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HoldPayment> lstGenPayment = _accountsBusiness.GetVerificationholdPeyments(roleId);
            if (lstGenPayment.Any())
            {
                lstHoldPay = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HoldPayment>, List<Models.Accounts.HoldPayment>>(lstGenPayment);
            }
            return View("VerifyHoldPaymentGrid", lstHoldPay);
        }

        /// <summary>
        /// Loads one hold payment by transaction reference number into the detail view used for
        /// verification.
        /// </summary>
        public ActionResult GetVerificationHoldDetailsbyRefno(string TransRefno)
        {
            Models.Accounts.HoldPayment HoldPay = new Models.Accounts.HoldPayment();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.HoldPayment empInvoice = _accountsBusiness.GetVerificationHoldDetailsbyRefno(TransRefno);
            HoldPay = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HoldPayment, Models.Accounts.HoldPayment>(empInvoice);
            return View("VerifyHoldPaymentView", HoldPay);
        }
        /// <summary>
        /// Approves a hold payment, stamping session values onto the posted model before it is
        /// mapped and sent on.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveHoldPayment(Models.Accounts.HoldPayment apprHoldpay)
        {
            string res = null;
            try
            {
                apprHoldpay.Createdby = Session["Createdby"].ToString();
                apprHoldpay.Roleid = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HoldPayment holdpay = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HoldPayment();
                holdpay = Mapper.Map<Models.Accounts.HoldPayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.HoldPayment>(apprHoldpay);
                res = _accountsBusiness.ApproveHoldPayment(holdpay);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { result = res }, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Saves edits to a hold payment through the business layer and returns its result string
        /// as JSON.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateClientHoldPayment(Models.Accounts.HoldPayment holdPay)
        {
            string res = null;
          
            try
            {
                holdPay.Createdby = Session["Createdby"].ToString();
                holdPay.Roleid = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HoldPayment _holdpay = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HoldPayment();
                _holdpay = Mapper.Map<Models.Accounts.HoldPayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.HoldPayment>(holdPay);
                res = _accountsBusiness.UpdateClientHoldPayment(_holdpay);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { result = res }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region General Payment
        /// <summary>
        /// Returns the general payment verification page; the grid is loaded separately.
        /// </summary>
        public ActionResult VerifyGeneralPayment()
        {
            return View();
        }
        /// <summary>
        /// Loads the general payments pending verification for the session role.
        /// </summary>
        public ActionResult VerifyGeneralPaymentGrid()
        {
            List<GeneralPayment> lstGenPaymentpay = new List<GeneralPayment>();
            string roleId = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayment> lstGenPayment = _accountsBusiness.GetVerificationGeneralPayments(roleId);
            if (lstGenPayment.Any())
            {
                lstGenPaymentpay = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayment>, List<GeneralPayment>>(lstGenPayment);
            }
            return View("VerifyGeneralPaymentGrid", lstGenPaymentpay);
        }
        /// <summary>
        /// Shows one general payment, looked up by the reference number bound from the request.
        /// </summary>
        public ActionResult VerifyGeneralPaymentView(string Transrefno)
        {
            GeneralPayment genpayment = new GeneralPayment();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayment genPay = _accountsBusiness.GetGeneralPaymentsbyRefno(Transrefno);
            genpayment = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayment, GeneralPayment>(genPay);

            return View("VerifyGeneralPaymentView", genpayment);
        }
        /// <summary>
        /// Approves a general payment and returns the business layer's result string as JSON.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveGeneralPayment(GeneralPayment apprGeneralpay)
        {
            string res = null;
            try
            {
                apprGeneralpay.Createdby = Session["Createdby"].ToString();
                // Here Roleid is converted through ToString first, so a missing session entry
                // throws a NullReferenceException rather than becoming 0 as in the other approve
                // actions.
                apprGeneralpay.Roleid = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayment GeneralPayment = new TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayment();
                GeneralPayment = Mapper.Map<GeneralPayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayment>(apprGeneralpay);
                res = _accountsBusiness.ApproveGeneralPayment(GeneralPayment);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { result = res }, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Saves edits to a general payment; like its approval, it reads Roleid through ToString,
        /// so a missing session value throws.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateGeneralPayment(GeneralPayment generalPay)
        {
            string res = null;
            try
            {
                generalPay.Createdby = Session["Createdby"].ToString();
                generalPay.Roleid = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayment _generalPayment = new TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayment();
                _generalPayment = Mapper.Map<GeneralPayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayment>(generalPay);
                res = _accountsBusiness.UpdateGeneralPayment(_generalPayment);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { result = res }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Un-Secured Loan
        /// <summary>
        /// Returns the unsecured loan verification page; its grid is loaded by the next action.
        /// </summary>
        public ActionResult VerifyUnsecuredLoan()
        {
            return View();
        }
        public ActionResult VerifyUnsecuredLoanGrid()
        {
            List<UnSecuredLoan> lstUnsecuredLoan = new List<UnSecuredLoan>();
            string roleId = Session["Roleid"].ToString();
            // The fixed "New" argument is passed to the business layer with the role id, so this
            // grid requests only loans of that type.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan> lstUnsecuredLoans = _accountsBusiness.GetVerificationUnsecuredLoans(roleId, "New");
            if (lstUnsecuredLoans.Any())
            {
                lstUnsecuredLoan = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan>, List<UnSecuredLoan>>(lstUnsecuredLoans);
            }
            return View("VerifyUnsecuredLoanGrid", lstUnsecuredLoan);
        }

        /// <summary>
        /// Shows one loan by reference number and type; when its status is "0" the form also gets a
        /// payment mode list and a bank list so that payment details can be entered.
        /// </summary>
        public ActionResult VerifyNewLoanView(string TransRefno, string Type)
        {
            UnSecuredLoan unsLoan = new UnSecuredLoan();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan newloans = _accountsBusiness.GetLoanbyRefno(TransRefno, Type);
            unsLoan = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan, UnSecuredLoan>(newloans);

            // For any other status the mode and bank lists are left as the mapper set them, so the
            // view receives no options built here.
            if (unsLoan.Status == "0")
            {
                // The mode list depends on Type: for example, Type "Return" offers Cheque, Cash,
                // RTGS/E-Trans and DD, while any other value, including "New", offers only
                // RTGS/E-Trans and DD.
                if (Type != "Return")
                {
                    unsLoan.UnsLoanPayModesList = new List<PayMode>() { new PayMode() { Mode = "RTGS/E-Trans", ModeDesc = "RTGS/E-Trans" }, new PayMode() { Mode = "DD", ModeDesc = "DD" } };
                }
                else
                {
                    unsLoan.UnsLoanPayModesList = new List<PayMode>() { new PayMode() { Mode = "Cheque", ModeDesc = "Cheque" }, new PayMode() { Mode = "Cash", ModeDesc = "Cash" }, new PayMode() { Mode = "RTGS/E-Trans", ModeDesc = "RTGS/E-Trans" }, new PayMode() { Mode = "DD", ModeDesc = "DD" } };
                }

                // Bank details are fetched only in the status "0" branch, so other loans skip this
                // call entirely.
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails> bankDetails = _accountsBusiness.GetBankDetails();
                List<Models.BankDetails> bankNamesList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<Models.BankDetails>>(bankDetails);
                unsLoan.BankNamesList = bankNamesList;
            }

            return View("VerifyNewLoanView", unsLoan);
        }

        /// <summary>
        /// Approves an unsecured loan posted from the detail view, stamping the creator and role
        /// from session, and returns the business layer's result string.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveLoan(UnSecuredLoan apprLoan)
        {
            string res = null;
            try
            {
                apprLoan.Createdby = Session["Createdby"].ToString();
                apprLoan.Roleid = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan unsLoan = new TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan();
                unsLoan = Mapper.Map<UnSecuredLoan, TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan>(apprLoan);
                res = _accountsBusiness.ApproveLoan(unsLoan);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { result = res }, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Saves edits to an unsecured loan with the same stamp, map and call sequence, returning
        /// the result as JSON.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateUnsecuredLoan(UnSecuredLoan updateUnsLoan)
        {
            string res = null;
            try
            {
                updateUnsLoan.Createdby = Session["Createdby"].ToString();
                updateUnsLoan.Roleid = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan ls = new TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan();
                ls = Mapper.Map<UnSecuredLoan, TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan>(updateUnsLoan);
                res = _accountsBusiness.UpdateUnsecuredLoan(ls);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { result = res }, JsonRequestBehavior.AllowGet);

        }
        #endregion

        #region Client Invoice
        /// <summary>
        /// Updates a client invoice receivable using the same ClientRecievables model as the
        /// receivable approval, but it calls a separate business method, so the two posts take
        /// different paths past this controller.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateClientInvoiceRecievable(ClientRecievables clinetRec)
        {
            string res = null;
            try
            {
                clinetRec.Roleid = Convert.ToInt32(Session["Roleid"]);
                clinetRec.Createdby= Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientRecievables _clientRec = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientRecievables();
                _clientRec = Mapper.Map<ClientRecievables, TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientRecievables>(clinetRec);
                res = _accountsBusiness.UpdateClientInvoiceRecievable(_clientRec);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { result = res }, JsonRequestBehavior.AllowGet);

        }
        #endregion

        #region Open FD
        /// <summary>
        /// Returns the fixed-deposit opening verification page; its grid comes from the action
        /// below.
        /// </summary>
        public ActionResult VerifyOpenFD()
        {
            return View();
        }
        /// <summary>
        /// Loads the fixed-deposit openings pending verification for the session role, keeping an
        /// empty list when none are returned.
        /// </summary>
        public ActionResult VerifyOpenFDGrid()
        {
            List<FDPayments> lstOpenFD = new List<FDPayments>();
            string roleId = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.FDPayments> lstOpenFDs = _accountsBusiness.GetVerificationOpenFD(roleId);
            if (lstOpenFDs.Any())
            {
                lstOpenFD = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.FDPayments>, List<FDPayments>>(lstOpenFDs);
            }
            return View("VerifyOpenFDGrid", lstOpenFD);
        }
       
        #endregion


    }
}
