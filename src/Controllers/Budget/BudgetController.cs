/*
 * Serves the budget screens for cost centers (CC) and their DCA lines. View actions return pages
 * or partial views filled with lookup lists. POST actions either return JSON lookup data or pass
 * an edited model to the business layer to save. Apart from three plain view actions, each action
 * reads its arguments (and, for most writes, user values held in Session), calls
 * IAccountsBusinessLayer, and converts between LanroMex.Models types and
 * TalvaroLocalApplication.BusinessLayer.DomainEntities types with AutoMapper's static Mapper.
 * Write actions wrap the business result, a string or a bool, in an object with a single Data
 * property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using LanroMex.Models;
using TalvaroTestApplication.Utilities;
using TalvaroLocalApplication.BusinessLayer;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using AutoMapper;

using LanroMex.Models.Budget;
namespace LanroMex.Controllers.Budget
{
    [CustomAuthenticationFilter]
    public class BudgetController : Controller
    {
        /// <summary>
        /// Created in the constructor and handed to AccountsBusinessLayer; no action here writes to
        /// it directly.
        /// </summary>
        INLogHelper _logHelper;
        private static readonly string _controller = "Accounts Controller ";
        /// <summary>
        /// Every data read and write of the actions below goes through this one instance.
        /// </summary>
        private IAccountsBusinessLayer _accountsBusiness;

        /// <summary>
        /// With MVC's default controller factory a new controller is built per request, so each
        /// request gets its own logger and business-layer instance.
        /// </summary>
        public BudgetController()
        {
            _logHelper = new NLogHelper();
            // The logger is created first because the business layer takes it as a constructor
            // argument.
            _accountsBusiness = new AccountsBusinessLayer(_logHelper);
        }

        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// Returns the CC grid partial for a year, sub type and CC type, filtered by the current
        /// user's role id from Session. The list handed to the view is empty, never null, when no
        /// rows come back.
        /// </summary>
        public ActionResult ViewCCDetailsGrid(string CCSubType, string Year, string CCType)
        {
            List<CCDetails> costCenterDetails = new List<CCDetails>();
            // Session["Roleid"] must be set here: ToString on a missing entry throws
            // NullReferenceException. The Convert.ToInt32 reads elsewhere instead turn a missing
            // entry into 0.
            string roleID = (Session["Roleid"]).ToString();

            var costCenterDetailsAPI = _accountsBusiness.GetCCDetails(roleID, Year, CCSubType, CCType);
            // Mapping is skipped when no rows come back, so the empty list from above reaches the
            // view; a null return would make Any throw ArgumentNullException.
            if (costCenterDetailsAPI.Any())
            {
                // Domain types are written with their full namespace, since only the
                // LanroMex.Models types are imported and both sides use the same short names.
                costCenterDetails = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCDetails>, List<CCDetails>>(costCenterDetailsAPI);

            }
            return PartialView("ViewCCDetailsGrid", costCenterDetails);
        }

        /// <summary>
        /// Same pattern as ViewCCDetailsGrid, for the DCA budget rows of one cost center, but with
        /// no role filter. CCTypeId is a non-nullable int, so a request without a parsable value
        /// raises an ArgumentException in MVC's parameter binding.
        /// </summary>
        public ActionResult ViewDCABudgetDetailsGrid(string CCCode, string Subtype, string Year, int CCTypeId)
        {
            List<DCABudgetDetails> dcaBudgetDetails = new List<DCABudgetDetails>();

            var dcaBudgetDetailsAPI = _accountsBusiness.GetDCABudgetDetails(CCCode, Subtype, Year, CCTypeId);
            if (dcaBudgetDetailsAPI.Any())
            {
                dcaBudgetDetails = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCABudgetDetails>, List<DCABudgetDetails>>(dcaBudgetDetailsAPI);
            }
            return PartialView("ViewDCABudgetDetailsGrid", dcaBudgetDetails);
        }
        public ActionResult AssignCCandDCABudget()
        {
            var assignCCandDCABudget = new AssignCCandDCABudget();
            // The three CC types are fixed here rather than loaded, and each uses the same text
            // for CCType and Name, so the value posted back is that display text.
            assignCCandDCABudget.CCTypeNameList = new List<CCTypesList>() {
                new CCTypesList(){ CCType ="Performing" , Name = "Performing"} ,
                new CCTypesList(){ CCType ="Non Performing" , Name = "Non Performing"} ,
                new CCTypesList(){ CCType ="Capital" , Name = "Capital"} } ;
            List<MasterWorkFlowStatus> MasterWorkFlowStatuslist = new List<MasterWorkFlowStatus>();
            // The status ids go to GetMasterWorkFlowStatus as one comma-separated string, together
            // with the role id, rather than as a list.
            string statuslist = "134,136,140,142";
            // Convert.ToInt32 yields 0 when the session entry is missing, so the status query then
            // runs for role 0 instead of failing.
            int roleid = Convert.ToInt32(Session["Roleid"]);
            var MasterWorkFlowStatuslistAPI = _accountsBusiness.GetMasterWorkFlowStatus(statuslist, roleid);
            // Unlike the grid actions there is no Any check; the mapped list is assigned to the
            // model directly.
            MasterWorkFlowStatuslist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterWorkFlowStatus>, List<MasterWorkFlowStatus>>(MasterWorkFlowStatuslistAPI);
            assignCCandDCABudget.BudgetWFStatuslist = MasterWorkFlowStatuslist;

            return View(assignCCandDCABudget);
        }
        /// <summary>
        /// Builds the assign-CC form. CC types and financial years are loaded, while the sub type
        /// and cost center lists start with only a '-Please Select-' entry; the real options are
        /// returned by the JSON actions GetCCSubTypes and GetCClist.
        /// </summary>
        public ActionResult AssignCCBudget()
        {
            AssignCCBudget assignCCBudget = new AssignCCBudget();

            //GetCCTypes Number
            var CCTypeResult = _accountsBusiness.GetCCTypes();
            var CCTypes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<CCTypes>>(CCTypeResult);
            assignCCBudget.CCTypeNameList = CCTypes;

            //GetCC Sub Type
            assignCCBudget.SubTypeNameList = new List<CC_SubTypes>() {
                new CC_SubTypes() {  CC_SubType = "-Please Select-"}
            };

            //Get Financial Year
            var FinancialyearResult = _accountsBusiness.GetCCFinancialYear();
            var FinancialYear = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_FinancialYear>, List<CC_FinancialYear>>(FinancialyearResult);
            assignCCBudget.YearNameList = FinancialYear;

            // The placeholder row has CC_Id 0 and the prompt text as its code.
            assignCCBudget.CostCenterNameList = new List<CostCenter>() {
                new CostCenter() {  CC_Id = 0, CC_Code = "-Please Select-"},
            };
            // Returns the partial view named after the action, so it renders without a layout.
            return PartialView(assignCCBudget);
        }

        /// <summary>
        /// POST-only JSON lookup; Json without JsonRequestBehavior.AllowGet would also refuse a
        /// GET.
        /// </summary>
        [HttpPost]
        public JsonResult GetCCTypes()
        {
            var CommonresultEntityAPI = _accountsBusiness.GetCCTypes();
            var CommonresultEntity = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<CCTypes>>(CommonresultEntityAPI);
            return Json(CommonresultEntity);
        }

        /// <summary>
        /// Returns the same data as GetCostCenterSubTypes: both call GetCostCenterSubTypes on the
        /// business layer and map to CC_SubTypes.
        /// </summary>
        [HttpPost]
        public JsonResult GetCCSubTypes()
        {
            var CommonresultEntityAPI = _accountsBusiness.GetCostCenterSubTypes();
            var CommonresultEntity = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_SubTypes>, List<CC_SubTypes>>(CommonresultEntityAPI);
            return Json(CommonresultEntity);
        }

        /// <summary>
        /// Same call and mapping as GetAssignCCFinancialYear. The years come as CC_FinancialYear,
        /// not the Years type used by the amend screens.
        /// </summary>
        [HttpPost]
        public JsonResult GetCCFinancialYear()
        {
            var CommonresultEntityAPI = _accountsBusiness.GetCCFinancialYear();
            var CommonresultEntity = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_FinancialYear>, List<CC_FinancialYear>>(CommonresultEntityAPI);
            return Json(CommonresultEntity);
        }
        /// <summary>
        /// Same business call as GetCostCenters; only the parameter names differ. Model binding
        /// matches posted fields by name, so callers must post cctype and subtype here but CCTypeID
        /// and SubType there.
        /// </summary>
        [HttpPost]
        public JsonResult GetCClist(string cctype, string subtype)
        {
            var CommonresultEntityAPI = _accountsBusiness.GetCostCenters(cctype, subtype);
            var CommonresultEntity = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<CostCenter>>(CommonresultEntityAPI);
            return Json(CommonresultEntity);
        }

        /// <summary>
        /// Duplicate of GetCCTypes. GetCostCenterTypes further down calls a different business
        /// method but maps to the same CCTypes model.
        /// </summary>
        [HttpPost]
        public JsonResult GetAssignCCTypes()
        {
            var CommonresultEntityAPI = _accountsBusiness.GetCCTypes();
            var CommonresultEntity = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<CCTypes>>(CommonresultEntityAPI);
            return Json(CommonresultEntity);
        }

        [HttpPost]
        public JsonResult GetCostCenterSubTypes()
        {
            var CommonresultEntityAPI = _accountsBusiness.GetCostCenterSubTypes();
            var CommonresultEntity = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_SubTypes>, List<CC_SubTypes>>(CommonresultEntityAPI);
            return Json(CommonresultEntity);
        }

        [HttpPost]
        public JsonResult GetAssignCCFinancialYear()
        {
            var CommonresultEntityAPI = _accountsBusiness.GetCCFinancialYear();
            var CommonresultEntity = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_FinancialYear>, List<CC_FinancialYear>>(CommonresultEntityAPI);
            return Json(CommonresultEntity);
        }

        [HttpPost]
        public JsonResult GetCostCenters(string CCTypeID, string SubType)
        {

            var CommonresultEntityAPI = _accountsBusiness.GetCostCenters(CCTypeID, SubType);
            var CommonresultEntity = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<CostCenter>>(CommonresultEntityAPI);
            return Json(CommonresultEntity);
        }
        /// <summary>
        /// Saves a CC budget assignment. Role id, creator and user id are copied from Session onto
        /// the posted model before mapping, because Mapper copies only what the model holds at that
        /// moment.
        /// </summary>
        [HttpPost]
        public JsonResult SaveCCAssignedBudget(AssignCCBudget assingCCBudget)
        {
            string result = null;
            try
            {

                assingCCBudget.RoleId = Convert.ToInt32(Session["Roleid"]);
                assingCCBudget.Createdby = Session["Createdby"].ToString();
                // UID goes through ToString before Convert.ToInt32, so a missing UID throws
                // NullReferenceException and a non-numeric one throws FormatException; either
                // aborts the save.
                assingCCBudget.UID = Convert.ToInt32(Session["UID"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AssignCCBudget assignCCBudgetEntity = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AssignCCBudget();
                // Map returns a new entity, so the instance created on the line above is replaced
                // rather than filled.
                assignCCBudgetEntity = Mapper.Map<AssignCCBudget, TalvaroLocalApplication.BusinessLayer.DomainEntities.AssignCCBudget>(assingCCBudget);
                result = _accountsBusiness.SaveCCAssignedBudget(assignCCBudgetEntity);

            }
            catch (Exception ex)
            {
                // The exception is rethrown to MVC's error handling, so the JSON below is sent
                // only when the save call returns.
                throw ex;
            }
            // The business result is wrapped as Data so callers read the outcome from that
            // property. AllowGet changes nothing while the action is POST-only.
            return Json(new
            {
                Data = result,

            }, JsonRequestBehavior.AllowGet);
        }


        //Get Details On CCId
        [HttpPost]
        public JsonResult GetCCDetailsbyID(string CcCode)
        {
            // Looks up by the CC code string and returns a list mapped to CostCenterType rows.
            var CommonresultEntityAPI = _accountsBusiness.GetCCDetailsbyID(CcCode);
            var CommonresultEntity = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenterType>, List<CostCenterType>>(CommonresultEntityAPI);
            return Json(CommonresultEntity);
        }
        /// <summary>
        /// CcTypeID is a non-nullable int, so a post without it fails at binding before the
        /// business layer is called.
        /// </summary>
        [HttpPost]
        public JsonResult GetBudgetDCADetails(int CcTypeID)
        {
            var CommonresultEntityAPI = _accountsBusiness.GetBudgetDCADetails(CcTypeID);
            var CommonresultEntity = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BasicDCADetails>, List<BasicDCADetails>>(CommonresultEntityAPI);
            return Json(CommonresultEntity);
        }

        /// <summary>
        /// Fills the assign-DCA partial with the budget cost centers and the CC financial years.
        /// Both lists are used as returned, with no placeholder row added, unlike AssignCCBudget.
        /// </summary>
        public ActionResult AssignDCABudget()
        {
            List<LanroMex.Models.CCDetails> budgerCClist = new List<LanroMex.Models.CCDetails>();
            AssignDCABudget dcaBudgetDetail = new AssignDCABudget();

            var _budgerCClistAPI = _accountsBusiness.GetBudgetCostCenters();
            var _costCentersList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCDetails>, List<LanroMex.Models.CCDetails>>(_budgerCClistAPI);
            dcaBudgetDetail.budgerCClist = _costCentersList;


            var budgetYearAPI = _accountsBusiness.GetCCFinancialYear();
            var budgetYear = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_FinancialYear>, List<LanroMex.Models.CC_FinancialYear>>(budgetYearAPI);
            dcaBudgetDetail.budgetYear = budgetYear;

            return PartialView("AssignDCABudget", dcaBudgetDetail);
        }

        #region GetBudgetCostCenters
        /// <summary>
        /// Returns as JSON the same GetBudgetCostCenters list that AssignDCABudget puts into its
        /// model.
        /// </summary>
        [HttpPost]
        public JsonResult GetBudgetCCDetails()
        {
            var CommonresultEntityAPI = _accountsBusiness.GetBudgetCostCenters();
            var CommonresultEntity = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCDetails>, List<CCDetails>>(CommonresultEntityAPI);
            return Json(CommonresultEntity);
        }

        #endregion

        /// <summary>
        /// Maps the posted DCABudgetDetails straight to the entity and saves it. No Session values
        /// are added here, so creator and role come only from the posted fields; SaveDCABudget
        /// reaches the same business method with them taken from Session.
        /// </summary>
        [HttpPost]
        public JsonResult SaveDCAAssignedBudget(DCABudgetDetails assignDCABudget)
        {
            string result = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.DCABudgetDetails assignDCABudgetEntity = new TalvaroLocalApplication.BusinessLayer.DomainEntities.DCABudgetDetails();
                assignDCABudgetEntity = Mapper.Map<DCABudgetDetails, TalvaroLocalApplication.BusinessLayer.DomainEntities.DCABudgetDetails>(assignDCABudget);
                result = _accountsBusiness.SaveDCAAssignedBudget(assignDCABudgetEntity);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new
            {
                Data = result,

            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds DCABudgetDetails from separate form fields instead of a bound model, then calls
        /// the same SaveDCAAssignedBudget. DcaAmounts stays a string, while OldBudgetAmount is a
        /// decimal, so a post without a parsable OldBudgetAmount fails at binding.
        /// </summary>
        [HttpPost]
        public JsonResult SaveDCABudget(string DCACode, string CCCode, string DcaAmounts, string FYyear, string Remarks, string Action, decimal OldBudgetAmount, string CreatedBy)
        {
            DCABudgetDetails dcaBudgetDetail = new DCABudgetDetails();
            dcaBudgetDetail.DCACode = DCACode;
            dcaBudgetDetail.CCCode = CCCode;
            dcaBudgetDetail.DcaAmounts = DcaAmounts;
            dcaBudgetDetail.FYyear = FYyear;
            dcaBudgetDetail.Remarks = Remarks;
            dcaBudgetDetail.Action = Action;
            dcaBudgetDetail.OldBudgetAmount = OldBudgetAmount;
            // The creator is taken from Session, so the CreatedBy argument does not reach the
            // saved record; the role id also comes from Session and is 0 if absent.
            dcaBudgetDetail.CreatedBy = Session["Createdby"].ToString();
            dcaBudgetDetail.RoleId = Convert.ToInt32(Session["Roleid"]);
            string result = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.DCABudgetDetails assignDCABudgetEntity = new TalvaroLocalApplication.BusinessLayer.DomainEntities.DCABudgetDetails();
                assignDCABudgetEntity = Mapper.Map<DCABudgetDetails, TalvaroLocalApplication.BusinessLayer.DomainEntities.DCABudgetDetails>(dcaBudgetDetail);
                result = _accountsBusiness.SaveDCAAssignedBudget(assignDCABudgetEntity);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new
            {
                Data = result,

            }, JsonRequestBehavior.AllowGet);
        }


        #region AmendCCBudget

        /// <summary>
        /// Copies role id and creator from Session onto the model, then maps and saves a CC budget
        /// amendment, returning the business layer's string in Data.
        /// </summary>
        [HttpPost]
        public JsonResult SaveCCAmendBudget(AmendCCBudget amendCCBudget)
        {
            string result = "false";
            try
            {
                amendCCBudget.RoleId = Convert.ToInt32(Session["Roleid"]);
                amendCCBudget.CreatedBy = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendCCBudget amendCCBudgetEntity = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendCCBudget();
                amendCCBudgetEntity = Mapper.Map<AmendCCBudget, TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendCCBudget>(amendCCBudget);
                result = _accountsBusiness.SaveCCAmendBudget(amendCCBudgetEntity);
                

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new
            {
                Data = result,

            }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns GetBudgetAssignedCC rows mapped to CCDetails; GetBudgetAssignedCCByID below
        /// narrows the same row type to one CC code and year.
        /// </summary>
        [HttpPost]
        public JsonResult GetBudgetAssignedCC()
        {
            var CommonresultEntityAPI = _accountsBusiness.GetBudgetAssignedCC();
            var CommonresultEntity = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCDetails>, List<CCDetails>>(CommonresultEntityAPI);
            return Json(CommonresultEntity);
        }
        #endregion
        #region Amend DCA Budget
        [HttpPost]
        public JsonResult GetBudgetAssignedCCByID(string CCCode, string Year)
        {
            var CommonresultEntityAPI = _accountsBusiness.GetBudgetAssignedCCByID(CCCode, Year);
            var CommonresultEntity = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCDetails>, List<CCDetails>>(CommonresultEntityAPI);
            return Json(CommonresultEntity);
        }
        /// <summary>
        /// Only the role id is copied from Session here, so the creator is whatever the client
        /// posted; MultipleDCAAmend copies both.
        /// </summary>
        [HttpPost]
        public JsonResult SaveSingleDCAAmendBudget(AmendDCABudget amendDcaBudget)
        {
            string result = null;
            try
            {
                amendDcaBudget.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget amendDCABudgetEntity = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget();
                amendDCABudgetEntity = Mapper.Map<AmendDCABudget, TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget>(amendDcaBudget);
                result = _accountsBusiness.SaveSingleDCAAmendBudget(amendDCABudgetEntity);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new
            {
                Data = result,

            }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Has no HttpPost attribute, so it answers GET as well as POST, and AllowGet lets the JSON
        /// go back to a GET. It returns a bool rather than a string and copies no Session values.
        /// </summary>
        public JsonResult AmendDCABudgetTemp(AmendDCABudget amendDcaBudget)
        {
            bool Result = false;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget amendDCABudgetEntity = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget();
                amendDCABudgetEntity = Mapper.Map<AmendDCABudget, TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget>(amendDcaBudget);
                Result = _accountsBusiness.AmendDCABudgetTemp(amendDCABudgetEntity);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new
            {
                Data = Result,

            }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns amended DCA rows for one CC code, mapped back to the AmendDCABudget model that
        /// the amend, temp and delete actions bind from posts.
        /// </summary>
        [HttpPost]
        public JsonResult GetAmendedDCA(string CCcode)
        {
            var CommonresultEntityAPI = _accountsBusiness.GetAmendedDCA(CCcode);
            var CommonresultEntity = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget>, List<AmendDCABudget>>(CommonresultEntityAPI);
            return Json(CommonresultEntity);
        }

        /// <summary>
        /// Passes the whole mapped model to the delete; which fields identify the row is up to the
        /// business layer. Data holds the bool result.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteDCAAmendBudget(AmendDCABudget amendDcaBudget)
        {
            bool Result = false;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget amendDCABudgetEntity = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget();
                amendDCABudgetEntity = Mapper.Map<AmendDCABudget, TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget>(amendDcaBudget);
                Result = _accountsBusiness.DeleteDCAAmendBudget(amendDCABudgetEntity);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new
            {
                Data = Result,

            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Like AmendDCABudgetTemp it has no HttpPost attribute and accepts GET. It copies both
        /// role id and creator from Session before mapping and returns the business layer's string
        /// result.
        /// </summary>
        public JsonResult MultipleDCAAmend(AmendDCABudget amendDcaBudget)
        {
            string result = null;
            try
            {
                amendDcaBudget.RoleId = Convert.ToInt32(Session["Roleid"]);
                amendDcaBudget.CreatedBy = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget amendDCABudgetEntity = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget();
                amendDCABudgetEntity = Mapper.Map<AmendDCABudget, TalvaroLocalApplication.BusinessLayer.DomainEntities.AmendDCABudget>(amendDcaBudget);
                result = _accountsBusiness.MultipleDCAAmend(amendDCABudgetEntity);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new
            {
                Data = result,

            }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region GetDCAFromAssignedCC
        /// <summary>
        /// Filters by CC code, CC type, sub type and financial year, all passed as strings, and
        /// maps the rows to the DCA model.
        /// </summary>
        [HttpPost]
        public JsonResult GetUnAmendedDCAByCCID(string CCCode, string CCtype, string SubType, string FnYear)
        {
            var CommonresultEntityAPI = _accountsBusiness.GetUnAmendedDCAByCCID(CCCode, CCtype, SubType, FnYear);
            var CommonresultEntity = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<DCA>>(CommonresultEntityAPI);
            return Json(CommonresultEntity);
        }
        #endregion

        #region Assign DCA Budget from the amendment screen

        /// <summary>
        /// Role id is copied to the model before mapping, but the creator is set on the entity
        /// after mapping. Moving the Createdby line above the Map call would set it on an object
        /// that Map then replaces.
        /// </summary>
        [HttpPost]
        public JsonResult AssignDCABudgetFromAmendment(AssignDCABudget assignDCABudget)
        {
            string result = null;
            try
            {
                assignDCABudget.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AssignDCABudget assignDCABudgetEntity = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AssignDCABudget();
                assignDCABudgetEntity = Mapper.Map<AssignDCABudget, TalvaroLocalApplication.BusinessLayer.DomainEntities.AssignDCABudget>(assignDCABudget);
                assignDCABudgetEntity.CreatedBy = Session["Createdby"].ToString();
                result = _accountsBusiness.AssignDCABudgetFromAmendment(assignDCABudgetEntity);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new
            {
                Data = result,

            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Uses GetCostCenterTypes, a different business method from GetCCTypes, though both map to
        /// CCTypes. AmendCCBudget and AmendDCABudget fill their type lists from this method.
        /// </summary>
        [HttpPost]
        public JsonResult GetCostCenterTypes()
        {
            var CommonresultEntityAPI = _accountsBusiness.GetCostCenterTypes();
            var CommonresultEntity = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<CCTypes>>(CommonresultEntityAPI);
            return Json(CommonresultEntity);
        }

        /// <summary>
        /// CCtypeId is an int here, while GetCostCenters takes the type as a string; a post without
        /// it fails at binding.
        /// </summary>
        [HttpPost]
        public JsonResult GetBudgetAssignedCCByCCType(int CCtypeId, string SubType, string FnYear)
        {
            var CommonresultEntityAPI = _accountsBusiness.GetBudgetAssignedCCByCCType(CCtypeId, SubType, FnYear);
            var CommonresultEntity = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<CostCenter>>(CommonresultEntityAPI);
            return Json(CommonresultEntity);
        }


        /// <summary>
        /// Loads CC types, sub types and all financial years for the amend-CC partial. Unlike
        /// AssignCCBudget, sub types are loaded up front, and the years come from
        /// GetAllFinancialYears as the Years type.
        /// </summary>
        public ActionResult AmendCCBudget()
        {
            AmendCCBudget amendCCBudget = new AmendCCBudget();
            #region CCTypes
            //CC API Call
            var CCTypeResult = _accountsBusiness.GetCostCenterTypes();
            var CCTypes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<CCTypes>>(CCTypeResult);
            amendCCBudget.CCTypesList = CCTypes;
            #endregion

            #region CCSubTypes
            var SubTypeResult = _accountsBusiness.GetCostCenterSubTypes();
            var SubTypes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_SubTypes>, List<CC_SubTypes>>(SubTypeResult);
            amendCCBudget.SubTypesList = SubTypes;
            #endregion

            #region FYears
            var FnYearsResult = _accountsBusiness.GetAllFinancialYears();
            var FnYearsTypes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Years>, List<Years>>(FnYearsResult);
            amendCCBudget.FnyearsList = FnYearsTypes;
            #endregion

            return PartialView("AmendCCBudget", amendCCBudget);
        }

        /// <summary>
        /// Fills the same three lists as AmendCCBudget, in the same order, into an AmendDCABudget
        /// model, the type the amend save actions also bind from posts.
        /// </summary>
        public ActionResult AmendDCABudget()
        {
            AmendDCABudget amendDCABudget = new AmendDCABudget();
            //CC API Call
            var CCTypeResult = _accountsBusiness.GetCostCenterTypes();
            var CCTypes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<CCTypes>>(CCTypeResult);
            amendDCABudget.CCTypesList = CCTypes;


            var SubTypeResult = _accountsBusiness.GetCostCenterSubTypes();
            var SubTypes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_SubTypes>, List<CC_SubTypes>>(SubTypeResult);
            amendDCABudget.SubTypesList = SubTypes;


            var FnYearsResult = _accountsBusiness.GetAllFinancialYears();
            var FnYearsTypes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Years>, List<Years>>(FnYearsResult);
            amendDCABudget.FnyearsList = FnYearsTypes;
            return PartialView("AmendDCABudget", amendDCABudget);

        }
        #endregion

        /// <summary>
        /// Plain view action with no model; like Index and CreateDCABudget, it makes no business
        /// call.
        /// </summary>
        public ActionResult CreateCCBudget()
        {
            return View();
        }

        public ActionResult CreateDCABudget()
        {
            return View();
        }
    }
}
