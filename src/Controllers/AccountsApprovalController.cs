/*
 * Serves the approval and verification screens for accounts records: cost centers, IT codes,
 * cost-center budgets and their amendments, clients, sub-clients, and DCA budgets and their
 * amendments. Each area follows the same flow. A parameterless action returns an empty shell view.
 * A grid action reads the role and often the user id from session, asks the accounts business
 * layer for pending items, and maps the domain entities to view models with AutoMapper. Detail
 * actions load one record by its key. Post actions copy session identity onto the posted model,
 * map it back to the domain type, and return the business layer's status string as JSON, while any
 * exception is rethrown rather than reported as a status.
 */
using TalvaroLocalApplication.BusinessLayer;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex.Models;
using LanroMex.Models.Budget;
using TalvaroTestApplication.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Mvc;
using AutoMapper;
using LanroMex.Models.Accounts;

namespace LanroMex.Controllers
{
    [CustomAuthenticationFilter]
    public partial class AccountsApprovalController : Controller
    {
        /// <summary>
        /// Logger handed to the business layer in the constructor; UpdateCCBudget is the only
        /// action here that also uses it directly.
        /// </summary>
        INLogHelper _logHelper;
        /// <summary>
        /// Every read and every approval write in this controller goes through this one
        /// business-layer instance.
        /// </summary>
        IAccountsBusinessLayer _accountsBusiness;

        /// <summary>
        /// Builds its own dependencies, so MVC's default factory can create the controller through
        /// this parameterless constructor. The logger is created first because the business layer
        /// takes it as its constructor argument.
        /// </summary>
        public AccountsApprovalController()
        {
            // Must run before the next line, which passes this logger into AccountsBusinessLayer.
            _logHelper = new NLogHelper();
            _accountsBusiness = new AccountsBusinessLayer(_logHelper);
        }

        /// <summary>
        /// Landing page for the approval area; it renders the default view with no model.
        /// </summary>
        public ActionResult Index()
        {
            return View();
        }

        #region Apporval Cost Center

        //Get Actions
        public ActionResult ApproveCostCenter()
        {
            return View();
        }

        /// <summary>
        /// Returns the pending cost centers for the current role and user as a partial view, so it
        /// can be loaded into the ApproveCostCenter page. Both session values are read with
        /// ToString, so a missing Roleid or UID key throws NullReferenceException before the
        /// business layer is called.
        /// </summary>
        public ActionResult ViewApproveCostCenterGrid()
        {
            List<AddCostCenter> approveCClist = new List<AddCostCenter>();
            string roleid = Session["Roleid"].ToString();
            string UID = Session["UID"].ToString();

            var requestedCCs = _accountsBusiness.GetApprovalCostCenterDetails(roleid, UID);

            // An empty result leaves the new empty list in place, so the partial view always gets
            // a list. A null result from the business layer would make Any throw.
            if (requestedCCs.Any())
            {
                // Depends on the static AutoMapper configuration for this domain-to-view-model
                // pair being registered before the first request.
                approveCClist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter>, List<LanroMex.Models.AddCostCenter>>(requestedCCs);
            }
            return PartialView("ViewApproveCostCenterGrid", approveCClist);
        }

        //Post Actions 
        [HttpPost]
        public JsonResult SaveApproveCostCenter(AddCostCenter approveCC)
        {
            // Holds the status string returned by ApproveCostCenter, which the client receives
            // unchanged.
            var result = string.Empty;
            try
            {
                // Role and creator come from the session and overwrite any RoleId or Createdby the
                // browser posted. For example, a session Roleid of "3" becomes RoleId 3, while a
                // non-numeric value makes Convert.ToInt32 throw FormatException.
                int roleid = Convert.ToInt32(Session["Roleid"].ToString());
                approveCC.RoleId = roleid;
                approveCC.Createdby = Session["Createdby"].ToString();
                var approval = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter();
                // Mapping happens after the session values are set on the view model, so they
                // carry into the domain entity.
                approval = Mapper.Map<AddCostCenter, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter>(approveCC);
                result = _accountsBusiness.ApproveCostCenter(approval);
            }
            catch (Exception ex)
            {
                // The exception propagates to MVC's error handling, so the caller gets an error
                // response instead of a JSON status.
                throw ex;
            }
            // AllowGet permits JSON for GET requests, but the HttpPost attribute already limits
            // this action to POST.
            return Json(new { status = result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Loads one requested cost center by its code for the current user and renders it in the
        /// CostCenterApproval view. UID must parse as an integer here, while the grid action passes
        /// it as a string.
        /// </summary>
        public ActionResult ViewApproveCostCenter(string CCCode)
        {
            AddCostCenter addCC = new AddCostCenter();
            int UID = Convert.ToInt32(Session["UID"].ToString());
            var CReqCC = _accountsBusiness.GetApprovalCCbyCC(CCCode, UID);
            addCC = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter, AddCostCenter>(CReqCC);
            return View("CostCenterApproval", addCC);
        }

        #endregion

        #region Approval IT Authorization

        #region Get Actions

        /// <summary>
        /// Shell page for IT code approval; the grid is supplied separately by
        /// ViewApproveITCodeGrid.
        /// </summary>
        public ActionResult ApproveIT()
        {
            return View();
        }

        /// <summary>
        /// IT codes are filtered by role only; the user id is not read here, unlike the cost-center
        /// grid.
        /// </summary>
        public ActionResult ViewApproveITCodeGrid()
        {
            List<ITCode> approveITlist = new List<ITCode>();
            string roleid = Session["Roleid"].ToString();

            var requestedIT = _accountsBusiness.GetApprovalItCodes(roleid);

            if (requestedIT.Any())
            {
                approveITlist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode>, List<LanroMex.Models.ITCode>>(requestedIT);
            }
            // The partial view name differs from the action name, so the literal must be kept in
            // step with the view file if either is renamed.
            return PartialView("ViewApproveITCodesGridView", approveITlist);
        }

        /// <summary>
        /// Loads one IT code by numeric id into the ItApproval view. Because id is a non-nullable
        /// int, a request without it fails in MVC parameter binding before this body runs.
        /// </summary>
        public ActionResult ViewApproveITCodebyid(int id)
        {
            ITCode approveIT = new ITCode();
            var CReqC = _accountsBusiness.GetApprovalItCodeDetailsbyId(id);
            approveIT = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode, ITCode>(CReqC);
            return View("ItApproval", approveIT);
        }



        #endregion

        #region Post Actions

        /// <summary>
        /// The posted model is mapped as bound; no session values are added, so role and creator
        /// fields hold whatever the form supplied.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveITCode(ITCode apprItcode)
        {
            var result = string.Empty;
            try
            {
                var approval = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode();
                approval = Mapper.Map<ITCode, TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode>(apprItcode);
                // The business layer's result string is passed back unchanged as the JSON status.
                result = _accountsBusiness.ApproveITCode(approval);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = result }, JsonRequestBehavior.AllowGet);
        }

        #endregion



        #endregion

        #region Cost Center Budget Approval

        #region Actions

        /// <summary>
        /// Shell page for cost-center budget approval.
        /// </summary>
        public ActionResult CostCenterBudgetApproval()
        {
            return View();
        }

        /// <summary>
        /// Lists cost-center budgets awaiting verification for this role and user. It returns View
        /// rather than PartialView, so any configured layout is applied, unlike the partial grids
        /// above.
        /// </summary>
        public ActionResult ViewApprovalCCBudgetDetailsGrid()
        {
            List<AssignCCBudget> ccBudgetlist = new List<AssignCCBudget>();
            string roleid = Session["Roleid"].ToString();
            string UID = Session["UID"].ToString();
            var CCbudget = _accountsBusiness.GetVerificationCCBudget(roleid, UID);
            if (CCbudget.Any())
            {
                ccBudgetlist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AssignCCBudget>, List<AssignCCBudget>>(CCbudget);
            }
            return View("ViewApprovalCCBudgetDetailsGrid", ccBudgetlist);
        }

        /// <summary>
        /// Loads one budget by id. Only when its Status is exactly "0" does it fetch financial
        /// years and attach them to YearNameList. For any other status, such as "1", YearNameList
        /// keeps whatever the mapping produced.
        /// </summary>
        public ActionResult ViewApproveCCBudget(int Budgetid)
        {
            AssignCCBudget budget = new AssignCCBudget();
            var ProB = _accountsBusiness.GetCCBudgetbyId(Budgetid);
            budget = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AssignCCBudget, AssignCCBudget>(ProB);
            // This is an ordinal string comparison, so null, " 0" or "00" skip the financial-year
            // lookup.
            if (budget.Status == "0")
            {
                var CCFinancialYearList = _accountsBusiness.GetCCFinancialYear();
                // Financial years are mapped separately because they come from a second business
                // call, not from the budget record.
                List<CC_FinancialYear> FinancialYear = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_FinancialYear>, List<CC_FinancialYear>>(CCFinancialYearList);
                budget.YearNameList = FinancialYear;
            }
            return View("ApproveCCBudget", budget);
        }

        #endregion

        #region Post Actions
        /// <summary>
        /// Copies UID and Createdby from the session onto the posted budget. RoleId is not set
        /// here, unlike UpdateCCBudget.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveCCBudget(AssignCCBudget apprccBudget)
        {
            var result = string.Empty;
            try
            {
                // ToString on the session value throws when UID is absent, and Convert.ToInt32
                // throws FormatException on non-numeric text.
                apprccBudget.UID = Convert.ToInt32(Session["UID"].ToString());
                apprccBudget.Createdby = Session["Createdby"].ToString();
                var approval = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AssignCCBudget();
                approval = Mapper.Map<AssignCCBudget, TalvaroLocalApplication.BusinessLayer.DomainEntities.AssignCCBudget>(apprccBudget);
                result = _accountsBusiness.ApproveCostCenterBudget(approval);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Converts the raw session object with Convert.ToInt32, which yields 0 when Roleid is
        /// missing instead of throwing. Createdby still uses ToString and throws when absent.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateCCBudget(AssignCCBudget budgetDetails)
        {
            var result = string.Empty;
            try
            {
                budgetDetails.RoleId = Convert.ToInt32(Session["Roleid"]);
                budgetDetails.Createdby = Session["Createdby"].ToString();
                var updation = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AssignCCBudget();
                updation = Mapper.Map<AssignCCBudget, TalvaroLocalApplication.BusinessLayer.DomainEntities.AssignCCBudget>(budgetDetails);
                result = _accountsBusiness.UpdateCCBudget(updation);
            }
            catch (Exception ex)
            {
                // Logs before rethrowing, so the failure is recorded even though the exception
                // still reaches MVC; the other post actions here rethrow without logging.
                _logHelper.LogException(UserMessages.TalvaroUI, "", UserMessages.TalvaroUI, ex, "0", _controller + "SaveSubDCA");
                throw ex;
            }
            return Json(new { status = result }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #endregion

        #region Cost Center Budget Ammendment Approval

        #region Actions

        /// <summary>
        /// Shell page for verifying cost-center budget amendments.
        /// </summary>
        public ActionResult VerifyCCAmendBudget()
        {
            return View();
        }

        /// <summary>
        /// Amendments are filtered by role and user under the same session rules as the other
        /// grids. The result renders through the CCAmendBudgetGrid view, whose name differs from
        /// the action's.
        /// </summary>
        public ActionResult ViewVerifyCostCenterAmendBudgetGrid()
        {
            List<AmendCCBudget> ccAmendBudgetlist = new List<AmendCCBudget>();
            string roleid = Session["Roleid"].ToString();
            string UID = Session["UID"].ToString();
            var ccAmendBudget = _accountsBusiness.GetApprovalCCAmendBudgetCDetails(roleid, UID);
            if (ccAmendBudget.Any())
            {
                ccAmendBudgetlist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendCCBudget>, List<AmendCCBudget>>(ccAmendBudget);
            }
            return View("CCAmendBudgetGrid", ccAmendBudgetlist);
        }

        /// <summary>
        /// Looks up an amendment by its id together with AmendType; both query values reach the
        /// business layer unchanged.
        /// </summary>
        public ActionResult ViewApproveCCAmendBudget(int AmedBudgetid, string AmendType)
        {
            AmendCCBudget ccAmend = new AmendCCBudget();
            var CCAmend = _accountsBusiness.GetApprovalCCAmendBudgetById(AmedBudgetid, AmendType);
            ccAmend = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendCCBudget, AmendCCBudget>(CCAmend);
            return View("CCAmendBudgetView", ccAmend);
        }

        /// <summary>
        /// Sets RoleId, UID and CreatedBy from the session. RoleId converts the raw object, giving
        /// 0 when it is missing, while UID and CreatedBy use ToString and throw when absent.
        /// </summary>
        [HttpPost]
        public JsonResult saveCCAmendApproval(AmendCCBudget apprccAmend)
        {
            var result = string.Empty;
            try
            {
                apprccAmend.RoleId = Convert.ToInt32(Session["Roleid"]);
                apprccAmend.UID = Convert.ToInt32(Session["UID"].ToString());
                apprccAmend.CreatedBy = Session["Createdby"].ToString();
                var ccAmend = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendCCBudget();
                ccAmend = Mapper.Map<AmendCCBudget, TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendCCBudget>(apprccAmend);
                // The approval is recorded by ApproveCostCenterBudgetAmend, and its status string
                // becomes the JSON reply.
                result = _accountsBusiness.ApproveCostCenterBudgetAmend(ccAmend);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Sets the same session fields as saveCCAmendApproval but sends the record to
        /// UpdateCCAmendBudget, so the two actions differ only in which business call handles it.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateCCAmendBudget(AmendCCBudget amendCCBudget)
        {
            var result = string.Empty;
            try
            {
                amendCCBudget.RoleId = Convert.ToInt32(Session["Roleid"]);
                amendCCBudget.UID = Convert.ToInt32(Session["UID"].ToString());
                amendCCBudget.CreatedBy = Session["Createdby"].ToString();
                var amend = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendCCBudget();
                amend = Mapper.Map<AmendCCBudget, TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendCCBudget>(amendCCBudget);
                result = _accountsBusiness.UpdateCCAmendBudget(amend);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = result }, JsonRequestBehavior.AllowGet);
        }


        #endregion

        #endregion

        #region Verify Client

        /// <summary>
        /// Shell page for client verification.
        /// </summary>
        public ActionResult VerifyClient()
        {
            return View();
        }

        #region Actions

        /// <summary>
        /// Clients awaiting verification are filtered by role only.
        /// </summary>
        public ActionResult VerifyClientGrid()
        {
            List<AddClient> ClientList = new List<AddClient>();
            string roleid = Session["Roleid"].ToString();
            var ClientDetails = _accountsBusiness.GetVerifyClientDetails(roleid);
            if (ClientDetails.Any())
            {
                ClientList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient>, List<AddClient>>(ClientDetails);
            }
            return View("VerifyClientGrid", ClientList);
        }

        /// <summary>
        /// Loads one client by its code into the VerifyClientView view.
        /// </summary>
        public ActionResult VerifyClientView(string Clientcode)
        {
            AddClient addclient = new AddClient();
            var ClientDetails = _accountsBusiness.GetVerifyClientDetailsbyCode(Clientcode);
            addclient = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient, AddClient>(ClientDetails);
            return View("VerifyClientView", addclient);
        }

        /// <summary>
        /// Returns a client's taxes as a JSON array for page script. There is no AllowGet, so JSON
        /// serialization succeeds here only because the action accepts POST alone.
        /// </summary>
        [HttpPost]
        public JsonResult GetVerifyClientTaxes(string ClientCode)
        {
            var Taxes = _accountsBusiness.GetVerifyClientTaxes(ClientCode);
            // The result is mapped without an Any check, so an empty tax list becomes an empty
            // JSON array.
            var map = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes>, List<CreateTaxes>>(Taxes);
            return Json(map);
        }
        #endregion

        #region Post Actions

        /// <summary>
        /// Sets Createdby and RoleId from the session. RoleId converts the raw object, so a missing
        /// Roleid becomes 0 rather than an error.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveClient(AddClient apprClient)
        {
            var result = string.Empty;
            try
            {
                apprClient.Createdby = Session["Createdby"].ToString();
                apprClient.RoleId = Convert.ToInt32(Session["Roleid"]);
                var apprclient = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient();
                apprclient = Mapper.Map<AddClient, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient>(apprClient);
                result = _accountsBusiness.ApproveClient(apprclient);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = result }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #endregion

        #region Verify Sub Client

        /// <summary>
        /// Shell page for sub-client verification.
        /// </summary>
        public ActionResult VerifySubClient()
        {
            return View();
        }

        #region Actions

        /// <summary>
        /// Sub-clients awaiting verification are filtered by role only.
        /// </summary>
        public ActionResult VerifySubClientGrid()
        {
            List<AddSubClient> ClientList = new List<AddSubClient>();
            string roleid = Session["Roleid"].ToString();
            var subclientDetails = _accountsBusiness.GetVerificationSubClient(roleid);
            if (subclientDetails.Any())
            {
                ClientList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient>, List<AddSubClient>>(subclientDetails);
            }
            return View("VerifySubClientGrid", ClientList);
        }

        /// <summary>
        /// Loads one sub-client by its code into the VerifySubClientView view.
        /// </summary>
        public ActionResult VerifySubClientView(string subclientcode)
        {
            AddSubClient Subclient = new AddSubClient();
            var subclient = _accountsBusiness.GetVerificationSubClientbycode(subclientcode);
            Subclient = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient, AddSubClient>(subclient);
            return View("VerifySubClientView", Subclient);
        }

        #endregion

        #region Post Actions

        /// <summary>
        /// Only Createdby is taken from the session; role and user fields stay as the form bound
        /// them.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveSubClient(AddSubClient apprSubclient)
        {
            var result = string.Empty;
            try
            {
                apprSubclient.Createdby = Session["Createdby"].ToString();
                var apprsubbclient = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient();
                apprsubbclient = Mapper.Map<AddSubClient, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient>(apprSubclient);
                result = _accountsBusiness.ApproveSubClient(apprsubbclient);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = result }, JsonRequestBehavior.AllowGet);
        }
        #endregion


        #endregion

        #region Client PO View

        /// <summary>
        /// Returns only the view; no data is loaded by this action.
        /// </summary>
        public ActionResult VerifyClientPO()
        {
            return View();
        }
        #endregion

        #region Verify DCA Budget

        /// <summary>
        /// Shell page for DCA budget verification.
        /// </summary>
        public ActionResult VerifyDCABudget()
        {
            return View();
        }

        #region Actions

        /// <summary>
        /// Lists DCA budgets awaiting verification for this role and user as CCDetails rows.
        /// </summary>
        public ActionResult VerifyDCABudgetGrid()
        {
            List<CCDetails> BudgetDetails = new List<CCDetails>();
            string roleid = Session["Roleid"].ToString();
            string UID = Session["UID"].ToString();
            var BudgetsList = _accountsBusiness.GetVerificationDCABudgets(roleid,UID);
            if (BudgetsList.Any())
            {
                BudgetDetails = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCDetails>, List<CCDetails>>(BudgetsList);
            }
            return View("VerifyDCABudgetGrid", BudgetDetails);
        }

        /// <summary>
        /// Loads the assigned DCA budget for one cost center, year and cost-center type into the
        /// UpdateDCABudget view. This lookup uses no session values.
        /// </summary>
        public ActionResult GetUpdationDCABudgetbyCC(string CCCode, string Year,string CCType)
        {
            AssignDCABudget budget = new AssignDCABudget();
            var Budgets = _accountsBusiness.GetDCABudgetUpdationbyId(CCCode, Year, CCType);
            budget = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AssignDCABudget, AssignDCABudget>(Budgets);
            return View("UpdateDCABudget", budget);

        }

        /// <summary>
        /// Uses the same three keys plus the session role to return a list of DCABudgetDetails
        /// rows. Roleid converts the raw object, so a missing value is passed as 0.
        /// </summary>
        public ActionResult GetVerificationDCABudgetbyCC(string CCCode, string Year, string CCType)
        {
            int Roleid = Convert.ToInt32(Session["Roleid"]);
            List<DCABudgetDetails> DcaBudgetList = new List<DCABudgetDetails>();
            var budget = _accountsBusiness.GetVerifyDCABudgetbyId(CCCode, Year, CCType, Roleid);
            if (budget.Any())
            {
                DcaBudgetList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCABudgetDetails>, List<DCABudgetDetails>>(budget);
            }
            return View("VerifyDCABudgetView", DcaBudgetList);
        }
        #endregion

        #region Post Actions

        /// <summary>
        /// Sets CreatedBy and RoleId from the session; both go through ToString, so a missing key
        /// throws before mapping.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveDCABudget(DCABudgetDetails apprDcaBudget)
        {
            var result = string.Empty;
            try
            {
                apprDcaBudget.CreatedBy = Session["Createdby"].ToString();
                apprDcaBudget.RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                var approve = new TalvaroLocalApplication.BusinessLayer.DomainEntities.DCABudgetDetails();
                approve = Mapper.Map<DCABudgetDetails, TalvaroLocalApplication.BusinessLayer.DomainEntities.DCABudgetDetails>(apprDcaBudget);
                result = _accountsBusiness.ApproveDCABudget(approve);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The creator goes into UCreatedBy on the UpdateDCABudget model, and RoleId must parse
        /// from the session string.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateDCAAssignedBudget(UpdateDCABudget updateDcaBudget)
        {
            var result = string.Empty;
            try
            {
                updateDcaBudget.UCreatedBy = Session["Createdby"].ToString();
                updateDcaBudget.RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                var updateAssignBudget = new TalvaroLocalApplication.BusinessLayer.DomainEntities.UpdateDCABudget();
                updateAssignBudget = Mapper.Map<UpdateDCABudget, TalvaroLocalApplication.BusinessLayer.DomainEntities.UpdateDCABudget>(updateDcaBudget);
                result = _accountsBusiness.UpdateDCAAssignedBudget(updateAssignBudget);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = result }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #endregion

        #region Dca Budget 

        #region Actions

        /// <summary>
        /// Shell page for DCA budget amendment verification.
        /// </summary>
        public ActionResult VerifyDCABudgetAmend()
        {
            return View();
        }

        /// <summary>
        /// Lists DCA budget amendments for this role and user.
        /// </summary>
        public ActionResult VerifyDCABudgetAmendGrid()
        {
            List<AmendDCABudget> BudgetDetails = new List<AmendDCABudget>();
            string roleid = Session["Roleid"].ToString();
            string UID = Session["UID"].ToString();
            var BudgetsList = _accountsBusiness.GetVerificationDCAAmends(roleid, UID);
            if (BudgetsList.Any())
            {
                BudgetDetails = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget>, List<AmendDCABudget>>(BudgetsList);
            }
            return View("VerifyDCABudgetAmendGrid", BudgetDetails);
        }

        /// <summary>
        /// Loads one amendment keyed by cost center, financial year, cost-center type and status,
        /// all passed through as strings.
        /// </summary>
        public ActionResult GetVerifyDCABudgetAmendbyId(string CCCode, string Fyear, string Ctype, string Status)
        {
            AmendDCABudget budget = new AmendDCABudget();
            var Budgets = _accountsBusiness.GetVerifyDCABudgetAmendbyId(CCCode, Fyear, Ctype, Status);
            budget = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget, AmendDCABudget>(Budgets);
            return View("VerifyDCABudgetAmendView", budget);

        }

        /// <summary>
        /// Returns the amendment rows for a cost center, year and status in the DcaAmendDataGrid
        /// view. The cost-center type is not part of this lookup.
        /// </summary>
        public ActionResult GetDCABudgetAmendgrid(string CCCode, string Fyear, string Status)
        {
            List<AmendDCABudgetGrid> BudgetAmendDetails = new List<AmendDCABudgetGrid>();
            var BudgetsList = _accountsBusiness.GetDCABudgetAmendgrid(CCCode, Fyear, Status);
            if (BudgetsList.Any())
            {
                BudgetAmendDetails = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudgetGrid>, List<AmendDCABudgetGrid>>(BudgetsList);
            }
            return View("DcaAmendDataGrid", BudgetAmendDetails);
        }
        #endregion

        #region Post Actions

        /// <summary>
        /// Sets CreatedBy and RoleId from the session; both use ToString, so a missing key throws.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveDCABudgetAmend(AmendDCABudget apprDcaAmend)
        {
            var result = string.Empty;
            try
            {
                apprDcaAmend.CreatedBy = Session["Createdby"].ToString();
                apprDcaAmend.RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                var approve = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget();
                approve = Mapper.Map<AmendDCABudget, TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget>(apprDcaAmend);
                result = _accountsBusiness.ApproveDCABudgetAmend(approve);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Only RoleId comes from the session, as 0 when missing; CreatedBy stays as posted, unlike
        /// ApproveDCABudgetAmend.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateApprovalDCABudgetAmend(AmendDCABudget apprDcaAmend)
        {
            var result = string.Empty;
            try
            {
                apprDcaAmend.RoleId = Convert.ToInt32(Session["Roleid"]);
                var approve = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget();
                approve = Mapper.Map<AmendDCABudget, TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget>(apprDcaAmend);
                // The status string from UpdateApprovalDCABudgetAmend is returned as the JSON
                // reply.
                result = _accountsBusiness.UpdateApprovalDCABudgetAmend(approve);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = result }, JsonRequestBehavior.AllowGet);
        }
        #endregion
        #endregion
    }
}
