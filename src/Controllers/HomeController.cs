using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.IO;
using System.Web.Script.Serialization;

using System.Runtime.Caching;

using TalvaroLocalApplication.BusinessLayer;
using TalvaroLocalApplication.BusinessLayer.Interfaces;

using TalvaroTestApplication.Utilities;
using LanroMex.Models;
using LanroMex.Notifications;
using AutoMapper;
using Newtonsoft.Json;
using iTextSharp.text;
using System.Net.Mail;
using iTextSharp.text.pdf;
using iTextSharp.text.html.simpleparser;
using System.Data;

namespace LanroMex.Controllers
{
    /// <summary>
    /// The class-level filter attribute applies to every action below, JSON endpoints included.
    /// Actions run with whatever session the request carries. Session values are read as objects:
    /// Convert.ToInt32(Session[...]) yields 0 for a missing key, but Session[...].ToString() throws
    /// NullReferenceException, so the two styles fail differently when the session is empty.
    /// </summary>
    [CustomAuthenticationFilter]
    public class HomeController : Controller
    {
        #region Private Variables
        /// <summary>
        /// Logger passed into the business layer and also used directly by a few actions to record
        /// exceptions before they are rethrown.
        /// </summary>
        private TalvaroTestApplication.Utilities.INLogHelper _logHelper;
        /// <summary>
        /// Only data source for this controller; every lookup, save, update and close goes through
        /// this object.
        /// </summary>
        private IAccountsBusinessLayer _accountsBusiness;
        /// <summary>
        /// Prefix for the location string handed to LogException, so a failure in SaveDCA is logged
        /// under "Accounts Controller SaveDCA". Because it is static readonly, all instances share
        /// it.
        /// </summary>
        private static readonly string _controller = "Accounts Controller ";
        #endregion
        // Cache for Application to avoid number of database calls
        private static String SYSTEM_ACCESS_CACHE_KEY = "SYSTEM_ACCESS_CACHE_KEY";
        private static int CACHE_TIME = 1;

        #region Constructor
        /// <summary>
        /// MVC creates a controller per request, so each request builds its own logger and
        /// business-layer object, and the business layer shares this instance's logger.
        /// </summary>
        public HomeController()
        {
            _logHelper = new NLogHelper();
            _accountsBusiness = new AccountsBusinessLayer(_logHelper);
        }
        #endregion

        #region Common Views
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult About()
        {
            // ViewBag.Message is read by the About view; changing the text here changes only that
            // page.
            ViewBag.Message = "Your application description page.";
            return View();
        }

        public ActionResult Contact()
        {
            // Same ViewBag convention as About, for the Contact view.
            ViewBag.Message = "Your contact page.";

            return View();
        }
        public ActionResult TalvaroHome()
        {
            return View();
        }
        public ActionResult Error()
        {
            return View();
        }
        #endregion

        #region JournalEntries Business Setup
        /// <summary>
        /// Builds the journal-entry setup page: it asks the business layer for the workflow status
        /// of a fixed set of operation ids, filtered by the caller's role, and passes the role id
        /// to the view.
        /// </summary>
        public ActionResult BasicBusinessInfoSetup()
        {
            BasicBusinessInfoSetup basicbusinessinfosetup = new BasicBusinessInfoSetup();
            List<MasterWorkFlowStatus> Statuslist = new List<MasterWorkFlowStatus>();
            // Integer-plus-string concatenation gives the comma-separated text "102,192,196",
            // which is the shape GetMasterWorkFlowStatus takes for its operations argument.
            string Operations = 102 + "," + 192 + "," + 196;
            // Convert.ToInt32 on a missing session value returns 0 rather than throwing, so a
            // request with no Roleid asks for role 0's statuses.
            int RoleId = Convert.ToInt32(Session["Roleid"]);
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterWorkFlowStatus> Eslist = _accountsBusiness.GetMasterWorkFlowStatus(Operations, RoleId);
            // AutoMapper's static Mapper needs a configured map for each domain/view-model pair;
            // Map throws for a pair with no map. The same holds for every Map call in this
            // controller.
            Statuslist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterWorkFlowStatus>, List<LanroMex.Models.MasterWorkFlowStatus>>(Eslist);
            basicbusinessinfosetup.Statuslist = Statuslist;
            basicbusinessinfosetup.Roleid = RoleId;
            return View(basicbusinessinfosetup);
        }
        #endregion

        #region Add Business Firm Info
        /// <summary>
        /// Fills the firm info form with two lookup lists, functional areas and regions, each
        /// fetched and mapped separately. The form posts to SaveFirmInfo.
        /// </summary>
        public ActionResult BasicBusinessInfo()
        {

            BasicFirmInfo basicFirmInfo = new BasicFirmInfo();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.firmFunctionalAreas> functionalareaslist = _accountsBusiness.GetFirmFunctionalAreas();
            List<firmFunctionalAreas> firmfunctionalareaslist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.firmFunctionalAreas>, List<LanroMex.Models.firmFunctionalAreas>>(functionalareaslist);
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.firmRegions> frimRegionslist = _accountsBusiness.GetFirmRegions();
            List<firmRegions> firmRegionslist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.firmRegions>, List<LanroMex.Models.firmRegions>>(frimRegionslist);
            basicFirmInfo.firmFunctionalAreasList = firmfunctionalareaslist;
            basicFirmInfo.firmRegionsList = firmRegionslist;
            return View(basicFirmInfo);
        }
        #endregion 

        #region Approval Hierarchy Setup
        public ActionResult BusinessInfoRolesDesign()
        {
            return View();
        }
        public ActionResult BusinessInfoApprovalHierarchy()
        {
            return View();
        }

        /// <summary>
        /// Prepares the new approval hierarchy form with every user role and every master operation
        /// as choices. The form posts to SaveApprovalHierarchy.
        /// </summary>
        public ActionResult AddNewHierarchy()
        {
            BusinessApprovalHierarchy ApprovalHierarchy = new BusinessApprovalHierarchy();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRoles> Eslist = _accountsBusiness.GetAllUserRoles();
            List<UserRoles> Rolelist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRoles>, List<LanroMex.Models.UserRoles>>(Eslist);
            ApprovalHierarchy.RoleList = Rolelist;
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterOperations> MOEslist = _accountsBusiness.GetAllMasterOperations();
            List<MasterOperations> MOlist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterOperations>, List<LanroMex.Models.MasterOperations>>(MOEslist);
            ApprovalHierarchy.MasterOperationList = MOlist;
            return View(ApprovalHierarchy);
        }

        /// <summary>
        /// Model binding fills objWFL from the request and the action passes it straight to the
        /// view. No data is loaded, so the view shows only what the caller sent.
        /// </summary>
        public ActionResult UpdateHierarchy(WorkFlowLevels objWFL)
        {
            return View(objWFL);
        }

        /// <summary>
        /// POST-only JSON endpoint. It maps and returns the full GetAllMasterOperations result,
        /// with no further filtering in this action.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetMasterOperationNotInWorkFlow()
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterOperations> Eslist = _accountsBusiness.GetAllMasterOperations();
            List<MasterOperations> MOlist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterOperations>, List<LanroMex.Models.MasterOperations>>(Eslist);
            // Json without JsonRequestBehavior keeps MVC's default DenyGet, so a GET to this
            // endpoint throws InvalidOperationException. Here that matches the POST-only
            // attribute. The same applies to the other bare Json(...) returns below.
            return Json(MOlist);
        }

        /// <summary>
        /// Returns every user role as JSON for client-side dropdowns. GetUserRoles further down is
        /// a separate call that returns another entity type.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetAllUserRoles()
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRoles> Eslist = _accountsBusiness.GetAllUserRoles();
            List<UserRoles> Rolelist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRoles>, List<LanroMex.Models.UserRoles>>(Eslist);
            return Json(Rolelist);
        }

        /// <summary>
        /// The operations list comes from the workflow master operations. The role list, however,
        /// is built inline rather than loaded.
        /// </summary>
        public ActionResult BusinessInfoRoleOperations()
        {
            RoleOperationPermission roleOperationPermission = new RoleOperationPermission();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterOperations> roleOperations = _accountsBusiness.GetWorkFlowMasterOperations();
            List<MasterOperations> rolemasteroperations = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterOperations>, List<LanroMex.Models.MasterOperations>>(roleOperations);
            roleOperationPermission.RoleOperationList = rolemasteroperations;
            // Five fixed role id/description pairs. A role added in the database shows up on this
            // page only after it is added here too.
            roleOperationPermission.RoleList = new List<UserRoles>() { new UserRoles { RoleID = 100, RoleDescription = "Super Admin" }, new UserRoles { RoleID = 102, RoleDescription = "Chief Director" }, new UserRoles { RoleID = 104, RoleDescription = "Sales Manager" }, new UserRoles { RoleID = 106, RoleDescription = "Office Staff" }, new UserRoles { RoleID = 108, RoleDescription = "HR Manager" } };
            return View(roleOperationPermission);
        }

        /// <summary>
        /// Full view listing every workflow level. An empty result reaches the view as an empty
        /// list, because the list is replaced by the mapped result.
        /// </summary>
        public ActionResult ViewWorkFlowLevelGrid()
        {
            List<WorkFlowLevels> wfllst = new List<WorkFlowLevels>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.WorkFlowLevels> Eslist = _accountsBusiness.GetAllWorkFlowLevels();
            wfllst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.WorkFlowLevels>, List<LanroMex.Models.WorkFlowLevels>>(Eslist);

            return View(wfllst);
        }

        /// <summary>
        /// Returns one WorkflowDetails object, not a list, for the given master operation id.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetRoleOperationRoles(int Masterid)
        {
            TalvaroLocalApplication.BusinessLayer.DomainEntities.WorkflowDetails Eslist = _accountsBusiness.GetRoleOperationRoles(Masterid);
            WorkflowDetails list = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.WorkflowDetails, LanroMex.Models.WorkflowDetails>(Eslist);
            return Json(list);
        }

        /// <summary>
        /// Pending verification rows filtered by three keys at once: role, master operation and
        /// level number.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetVerificationPendingForRole(int Roleid, int Masterid, int Levelno)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.VerificationPending> Eslist = _accountsBusiness.GetVerificationPendingForRole(Roleid, Masterid, Levelno);
            List<VerificationPending> list = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.VerificationPending>, List<LanroMex.Models.VerificationPending>>(Eslist);
            return Json(list);
        }

        /// <summary>
        /// Same pending-verification shape as the role-filtered call above, filtered only by master
        /// operation.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetVerificationPendingForMasterid(int Masterid)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.VerificationPending> Eslist = _accountsBusiness.GetVerificationPendingForMasterid(Masterid);
            List<VerificationPending> list = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.VerificationPending>, List<LanroMex.Models.VerificationPending>>(Eslist);
            return Json(list);
        }

        /// <summary>
        /// Same GetWorkFlowMasterOperations source as BusinessInfoRoleOperations, returned as JSON
        /// for the permissions screen.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetWorkflowsforPermissions()
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterOperations> Eslist = _accountsBusiness.GetWorkFlowMasterOperations();
            List<MasterOperations> workflowList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterOperations>, List<LanroMex.Models.MasterOperations>>(Eslist);
            return Json(workflowList);
        }
        #endregion

        #region Add New Users
        public ActionResult AddBusinessUsers()
        {
            return View();
        }
        #endregion

        #region Add Cost Center
        /// <summary>
        /// Builds the new cost center form from seven lookups: cost center types, NPCC branch
        /// types, sub-types, states, regions/groups and store types. Types come from
        /// GetCostCenterTypesnew here, while the edit and approval screens use GetCostCenterTypes.
        /// </summary>
        public ActionResult AddCostCenter()
        {
            AddCostCenter addCostCenter = new AddCostCenter();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes> cctypelst = _accountsBusiness.GetCostCenterTypesnew();
            List<CCTypes> cctypeslist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<LanroMex.Models.CCTypes>>(cctypelst);
            addCostCenter.CCTypesList = cctypeslist;
            ////  list of npcc branch types
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NPCCOfficetype> lstnpcctype = _accountsBusiness.GetNPCCCostCenterBranchTypes();
            List<NPCCOfficetype> npcctypes = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NPCCOfficetype>, List<LanroMex.Models.NPCCOfficetype>>(lstnpcctype);
            addCostCenter.NPCCTypesList = npcctypes;
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_SubTypes> subtyplst = _accountsBusiness.GetCostCenterSubTypes();
            List<CC_SubTypes> subtypeslist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_SubTypes>, List<LanroMex.Models.CC_SubTypes>>(subtyplst);
            addCostCenter.SubTypesList = subtypeslist;
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State> statelist = _accountsBusiness.GetStatesList();
            List<State> Statelst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<LanroMex.Models.State>>(statelist);
            addCostCenter.StatesList = Statelst;
            TalvaroLocalApplication.BusinessLayer.DomainEntities.FirmRegionDetails firmregiondetails = _accountsBusiness.GetGroupRegions();
            FirmRegionDetails Firmregiondetails = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.FirmRegionDetails, LanroMex.Models.FirmRegionDetails>(firmregiondetails);
            // The flag is copied unconditionally, but GroupsList is set only when regions exist.
            // Otherwise GroupsList keeps whatever the AddCostCenter constructor leaves there.
            addCostCenter.isRegionExist = Firmregiondetails.isRegionExist;
            if (Firmregiondetails.isRegionExist)
            {
                addCostCenter.GroupsList = Firmregiondetails.Groups;
            }
            //  list of storetypes
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.StoreTypes> lststoretypes = _accountsBusiness.GetCCStoreTypes();
            List<StoreTypes> storetypes = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.StoreTypes>, List<LanroMex.Models.StoreTypes>>(lststoretypes);
            // This list feeds the store-type dropdown. Edit and approval screens add a
            // CentralStore entry to it when the record already uses that type.
            addCostCenter.NPStoreTypesList = storetypes;
            return View(addCostCenter);
        }

        /// <summary>
        /// Loads the cost center by id, then attaches the same lookup lists as the add form, apart
        /// from NPCC types. The lists must be assigned after the mapping, because the mapped object
        /// replaces the model instance.
        /// </summary>
        public ActionResult EditCostCenter(int CCid)
        {
            AddCostCenter addCostCenter = new AddCostCenter();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter newCostCenter = _accountsBusiness.GetCCDetailsForGridbyId(CCid);
            AddCostCenter addCosCenter = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter, LanroMex.Models.AddCostCenter>(newCostCenter);
            // The instance built at the top of the method is discarded here; everything after this
            // point writes onto the mapped record.
            addCostCenter = addCosCenter;
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes> cctypelst = _accountsBusiness.GetCostCenterTypes();
            List<CCTypes> cctypeslist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<LanroMex.Models.CCTypes>>(cctypelst);
            addCostCenter.CCTypesList = cctypeslist;
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_SubTypes> subtyplst = _accountsBusiness.GetCostCenterSubTypes();
            List<CC_SubTypes> subtypeslist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_SubTypes>, List<LanroMex.Models.CC_SubTypes>>(subtyplst);
            addCostCenter.SubTypesList = subtypeslist;
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State> statelist = _accountsBusiness.GetStatesList();
            List<State> Statelst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<LanroMex.Models.State>>(statelist);
            addCostCenter.StatesList = Statelst;

            TalvaroLocalApplication.BusinessLayer.DomainEntities.FirmRegionDetails firmregiondetails = _accountsBusiness.GetGroupRegions();
            FirmRegionDetails Firmregiondetails = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.FirmRegionDetails, LanroMex.Models.FirmRegionDetails>(firmregiondetails);
            // Group lists follow the same rule as on the add form: they are filled only when the
            // firm has regions.
            addCostCenter.isRegionExist = Firmregiondetails.isRegionExist;
            if (Firmregiondetails.isRegionExist)
            {
                addCostCenter.GroupsList = Firmregiondetails.Groups;
            }

            // list of storetypes
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.StoreTypes> lststoretypes = _accountsBusiness.GetCCStoreTypes();
            List<StoreTypes> storetypes = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.StoreTypes>, List<LanroMex.Models.StoreTypes>>(lststoretypes);
            addCostCenter.NPStoreTypesList = storetypes;

            //          passing store type if central store because we removed central store from drop down list for new costcenter
            if (addCostCenter.StoreType == "CentralStore")
            {
                // The check is an exact, case-sensitive string match. The added option lets the
                // dropdown show the record's current value; its Value and TypeName are both
                // "CentralStore".
                addCostCenter.NPStoreTypesList.Add(new StoreTypes() { Value = "CentralStore", TypeName = "CentralStore" });
            }

            return View(addCostCenter);
        }

        /// <summary>
        /// Loads the cost center awaiting approval by code for the current user and renders it in
        /// the EditCostCenter view. Session["UID"].ToString() throws if UID is missing, unlike the
        /// Convert.ToInt32 reads elsewhere.
        /// </summary>
        public ActionResult UpdateApprovalCostCenter(string CCCode)
        {
            AddCostCenter addCostCenter = new AddCostCenter();
            int uid = Convert.ToInt32(Session["UID"].ToString());
            TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter newCostCenter = _accountsBusiness.GetApprovalCCbyCC(CCCode, uid);
            //  structuring costcenter bt autmapper
            addCostCenter = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter, LanroMex.Models.AddCostCenter>(newCostCenter);
            // structuring costcenter types
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes> cctypelst = _accountsBusiness.GetCostCenterTypes();
            List<CCTypes> cctypeslist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<LanroMex.Models.CCTypes>>(cctypelst);
            addCostCenter.CCTypesList = cctypeslist;
            // plant,depot sub types
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_SubTypes> subtyplst = _accountsBusiness.GetCostCenterSubTypes();
            List<CC_SubTypes> subtypeslist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_SubTypes>, List<LanroMex.Models.CC_SubTypes>>(subtyplst);
            addCostCenter.SubTypesList = subtypeslist;
            //  states
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State> statelist = _accountsBusiness.GetStatesList();
            List<State> Statelst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<LanroMex.Models.State>>(statelist);
            addCostCenter.StatesList = Statelst;
            // Set after the mapping, so it overrides any status the record carried. The view
            // therefore always receives "000" from this action.
            addCostCenter.status = "000";
            //  regions
            TalvaroLocalApplication.BusinessLayer.DomainEntities.FirmRegionDetails firmregiondetails = _accountsBusiness.GetGroupRegions();
            FirmRegionDetails Firmregiondetails = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.FirmRegionDetails, LanroMex.Models.FirmRegionDetails>(firmregiondetails);
            addCostCenter.isRegionExist = Firmregiondetails.isRegionExist;
            if (Firmregiondetails.isRegionExist)
            {
                addCostCenter.GroupsList = Firmregiondetails.Groups;
            }
            // list of storetypes
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.StoreTypes> lststoretypes = _accountsBusiness.GetCCStoreTypes();
            List<StoreTypes> storetypes = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.StoreTypes>, List<LanroMex.Models.StoreTypes>>(lststoretypes);
            addCostCenter.NPStoreTypesList = storetypes;
            //      passing store type if central store because we removed central store from drop down list for new costcenter
            if (addCostCenter.StoreType == "CentralStore")
            {
                addCostCenter.NPStoreTypesList.Add(new StoreTypes() { Value = "CentralStore", TypeName = "CentralStore" });
            }

            // Reuses the edit view by name. Any field that view needs must be set by both this
            // action and EditCostCenter.
            return View("EditCostCenter", addCostCenter);
        }
        /// <summary>
        /// Existence check that adds the stored prefix before querying. A caller sending "03" is
        /// checked as "CC-03", so clients must send the bare suffix.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult CheckCCCodeExist(string CCCode)
        {
            string ccCode = "CC-" + CCCode;
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCDetails> lst = _accountsBusiness.CheckCCCodeExist(ccCode);
            List<CCDetails> lstccdetails = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCDetails>, List<LanroMex.Models.CCDetails>>(lst);
            return Json(lstccdetails);
        }
        /// <summary>
        /// JSON counterpart of the lookup EditCostCenter uses, returning one mapped cost center for
        /// the given id.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetCCDetailsForGridbyId(int CCid)
        {
            TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter Eslist = _accountsBusiness.GetCCDetailsForGridbyId(CCid);
            AddCostCenter Cclst = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter, LanroMex.Models.AddCostCenter>(Eslist);
            return Json(Cclst);
        }
        /// <summary>
        /// The cost center type string is passed alongside the id, so the extra details returned
        /// depend on which type the caller names.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetCCExtraDetailsbyId(int CCid, string cctype)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter> Eslist = _accountsBusiness.GetCCExtraDetailsbyId(CCid, cctype);
            List<AddCostCenter> Cclst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter>, List<LanroMex.Models.AddCostCenter>>(Eslist);
            return Json(Cclst);
        }

        /// <summary>
        /// Partial view for the cost center grid. Mapping runs only when the list has rows; an
        /// empty result leaves the empty list built above. Any() throws ArgumentNullException if
        /// the business layer returns null.
        /// </summary>
        public ActionResult ViewCostCentersGrid()
        {
            List<AddCostCenter> dtCC = new List<AddCostCenter>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter> Eslist = _accountsBusiness.GetCostCenterDetails();
            if (Eslist.Any())
            {
                dtCC = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter>, List<LanroMex.Models.AddCostCenter>>(Eslist);
            }
            return PartialView("ViewCostCentersGrid", dtCC);
        }
        /// <summary>
        /// The role id is written onto the view model before mapping, so the mapped domain entity
        /// carries it to SaveNewCostCenter. The business layer's string result comes back as {
        /// Status }.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewCostCenter(AddCostCenter newCostCenter)
        {
            string Result = null;
            try
            {
                newCostCenter.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter newCost = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter();
                newCost = AutoMapper.Mapper.Map<LanroMex.Models.AddCostCenter, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter>(newCostCenter);
                Result = _accountsBusiness.SaveNewCostCenter(newCost);
            }
            catch (Exception ex)
            {
                // Rethrowing hands the error to MVC's error handling, so the client gets an error
                // response instead of a Status object. The same catch-and-rethrow appears in every
                // save action below.
                throw ex;
            }

            // The client receives {"Status": result}, where result is the string from the business
            // layer or null if it returned none.
            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unlike the save, the update also needs Createdby in session; ToString throws
        /// NullReferenceException when it is missing, before anything is saved.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateCostCenter(AddCostCenter updateCostCenter)
        {
            string Result = null;
            try
            {
                updateCostCenter.Createdby = Session["Createdby"].ToString();
                updateCostCenter.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter newCost = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter();
                newCost = AutoMapper.Mapper.Map<LanroMex.Models.AddCostCenter, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter>(updateCostCenter);
                Result = _accountsBusiness.UpdateCostCenter(newCost);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Closes a cost center from the posted model alone. No session values are stamped on it,
        /// so the caller must supply every field CloseCostCenter reads.
        /// </summary>
        [HttpPost]
        public JsonResult CloseStatusForCostCenter(AddCostCenter closeCostCenter)
        {
            string Result = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter updateCost = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter();
                updateCost = AutoMapper.Mapper.Map<LanroMex.Models.AddCostCenter, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter>(closeCostCenter);
                Result = _accountsBusiness.CloseCostCenter(updateCost);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Status change with no session stamping. Result starts as "" rather than null, so a
        /// failed mapping cannot occur without an exception, and a normal call returns whatever
        /// UpdateCCStatus gives.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateCCStatus(AddCostCenter updateCostCenter)
        {
            string Result = "";
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter updateCost = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter();
                updateCost = AutoMapper.Mapper.Map<LanroMex.Models.AddCostCenter, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter>(updateCostCenter);
                Result = _accountsBusiness.UpdateCCStatus(updateCost);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region IT Codes
        /// <summary>
        /// Renders the new IT code form with an empty model; no lookups are needed.
        /// </summary>
        public ActionResult AddNewITCode()
        {
            ITCode ItCode = new ITCode();


            return View(ItCode);
        }
        /// <summary>
        /// Stamps role id and creator before mapping, the same order as the other save actions.
        /// </summary>
        [HttpPost]
        public JsonResult SaveITCode(ITCode itcode)
        {
            string Result = "";
            try
            {
                itcode.RoleId = Convert.ToInt32(Session["Roleid"]);
                itcode.CreatedBy = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode newItcode = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode();
                newItcode = AutoMapper.Mapper.Map<LanroMex.Models.ITCode, TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode>(itcode);
                Result = _accountsBusiness.SaveITCode(newItcode);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Partial grid of all IT codes, using the same empty-list rule as the cost center grid.
        /// </summary>
        public ActionResult ViewITCodesGrid()
        {
            List<ITCode> Itlst = new List<ITCode>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode> Eslist = _accountsBusiness.GetAllItCodeDetails();
            if (Eslist.Any())
            {
                Itlst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode>, List<LanroMex.Models.ITCode>>(Eslist);
            }
            return PartialView("ViewITCodesGrid", Itlst);
        }

        /// <summary>
        /// Returns the matching IT code rows. An empty list means the code is free.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult CheckITCodeExist(string Itcode)
        {

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode> Eslist = _accountsBusiness.CheckITCodeExist(Itcode);
            List<ITCode> list = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode>, List<LanroMex.Models.ITCode>>(Eslist);

            return Json(list);
            
        }

        /// <summary>
        /// The edit stamps only the role id; CreatedBy is whatever the client posts.
        /// </summary>
        [HttpPost]
        public JsonResult EditITCode(ITCode itcode)
        {
            string Result = "";
            try
            {
                itcode.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode newItcode = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode();
                newItcode = AutoMapper.Mapper.Map<LanroMex.Models.ITCode, TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode>(itcode);
                Result = _accountsBusiness.EditITCode(newItcode);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Client
        public ActionResult AddClient()
        {
            return View();
        }

        /// <summary>
        /// Partial grid of all clients, using the same empty-list rule as the other grids.
        /// </summary>
        public ActionResult ViewClientDetailsGrid()
        {
            List<AddClient> addclient = new List<AddClient>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient> Eslist = _accountsBusiness.GetAllClientDetails();
            if (Eslist.Any())
            {
                addclient = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient>, List<LanroMex.Models.AddClient>>(Eslist);
            }
            return PartialView("ViewClientDetailsGrid", addclient);
        }

        /// <summary>
        /// The two customer categories are fixed in code. Category is the value posted back, and
        /// CategoryName is the label shown.
        /// </summary>
        public ActionResult AddnewClient()
        {
            AddClient client = new AddClient();
            client.CategoryNameList = new List<CategoryList>() { new CategoryList { Category = "ServiceCustomer", CategoryName = "Service Customer" }, new CategoryList { Category = "TradingCustomer", CategoryName = "Trading Customer" } };

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State> Eslist = _accountsBusiness.GetStatesList();
            List<State> Statelist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<LanroMex.Models.State>>(Eslist);
            client.StatesList = Statelist;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NaturOfGroups> natureofgroups=  _accountsBusiness.GetNatureofGroups();
            List<NaturOfGroups> clientnaturofgroups = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NaturOfGroups>, List<LanroMex.Models.NaturOfGroups>>(natureofgroups);
            client.ClientNatureOfGroups = clientnaturofgroups;

            return PartialView("AddnewClient", client);
        }

        /// <summary>
        /// Update form with a dropdown of existing client codes and the state list. The client's
        /// details are fetched afterwards through GetClientDetailsbyCode.
        /// </summary>
        public ActionResult UpdateClient()
        {
            AddClient client = new AddClient();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Client> Eslist = _accountsBusiness.GetAllClients();
            List<Client> Clist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Client>, List<LanroMex.Models.Client>>(Eslist);
            client.ClientCodeList = Clist;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State> slist = _accountsBusiness.GetStatesList();
            List<State> Statelist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<LanroMex.Models.State>>(slist);
            client.StatesList = Statelist;

            return PartialView("UpdateClient", client);
        }

        /// <summary>
        /// Sub-client form, with nature-of-group and state lookups like the client form.
        /// </summary>
        public ActionResult AddNewSubClient()
        {
            AddSubClient subclient = new AddSubClient();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NaturOfGroups> Eslist = _accountsBusiness.GetNatureofGroups();
            List<NaturOfGroups> GroupsList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NaturOfGroups>, List<LanroMex.Models.NaturOfGroups>>(Eslist);
            subclient.SClientNatureOfGroups = GroupsList;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State> slist = _accountsBusiness.GetStatesList();
            List<State> Statelist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<LanroMex.Models.State>>(slist);
            subclient.StatesList = Statelist;

            return PartialView("AddNewSubClient", subclient);
        }

        /// <summary>
        /// Partial view with no model; its data comes from the JSON endpoints below.
        /// </summary>
        public ActionResult UpdateSubClient()
        {
            return PartialView("UpdateSubClient");
        }
        /// <summary>
        /// Lists the sub-clients under one client code.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetSubClientbyClientCode(string ClientCode)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubClient> Eslist = _accountsBusiness.GetSubClientbyClientCode(ClientCode);
            List<SubClient> Listclient = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubClient>, List<LanroMex.Models.SubClient>>(Eslist);
            return Json(Listclient);
        }

        [HttpPostAttribute]
        public JsonResult GetAllStates()
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State> Eslist = _accountsBusiness.GetStatesList();
            List<State> Statelist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<LanroMex.Models.State>>(Eslist);
            return Json(Statelist);
        }

        /// <summary>
        /// Returns Check rows for the client code. CheckSubClientbyClientCodebyRoleid below runs
        /// the same check scoped to the caller's role.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult CheckSubClientbyClientCode(string ClientCode)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Check> Eslist = _accountsBusiness.CheckSubClientbyClientCode(ClientCode);
            List<Check> CheckList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Check>, List<LanroMex.Models.Check>>(Eslist);
            return Json(CheckList);
        }

        /// <summary>
        /// Returns a list even though one code is asked for; callers read the rows from the array.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetClientDetailsbyCode(string clientcode)
        {

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient> Eslist = _accountsBusiness.GetClientDetailsbyCode(clientcode);
            List<AddClient> SClist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient>, List<LanroMex.Models.AddClient>>(Eslist);

            return Json(SClist);
        }

        /// <summary>
        /// Tax rows for one client code.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetTaxesForClient(string clientcode)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientTax> Eslist = _accountsBusiness.GetTaxesForClient(clientcode);
            List<ClientTax> clientTax = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientTax>, List<LanroMex.Models.ClientTax>>(Eslist);
            return Json(clientTax);
        }

        /// <summary>
        /// Stamps role id and creator, maps, then saves. The domain object created first is
        /// replaced by the mapping result.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewClientDetails(AddClient addClient)
        {
            string Result = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient client = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient();
                addClient.RoleId = Convert.ToInt32(Session["Roleid"]);
                addClient.Createdby= Session["Createdby"].ToString();
                client = AutoMapper.Mapper.Map<LanroMex.Models.AddClient, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient>(addClient);
                Result = _accountsBusiness.SaveNewClientDetails(client);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same stamping as the save, routed to UpdateClient.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateClientDetails(AddClient addClient)
        {
            string Result = null;
            try
            {
                addClient.Createdby = Session["Createdby"].ToString();
                addClient.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient client = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient();
                client = AutoMapper.Mapper.Map<LanroMex.Models.AddClient, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient>(addClient);
                Result = _accountsBusiness.UpdateClient(client);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Sub-client save with the same session stamping as clients.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewSubClient(AddSubClient addSubClient)
        {
            string Result = null;
            try
            {
                addSubClient.Createdby = Session["Createdby"].ToString();
                addSubClient.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient newSubClient = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient();
                newSubClient = AutoMapper.Mapper.Map<LanroMex.Models.AddSubClient, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient>(addSubClient);
                Result = _accountsBusiness.SaveNewSubClient(newSubClient);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Sub-client update; it mirrors SaveNewSubClient but calls UpdateSubClientDetails.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateSubClientDetails(AddSubClient addSubClient)
        {
            string Result = null;
            try
            {
                addSubClient.Createdby = Session["Createdby"].ToString();
                addSubClient.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient newSubClient = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient();
                newSubClient = AutoMapper.Mapper.Map<LanroMex.Models.AddSubClient, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient>(addSubClient);
                Result = _accountsBusiness.UpdateSubClientDetails(newSubClient);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unlike most posts here, this returns a boolean Status from DeleteClientGST, and it
        /// stamps no session values.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteClientGST( AddClient addClient)
        {
            bool Result = false;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient newSubClient = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient();
                newSubClient = AutoMapper.Mapper.Map<LanroMex.Models.AddClient, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient>(addClient);
                Result = _accountsBusiness.DeleteClientGST(newSubClient);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Add New Bank
        /// <summary>
        /// The three account types are fixed, and each uses the same text for value and
        /// description. The nature-of-group list comes from the same lookup the client form uses.
        /// </summary>
        public ActionResult AddBankDetails()
        {
            AddBankDetails bankdetails = new AddBankDetails();

            bankdetails.BankACTypesList = new List<AccountTypes>() { new AccountTypes { AcType = "Over Draft", AcType_Desc = "Over Draft" }, new AccountTypes { AcType = "Savings", AcType_Desc = "Savings" }, new AccountTypes { AcType = "Current", AcType_Desc = "Current" } };
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NaturOfGroups> natureofgroups = _accountsBusiness.GetNatureofGroups();
            List<NaturOfGroups> bankNatureOfGroups = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NaturOfGroups>, List<LanroMex.Models.NaturOfGroups>>(natureofgroups);
            bankdetails.BankNatureOfGroups = bankNatureOfGroups;
            return View(bankdetails);
        }
        /// <summary>
        /// Partial grid of all bank accounts, using the same empty-list rule as the other grids.
        /// </summary>
        public ActionResult ViewBankGrid()
        {
            List<AddBankDetails> Bnklst = new List<AddBankDetails>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails> Eslist = _accountsBusiness.GetAllBankDetails();
            if (Eslist.Any())
            {
                Bnklst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails>, List<LanroMex.Models.AddBankDetails>>(Eslist);
            }
            return PartialView("ViewBankGrid", Bnklst);
        }
        /// <summary>
        /// Saves a new bank record after stamping role id and creator from session.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewBankDetails(AddBankDetails newBankDetails)
        {
            string Result = null;
            try
            {
                newBankDetails.RoleId = Convert.ToInt32(Session["Roleid"]);
                newBankDetails.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails newBankDETAILS = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails();
                newBankDETAILS = AutoMapper.Mapper.Map<LanroMex.Models.AddBankDetails, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails>(newBankDetails);
                Result = _accountsBusiness.SaveNewBankDetails(newBankDETAILS);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Update with the same stamping as the save, routed to UpdateBankDetails.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateBankDetails(AddBankDetails newBankDetails)
        {
            string Result = null;
            try
            {
                newBankDetails.Createdby = Session["Createdby"].ToString();
                newBankDetails.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails newBankDETAILS = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails();
                newBankDETAILS = AutoMapper.Mapper.Map<LanroMex.Models.AddBankDetails, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails>(newBankDetails);
                Result = _accountsBusiness.UpdateBankDetails(newBankDETAILS);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);

        }
        #endregion

        #region Masters Grid
        /// <summary>
        /// Filters by client code and sub-client together.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetSubClientDtails(string ClientCode, string Subclient)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient> Eslist = _accountsBusiness.GetSubClientDtails(ClientCode, Subclient);
            List<AddSubClient> SClist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient>, List<LanroMex.Models.AddSubClient>>(Eslist);
            return Json(SClist);
        }

        /// <summary>
        /// Master views landing page. The model is the workflow status list for nine fixed
        /// operation ids, filtered by the caller's role.
        /// </summary>
        public ActionResult MasterViews(string activetab)
        {

            List<MasterWorkFlowStatus> Statuslist = new List<MasterWorkFlowStatus>();
            // Concatenation gives "106,108,110,114,116,176,240,236,260", in this order, which is
            // the form GetMasterWorkFlowStatus takes.
            string Operations = 106 + "," + 108 + "," + 110 + "," + 114 + "," + 116 + "," + 176 + "," + 240 + "," + 236 + "," + 260;
            int RoleId = Convert.ToInt32(Session["Roleid"]);
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterWorkFlowStatus> Eslist = _accountsBusiness.GetMasterWorkFlowStatus(Operations, RoleId);
            Statuslist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterWorkFlowStatus>, List<LanroMex.Models.MasterWorkFlowStatus>>(Eslist);

            return View(Statuslist);
        }
        #endregion

        #region CostCenter
        public ActionResult CostCenter()
        {
            return View();
        }
        #endregion

        #region CreateUser
        public ActionResult CreateUser()
        {
            return View();
        }

        /// <summary>
        /// New user form with employee categories, departments, designations and cost centers. The
        /// report-to dropdown starts with only a placeholder entry.
        /// </summary>
        public ActionResult AddNewUser()
        {
            NewUsers users = new NewUsers();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys> Eslist = _accountsBusiness.GetAllEmpCategories();
            // Maps to the same domain type rather than to a view model, so the view receives
            // business-layer entity objects for this list.
            users.EmpCategorysList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys>, List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys>>(Eslist);

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Departments> Deptlst = _accountsBusiness.GetAllDeparments();
            List<Departments> DeptList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Departments>, List<LanroMex.Models.Departments>>(Deptlst);
            users.DepartmentList = DeptList;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations> Designlst = _accountsBusiness.GetAllDesignations();
            List<Designations> Designationlst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations>, List<LanroMex.Models.Designations>>(Designlst);
            users.DesignationList = Designationlst;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> CCEslist = _accountsBusiness.GetAllCostCenters();
            List<CostCenter> CClist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(CCEslist);
            users.CCCodesList = CClist;
            // The placeholder uses EmpRefNo "0", which the view can treat as "nothing chosen".
            users.ReporttoEmplist = new List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ReporttoEmp>() { new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ReporttoEmp { EmpRefNo = "0", FirstName = "-Please Select-" } };
            return View(users);
        }

        /// <summary>
        /// Saves the user first and sends a login-details email only when the business layer
        /// answers exactly "Submitted". A mail failure happens after the save, so the user record
        /// remains even when the returned status reports the mail error.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewUser(NewUsers usr)
        {
            string Result = null;
            try
            {
                // Createdby must be in session; a missing value throws before any save.
                usr.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers users = new TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers();
                users = AutoMapper.Mapper.Map<LanroMex.Models.NewUsers, TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers>(usr);
                Result = _accountsBusiness.SaveNewUser(users);
                if (Result == "Submitted")
                {
                    try
                    {
                        // Host, port, user and password for SMTP come from appSettings, so
                        // changing the mail server needs only a config change.
                        SmtpClient smtp = new SmtpClient(System.Configuration.ConfigurationManager.AppSettings["SmtpHost"], Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["SmtpPort"]));
                        // SSL is always enabled, so the configured server must accept TLS on the
                        // configured port.
                        smtp.EnableSsl = true;
                        smtp.UseDefaultCredentials = false;
                        smtp.Credentials = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["SmtpUser"], System.Configuration.ConfigurationManager.AppSettings["SmtpPassword"]);
                        // The recipient is the work email posted with the new user; it must be a
                        // valid address or MailMessage throws. That exception is caught below.
                        MailMessage msg = new MailMessage("it-support@mailer.example", usr.workemail);
                        msg.Subject = "New Employee Login Details";
                        // The body is an HTML table with the user id and password taken from the
                        // posted model.
                        msg.Body = "Hi,";
                        msg.Body += "<div>";
                        msg.Body += "<table cellpadding='4' cellspacing='0'>";
                        msg.Body += "<tr><td colspan='2' style='align:center'><div>  Your login Details: </div></td></tr>";
                        msg.Body += "<tr><td colspan='2' style='align:center'><div> User id  :  " + usr.Username + "</div></td></tr>";
                        msg.Body += "<tr><td colspan='2' style='align:center'><div> password : " + usr.OriginalPassword + "</div></td></tr>";
                        msg.Body += "</table>";
                        msg.Body += "</div>";
                        // Without this flag the markup above would arrive as plain text.
                        msg.IsBodyHtml = true;
                        // Asks the server to report delivery failures back to the sender address.
                        msg.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
                        smtp.Send(msg);
                    }
                    catch (Exception ex)
                    {
                        Result = "Something went wrong Failed To Send Email to User";
                        Result = ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The grid lists only employees that GetAllEmployeeDetailsByCurrentRole returns for the
        /// session role.
        /// </summary>
        public ActionResult ViewUsersGrid()
        {
            List<Users> Userlst = new List<Users>();
            int RoleId = Convert.ToInt32(Session["Roleid"]);
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Users> Eslist = _accountsBusiness.GetAllEmployeeDetailsByCurrentRole(RoleId);
            if (Eslist.Any())
            {
                Userlst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Users>, List<LanroMex.Models.Users>>(Eslist);
            }
            return PartialView("ViewUsersGrid", Userlst);
        }

        /// <summary>
        /// Update with Createdby stamped from session; no role id is set here.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateUser(NewUsers usr)
        {
            string Result = null;
            try
            {
                usr.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers users = new TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers();
                users = AutoMapper.Mapper.Map<LanroMex.Models.NewUsers, TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers>(usr);
                Result = _accountsBusiness.UpdateUser(users);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns UserRole entities, a different type from the UserRoles list that GetAllUserRoles
        /// returns.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetUserRoles()
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRole> Eslist = _accountsBusiness.GetUserRoles();
            List<UserRole> RoleList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRole>, List<LanroMex.Models.UserRole>>(Eslist);
            return Json(RoleList);
        }
        #endregion


        /// <summary>
        /// JSON list of nature-of-group entries, the same lookup the client and bank forms use.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetNatureofGroups()
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NaturOfGroups> Eslist = _accountsBusiness.GetNatureofGroups();
            List<NaturOfGroups> nogroups = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NaturOfGroups>, List<LanroMex.Models.NaturOfGroups>>(Eslist);
            return Json(nogroups);
        }
        #region Amend CostCenter

        /// <summary>
        /// Returns the id it is given as Status without calling the business layer. A caller
        /// posting ccid 12 gets {"Status": 12}.
        /// </summary>
        public JsonResult saveCCBudgetAmend(int ccid)
        {
            int ccBudgetAmendId = 0;
            try
            {
                ccBudgetAmendId = ccid;
            }
            catch (Exception e)
            {
                throw e;
            }
            return Json(new { Status = ccBudgetAmendId }, JsonRequestBehavior.AllowGet);
        }
        #endregion
        #region DCA
        public ActionResult DCA()
        {
            return View();
        }
        public ActionResult AddEditDCAView()
        {
            return View();
        }
        /// <summary>
        /// Chooses the DCA form by typeOfDCA: 1 opens the general DCA view, 2 opens the tax DCA
        /// view with tax type and tax nature lists, and 3 opens the sub-DCA view with the DCA
        /// codes. Any other value, such as 0 or 4, redirects to AddEditDCAView. IT codes and cost
        /// center types are loaded before the branch, for every type.
        /// </summary>
        public ActionResult AddDCAView(int typeOfDCA)
        {
            try
            {
                //  list of itcodes
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCodes> itcodeslist = _accountsBusiness.GetITCodes();
                List<ITCodes> itCodeList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCodes>, List<LanroMex.Models.ITCodes>>(itcodeslist);
                //  list of cctypes
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes> cctypeslist = _accountsBusiness.GetCCTypes();
                List<CCTypes> ccTypeList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<LanroMex.Models.CCTypes>>(cctypeslist);

                if (typeOfDCA == 1 || typeOfDCA == 2)
                {
                    //  view various types of DCA
                    if (typeOfDCA == 1)
                    {
                        AddEditDCA addDCAView = new AddEditDCA();
                        addDCAView.CCtypeList = ccTypeList;
                        addDCAView.ITCodesList = itCodeList;
                        // Yes/No options, where id "1" means Yes and id "2" means No. Edit screens
                        // rebuild the same list so the choices stay in step.
                        addDCAView.Itchecking = new List<ITCheck>() { new ITCheck { id = "1", name = "Yes" }, new ITCheck { id = "2", name = "No" } };
                        return View("~/Views/Home/AddGeneralDCA.cshtml", addDCAView);
                    }
                    else if (typeOfDCA == 2)
                    {
                        //  map Tax Type
                        List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes> cctypeslist2 = _accountsBusiness.GetCCTypes();
                        List<CCTypes> ccTypeList2 = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<LanroMex.Models.CCTypes>>(cctypeslist2);
                        List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TypeOfTaxes> typeOfTaxes = _accountsBusiness.GetTypeOfTaxes();
                        List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NatureOfTaxes> natureOfTaxes = _accountsBusiness.GetNatureOfTaxes();
                        List<TypeOfTaxes> typeOfTaxList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TypeOfTaxes>, List<LanroMex.Models.TypeOfTaxes>>(typeOfTaxes);
                        List<NatureOfTaxes> natureOfTaxList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NatureOfTaxes>, List<LanroMex.Models.NatureOfTaxes>>(natureOfTaxes);
                        AddEditDCA addTaxDCAView = new AddEditDCA();
                        addTaxDCAView.TypeOfTaxList = typeOfTaxList;
                        addTaxDCAView.NatureOfTaxList = natureOfTaxList;
                        addTaxDCAView.CCtypeList = ccTypeList2;
                        addTaxDCAView.ITCodesList = itCodeList;
                        addTaxDCAView.Itchecking = new List<ITCheck>() { new ITCheck { id = "1", name = "Yes" }, new ITCheck { id = "2", name = "No" } };

                        return View("~/Views/Home/AddTaxDCA.cshtml", addTaxDCAView);

                    }
                }
                else if (typeOfDCA == 3)
                {
                    // The sub-DCA view gets the DCAs that may own sub-DCAs plus the IT codes. The
                    // sub-DCA fields stay empty, so the form starts blank for a new entry.
                    List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA> DCalistcodes = _accountsBusiness.GetAllDcaForSubDca();
                    List<DCA> dcaList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<LanroMex.Models.DCA>>(DCalistcodes);
                    SubDCA addSubDCAView = new SubDCA();
                    addSubDCAView.ITCodesList = itCodeList;
                    addSubDCAView.DCACodes = dcaList;
                    return View("~/Views/Home/AddEditSubDCAView.cshtml", addSubDCAView);
                }
                // Reached only when typeOfDCA is not 1, 2 or 3.
                return RedirectToAction("AddEditDCAView");
            }
            catch (Exception ex)
            {
                // The exception is logged with the prefix and a fixed location name, then
                // rethrown.
                _logHelper.LogException(UserMessages.TalvaroUI, "", UserMessages.TalvaroUI, ex, "0", _controller + "AddGeneralView");
                throw ex;
            }
        }
        /// <summary>
        /// One endpoint handles both add and edit. A DCACodeID of 0 means a new DCA and goes to
        /// AddDCADetails; any other id goes to EditDCADetails. Session values are written onto the
        /// mapped domain entity, after the mapping.
        /// </summary>
        [HttpPost]
        public JsonResult SaveDCA(AddEditDCA dcaDetails)
        {
            string Result = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddEditDCA newDCADetails = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddEditDCA();
                newDCADetails = AutoMapper.Mapper.Map<LanroMex.Models.AddEditDCA, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddEditDCA>(dcaDetails);
                newDCADetails.Createdby = Session["Createdby"].ToString();
                newDCADetails.RoleId = Convert.ToInt32(Session["Roleid"]);
                // New records reach here with DCACodeID 0 because the add views never set it,
                // while the edit views copy the stored id into the model.
                if (newDCADetails.DCACodeID == 0)
                {
                    Result = _accountsBusiness.AddDCADetails(newDCADetails);
                }
                else
                {
                    Result = _accountsBusiness.EditDCADetails(newDCADetails);
                }

            }
            catch (Exception ex)
            {
                _logHelper.LogException(UserMessages.TalvaroUI, "", UserMessages.TalvaroUI, ex, "0", _controller + "SaveDCA");
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Unlike the other grids this returns a full View, not a partial.
        /// </summary>
        public ActionResult ViewDCAGrid()
        {
            List<DCAdetails> dca = new List<DCAdetails>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCAdetails> Eslist = _accountsBusiness.GetDCADetails();
            if (Eslist.Any())
            {
                dca = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCAdetails>, List<LanroMex.Models.DCAdetails>>(Eslist);
            }
            return View(dca);
        }

        /// <summary>
        /// Loads the approved DCA by id and type, then copies its basic fields into an AddEditDCA
        /// model for the general form. The same model type and view serve add and edit; a non-zero
        /// DCACodeID turns the later save into an edit. Only failures inside the try block are
        /// logged; the lookups before it throw without logging.
        /// </summary>
        public ActionResult GetEditGeneralDCA(int DcaId, int Dcatypeid)
        {
            DCAdetails dcadetails = new DCAdetails();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.DCAdetails newDCADetails = _accountsBusiness.GetApprovedDcabyId(DcaId, Dcatypeid);
            dcadetails = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCAdetails, LanroMex.Models.DCAdetails>(newDCADetails);

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes> cctypeslist = _accountsBusiness.GetCCTypes();
            //  list of itcodes
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCodes> itcodeslist = _accountsBusiness.GetITCodes();
            List<CCTypes> ccTypeList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<LanroMex.Models.CCTypes>>(cctypeslist);
            List<ITCodes> itCodeList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCodes>, List<LanroMex.Models.ITCodes>>(itcodeslist);

            try
            {
                AddEditDCA addDCAView = new AddEditDCA();
                addDCAView.CCtypeList = ccTypeList;
                addDCAView.ITCodesList = itCodeList;
                // BasicDCAInfo must be present on the fetched record; if it is null, a
                // NullReferenceException is raised here and logged below.
                addDCAView.DCACodeID = dcadetails.BasicDCAInfo.DCAID;
                addDCAView.DCACode = dcadetails.BasicDCAInfo.DCACode;
                addDCAView.DCAName = dcadetails.BasicDCAInfo.DCAName;
                addDCAView.CCTypeIDs = dcadetails.CCTypes;
                addDCAView.ITCodeID = dcadetails.BasicDCAInfo.ITCodeID;
                addDCAView.Itchecking = new List<ITCheck>() { new ITCheck { id = "1", name = "Yes" }, new ITCheck { id = "2", name = "No" } };
                addDCAView.status = dcadetails.BasicDCAInfo.Status;
                return View("~/Views/Home/AddGeneralDCA.cshtml", addDCAView);
            }
            catch (Exception ex)
            {
                _logHelper.LogException(UserMessages.TalvaroUI, "", UserMessages.TalvaroUI, ex, "0", _controller + "GetEditGeneralDCA");
                throw ex;
            }

        }

        /// <summary>
        /// Tax DCA edit. Compared with the general edit it adds the tax type and tax nature lists
        /// and copies NatureOfTaxID and TypeOfTaxID from the stored DCA into the model.
        /// </summary>
        public ActionResult GetEditTaxDCA(int DcaId, int Dcatypeid)
        {
            DCAdetails dcadetails = new DCAdetails();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.DCAdetails newDCADetails = _accountsBusiness.GetApprovedDcabyId(DcaId, Dcatypeid);
            dcadetails = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCAdetails, LanroMex.Models.DCAdetails>(newDCADetails);
            //  map Tax Type
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes> cctypeslist = _accountsBusiness.GetCCTypes();
            //  list of itcodes
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCodes> itcodeslist = _accountsBusiness.GetITCodes();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TypeOfTaxes> typeOfTaxes = _accountsBusiness.GetTypeOfTaxes();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NatureOfTaxes> natureOfTaxes = _accountsBusiness.GetNatureOfTaxes();
            List<CCTypes> ccTypeList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<LanroMex.Models.CCTypes>>(cctypeslist);
            List<ITCodes> itCodeList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCodes>, List<LanroMex.Models.ITCodes>>(itcodeslist);
            List<TypeOfTaxes> typeOfTaxList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TypeOfTaxes>, List<LanroMex.Models.TypeOfTaxes>>(typeOfTaxes);
            List<NatureOfTaxes> natureOfTaxList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NatureOfTaxes>, List<LanroMex.Models.NatureOfTaxes>>(natureOfTaxes);

            try
            {

                AddEditDCA addTaxDCAView = new AddEditDCA();
                addTaxDCAView.CCtypeList = ccTypeList;
                addTaxDCAView.ITCodesList = itCodeList;
                addTaxDCAView.TypeOfTaxList = typeOfTaxList;
                addTaxDCAView.NatureOfTaxList = natureOfTaxList;
                addTaxDCAView.DCACodeID = dcadetails.BasicDCAInfo.DCAID;
                addTaxDCAView.DCACode = dcadetails.BasicDCAInfo.DCACode;
                addTaxDCAView.DCAName = dcadetails.BasicDCAInfo.DCAName;
                addTaxDCAView.CCTypeIDs = dcadetails.CCTypes;
                addTaxDCAView.NatureOfTax = dcadetails.BasicDCAInfo.NatureOfTaxID;
                addTaxDCAView.TypeOfTax = dcadetails.BasicDCAInfo.TypeOfTaxID;
                addTaxDCAView.ITCodeID = dcadetails.BasicDCAInfo.ITCodeID;
                addTaxDCAView.Itchecking = new List<ITCheck>() { new ITCheck { id = "1", name = "Yes" }, new ITCheck { id = "2", name = "No" } };
                addTaxDCAView.status = dcadetails.BasicDCAInfo.Status;
                return View("~/Views/Home/AddTaxDCA.cshtml", addTaxDCAView);
            }
            catch (Exception ex)
            {
                _logHelper.LogException(UserMessages.TalvaroUI, "", UserMessages.TalvaroUI, ex, "0", _controller + "GetEditTaxDCA");
                throw ex;
            }
        }
        #endregion

        #region SubDCA
        public ActionResult SubDCA()
        {
            return View();
        }
        /// <summary>
        /// Full view of all sub-DCAs, using the same empty-list rule as the grids.
        /// </summary>
        public ActionResult ViewSubDCAGrid()
        {
            List<SubDCA> subdca = new List<SubDCA>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA> Eslist = _accountsBusiness.GetSubDCADetails();
            if (Eslist.Any())
            {
                subdca = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>, List<LanroMex.Models.SubDCA>>(Eslist);
            }
            return View(subdca);
        }

        /// <summary>
        /// Builds the sub-DCA edit form from the values bound from the request rather than
        /// re-reading the record. The form therefore shows whatever the grid posted, with fresh DCA
        /// and IT code lists added.
        /// </summary>
        public ActionResult GetEditSubDCA(SubDCA subDcaDetails)
        {

            //  list of itcodes
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCodes> itcodeslist = _accountsBusiness.GetITCodes();
            List<ITCodes> itCodeList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCodes>, List<LanroMex.Models.ITCodes>>(itcodeslist);

            try
            {
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA> DCalistcodes = _accountsBusiness.GetAllDcaForSubDca();
                List<DCA> dcaList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<LanroMex.Models.DCA>>(DCalistcodes);

                SubDCA addSubDCAView = new SubDCA();
                addSubDCAView.ITCodesList = itCodeList;
                addSubDCAView.DCACodes = dcaList;
                addSubDCAView.SubDCACode = subDcaDetails.SubDCACode;
                addSubDCAView.DCACodeID = subDcaDetails.DCACodeID;
                addSubDCAView.SubDCAName = subDcaDetails.SubDCAName;
                addSubDCAView.ITCodeID = subDcaDetails.ITCodeID;
                // Copying SubDCACodeID makes the later SaveSubDCA call an edit; a zero id here
                // would create a new sub-DCA instead.
                addSubDCAView.SubDCACodeID = subDcaDetails.SubDCACodeID;
                addSubDCAView.DCACode = subDcaDetails.DCACode;
                addSubDCAView.Status = subDcaDetails.Status;
                return View("~/Views/Home/AddEditSubDCAView.cshtml", addSubDCAView);
            }
            catch (Exception ex)
            {
                _logHelper.LogException(UserMessages.TalvaroUI, "", UserMessages.TalvaroUI, ex, "0", _controller + "GetEditSubDCA");
                throw ex;
            }


        }
        /// <summary>
        /// Add-or-edit endpoint for sub-DCAs. A SubDCACodeID of 0 goes to AddSubDCADetails and any
        /// other id to EditSubDCADetails. Createdby and ModifiedBy both take the session Createdby
        /// value.
        /// </summary>
        [HttpPost]
        public JsonResult SaveSubDCA(SubDCA subDCADetails)
        {
            string Result = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA newSubDCADetails = new TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA();
                newSubDCADetails = AutoMapper.Mapper.Map<LanroMex.Models.SubDCA, TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>(subDCADetails);
                // Roleid is read with ToString first, so a missing value throws here instead of
                // becoming 0.
                newSubDCADetails.RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                newSubDCADetails.Createdby = Session["Createdby"].ToString();
                newSubDCADetails.ModifiedBy = Session["Createdby"].ToString();
                if (newSubDCADetails.SubDCACodeID == 0)
                {
                    Result = _accountsBusiness.AddSubDCADetails(newSubDCADetails);
                }
                else
                {
                    Result = _accountsBusiness.EditSubDCADetails(newSubDCADetails);
                }
            }
            catch (Exception ex)
            {
                _logHelper.LogException(UserMessages.TalvaroUI, "", UserMessages.TalvaroUI, ex, "0", _controller + "SaveSubDCA");
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        #endregion







        /// <summary>
        /// The only action that also carries [Authorize], so it requires an authenticated user in
        /// addition to the class-level filter. ModifiedBy is set on the mapped entity from session
        /// Createdby.
        /// </summary>
        [Authorize]
        [HttpPost]
        public JsonResult SaveFirmInfo(BasicFirmInfo basicFirmInfo)
        {
            string Result = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.BasicFirmInfo newBasicFirmInfo = new TalvaroLocalApplication.BusinessLayer.DomainEntities.BasicFirmInfo();
                newBasicFirmInfo = AutoMapper.Mapper.Map<LanroMex.Models.BasicFirmInfo, TalvaroLocalApplication.BusinessLayer.DomainEntities.BasicFirmInfo>(basicFirmInfo);
                newBasicFirmInfo.ModifiedBy = Session["Createdby"].ToString();
                Result = _accountsBusiness.SaveFirmInfo(newBasicFirmInfo);
            }
            catch (Exception ex)
            {
                _logHelper.LogException(UserMessages.TalvaroUI, "", UserMessages.TalvaroUI, ex, "0", _controller + "SaveFirmInfo");
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Marked NonAction so MVC routing cannot call it. It reads the file at imagePath into a
        /// byte array sized from the stream length; a missing file throws FileNotFoundException
        /// from the FileStream constructor.
        /// </summary>
        [NonAction]
        public byte[] ImageToBinary(string imagePath)
        {

            FileStream fileStream = new FileStream(imagePath, FileMode.Open, FileAccess.Read);
            byte[] bytes = new byte[fileStream.Length];
            // The length is cast to int for Read, so the method handles files up to int.MaxValue
            // bytes.
            fileStream.Read(bytes, 0, (int)fileStream.Length);
            fileStream.Close();
            return bytes;
        }


        /// <summary>
        /// Stamps Createdby and saves a new approval hierarchy, returning the business layer's
        /// string as Status.
        /// </summary>
        [HttpPost]
        public JsonResult SaveApprovalHierarchy(BusinessApprovalHierarchy businessApprHier)
        {
            string Result = "";
            try
            {
                businessApprHier.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.BusinessApprovalHierarchy newApprHier = new TalvaroLocalApplication.BusinessLayer.DomainEntities.BusinessApprovalHierarchy();
                newApprHier = AutoMapper.Mapper.Map<LanroMex.Models.BusinessApprovalHierarchy, TalvaroLocalApplication.BusinessLayer.DomainEntities.BusinessApprovalHierarchy>(businessApprHier);
                Result = _accountsBusiness.SaveApprovalHierarchy(newApprHier);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Returns a partial view listing the roles not already chosen. iddata is a comma-separated
        /// list of role ids; each role whose RoleID is in that list is left out. For iddata "102,
        /// 104,x" the ids parsed are 102 and 104, so every other role is offered. Only RoleID and
        /// RoleCode are copied to the new entries.
        /// </summary>
        public ActionResult ShowMultiselectView(string iddata)
        {
            BusinessApprovalHierarchy BusinessApprovalHier = new BusinessApprovalHierarchy();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRoles> Eslist = _accountsBusiness.GetAllUserRoles();
            List<UserRoles> Rolelist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRoles>, List<LanroMex.Models.UserRoles>>(Eslist);
            int num = 0;
            // TryParse filters out pieces that are not integers, such as "x" or an empty string
            // from a trailing comma, and Parse then converts the rest. Default integer parsing
            // accepts surrounding spaces, so " 104" becomes 104. A null iddata throws on Split.
            List<int> arr = iddata.Split(',').Where(m => int.TryParse(m, out num)).Select(m => int.Parse(m)).ToList();
            List<roleids> rollId = new List<roleids>();
            List<UserRoles> strList1 = Rolelist.ToList();
            List<UserRoles> newroleslist = new List<UserRoles>();

            foreach (var el in strList1)
            {
                int elm = el.RoleID;
                // A linear search of the parsed id list, which is fine for short role lists.
                bool result = arr.Contains(elm);
                if (!result)
                {
                    newroleslist.Add(new UserRoles { RoleID = el.RoleID, RoleCode = el.RoleCode });
                }
            }
            
            BusinessApprovalHier.RoleList = newroleslist;
            return PartialView("ShowMultiselectView", BusinessApprovalHier);
        }

        /// <summary>
        /// Same exclusion logic as ShowMultiselectView; it renders the dropdown partial used when
        /// updating a hierarchy.
        /// </summary>
        public ActionResult ShowUpdateHierachyDDLView(string iddata)
        {
            BusinessApprovalHierarchy BusinessApprovalHier = new BusinessApprovalHierarchy();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRoles> Eslist = _accountsBusiness.GetAllUserRoles();
            List<UserRoles> Rolelist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRoles>, List<LanroMex.Models.UserRoles>>(Eslist);
            int num = 0;
            List<int> arr = iddata.Split(',').Where(m => int.TryParse(m, out num)).Select(m => int.Parse(m)).ToList();
            List<roleids> rollId = new List<roleids>();
            List<UserRoles> strList1 = Rolelist.ToList();
            List<UserRoles> newroleslist = new List<UserRoles>();

            foreach (var el in strList1)
            {
                int elm = el.RoleID;
                bool result = arr.Contains(elm);
                if (!result)
                {
                    newroleslist.Add(new UserRoles { RoleID = el.RoleID, RoleCode = el.RoleCode });
                }
            }

            BusinessApprovalHier.RoleList = newroleslist;
            return PartialView("ShowUpdateHierachyDDLView", BusinessApprovalHier);
        }

        /// <summary>
        /// Maps and saves role-operation permissions without session stamping.
        /// </summary>
        [HttpPost]
        public JsonResult SaveRoleOperaions(RoleOperationDetails roleOperation)
        {
            string Result = "";
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.RoleOperationDetails newRoleOperation = new TalvaroLocalApplication.BusinessLayer.DomainEntities.RoleOperationDetails();
                newRoleOperation = AutoMapper.Mapper.Map<LanroMex.Models.RoleOperationDetails, TalvaroLocalApplication.BusinessLayer.DomainEntities.RoleOperationDetails>(roleOperation);
                Result = _accountsBusiness.SaveRoleOperaions(newRoleOperation);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Update counterpart of SaveApprovalHierarchy, with the same Createdby stamping.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateApprovalHierarchy(BusinessApprovalHierarchy businessApprHier)
        {
            string Result = "";
            try
            {
                businessApprHier.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.BusinessApprovalHierarchy newApprHier = new TalvaroLocalApplication.BusinessLayer.DomainEntities.BusinessApprovalHierarchy();
                newApprHier = AutoMapper.Mapper.Map<LanroMex.Models.BusinessApprovalHierarchy, TalvaroLocalApplication.BusinessLayer.DomainEntities.BusinessApprovalHierarchy>(businessApprHier);
                Result = _accountsBusiness.UpdateApprovalHierarchy(newApprHier);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Returns a boolean Status; failures are logged before being rethrown.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateMasterOperaionStatus(BusinessApprovalHierarchy businessApproval)
        {
            bool Result = false;
            try
            {
                businessApproval.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.BusinessApprovalHierarchy aLstApprovalHierachy = new TalvaroLocalApplication.BusinessLayer.DomainEntities.BusinessApprovalHierarchy();
                aLstApprovalHierachy = AutoMapper.Mapper.Map<LanroMex.Models.BusinessApprovalHierarchy, TalvaroLocalApplication.BusinessLayer.DomainEntities.BusinessApprovalHierarchy>(businessApproval);
                Result = _accountsBusiness.UpdateMasterOperaionStatus(aLstApprovalHierachy);
            }
            catch (Exception ex)
            {
                _logHelper.LogException(UserMessages.TalvaroUI, "", UserMessages.TalvaroUI, ex, "0", _controller + "UpdateMasterOperaionStatus");
                throw ex;
            }
            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Updates a role after stamping Createdby; failures are logged and rethrown.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateUserRole(BusinessRoles businessRole)
        {
            string Result = "";
            try
            {
                businessRole.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.BusinessRoles aLstRole = new TalvaroLocalApplication.BusinessLayer.DomainEntities.BusinessRoles();
                aLstRole = AutoMapper.Mapper.Map<LanroMex.Models.BusinessRoles, TalvaroLocalApplication.BusinessLayer.DomainEntities.BusinessRoles>(businessRole);
                Result = _accountsBusiness.UpdateUserRole(aLstRole);
            }
            catch (Exception ex)
            {
                _logHelper.LogException(UserMessages.TalvaroUI, "", UserMessages.TalvaroUI, ex, "0", _controller + "UpdateUserRole");
                throw ex;
            }
            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Full view whose model holds the role design list from GetRoleDesign.
        /// </summary>
        public ActionResult ViewUserRoleGrid()
        {
            BusinessRoles businessrole = new BusinessRoles();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRoles> Eslist = _accountsBusiness.GetRoleDesign();
            List<UserRoles> Roleslist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRoles>, List<LanroMex.Models.UserRoles>>(Eslist);
            businessrole.RoleList = Roleslist;
            return View(businessrole);
        }

        /// <summary>
        /// Pending verifications for one role's design, returned as JSON.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetVerificationPendingRoleDesign(int Roleid)
        {

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.VerificationPending> Eslist = _accountsBusiness.GetVerificationPendingRoleDesign(Roleid);
            List<VerificationPending> list = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.VerificationPending>, List<LanroMex.Models.VerificationPending>>(Eslist);
            return Json(list);
        }

        #region Close Bank
        /// <summary>
        /// Loads the pending close verifications for a bank account and the caller's role, then
        /// overwrites the id, name and account number with the values from the query.
        /// CloseDatePassed tells the view whether the closing date has been reached.
        /// </summary>
        public ActionResult ViewCloseBankAccount(int BankId, string BankName, string Accno)
        {
            int RoleId = Convert.ToInt32(Session["Roleid"]);
            AddBankDetails Bnklst = new AddBankDetails();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails Eslist = _accountsBusiness.GetBankCloseVerificationPendings(BankId, RoleId);
            Bnklst = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails, LanroMex.Models.AddBankDetails>(Eslist);
            // Assigned after the mapping so the query values win over whatever the business layer
            // returned.
            Bnklst.Bankid = BankId;
            Bnklst.BankName = BankName;
            Bnklst.Accountno = Accno;
            // CloseNotificationExist must equal 1 exactly; any other value, including 0, skips the
            // date check.
            if (Bnklst.CloseNotificationExist == 1)
            {
                DateTime date = System.DateTime.Now;
                DateTime ClosingDate = Bnklst.ClosingDate;
                // Compares against the local server clock. With ClosingDate yesterday, or equal to
                // now, the flag becomes 1; with ClosingDate tomorrow it stays 0.
                if (ClosingDate <= date)
                {
                    Bnklst.CloseDatePassed = 1;
                }
                else
                {
                    Bnklst.CloseDatePassed = 0;
                }
            }
            else
            {
                Bnklst.CloseDatePassed = 0;
            }
            return PartialView("CloseBankAccount", Bnklst);
        }
        /// <summary>
        /// Files a bank close request stamped with the creator and role from session.
        /// </summary>
        [HttpPost]
        public JsonResult SaveBankCloseNotifications(AddBankDetails saveNotification)
        {
            string Result = null;
            try
            {
                saveNotification.Createdby = Session["Createdby"].ToString();
                saveNotification.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails newBank = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails();
                newBank = AutoMapper.Mapper.Map<LanroMex.Models.AddBankDetails, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails>(saveNotification);

                Result = _accountsBusiness.SaveBankCloseNotifications(newBank);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Performs the close itself from the posted model, without session stamping.
        /// </summary>
        [HttpPost]
        public JsonResult CloseBankAccounts(AddBankDetails closeBankAcc)
        {
            string Result = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails CloseBankAcc = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails();
                CloseBankAcc = AutoMapper.Mapper.Map<LanroMex.Models.AddBankDetails, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails>(closeBankAcc);
                Result = _accountsBusiness.CloseBankAccounts(CloseBankAcc);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Close CostCenter
        /// <summary>
        /// Loads pending close verifications by code, role and type, then overwrites the id, code,
        /// type and name with the query values for display.
        /// </summary>
        public ActionResult ViewCloseCostCenter(int CCId, string CCCode, string CCType, string CCName)
        {
            int RoleId = Convert.ToInt32(Session["Roleid"]);
            AddCostCenter CClst = new AddCostCenter();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter Eslist = _accountsBusiness.GetCCCloseVerificationPendings(CCCode, RoleId, CCType);
            CClst = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter, LanroMex.Models.AddCostCenter>(Eslist);
            CClst.CC_Id = CCId;
            CClst.CCCode = CCCode;
            CClst.CCType = CCType;
            CClst.CCName = CCName;
            return PartialView("CloseCostCenter", CClst);
        }
        /// <summary>
        /// Files a cost center close request with creator and role from session.
        /// </summary>
        [HttpPost]
        public JsonResult SaveCCCloseNotifications(AddCostCenter saveNotification)
        {
            string Result = null;
            try
            {
                saveNotification.Createdby = Session["Createdby"].ToString();
                saveNotification.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter newCClst = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter();
                newCClst = AutoMapper.Mapper.Map<LanroMex.Models.AddCostCenter, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter>(saveNotification);
                Result = _accountsBusiness.SaveCCCloseNotifications(newCClst);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Close DCA
        /// <summary>
        /// Loads the pending close verifications for a DCA, then replaces BasicDCAInfo with a new
        /// object holding only the four query values. Any basic info returned by the business layer
        /// is dropped.
        /// </summary>
        public ActionResult ViewCloseDCA(int DcaId, string DCAType, string DCACode, string DCAName)
        {
            int RoleId = Convert.ToInt32(Session["Roleid"]);
            DCAdetails DCAlst = new DCAdetails();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.DCAdetails Eslist = _accountsBusiness.GetDCACloseVerificationPendings(DcaId, DCACode, RoleId);
            DCAlst = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCAdetails, LanroMex.Models.DCAdetails>(Eslist);
            BasicDCADetails basicdcadet = new BasicDCADetails();
            basicdcadet.DCAID = DcaId;
            basicdcadet.DCACode = DCACode;
            basicdcadet.DCAName = DCAName;
            basicdcadet.DCATypeName = DCAType;
            DCAlst.BasicDCAInfo = basicdcadet;
            return PartialView("CloseDCA", DCAlst);
        }
        /// <summary>
        /// The model is a BasicDCADetails rather than the full DCA, and it is stamped with creator
        /// and role before the mapping.
        /// </summary>
        [HttpPost]
        public JsonResult CloseDcaNotifications(BasicDCADetails saveNotification)
        {
            string Result = null;
            try
            {
                saveNotification.Createdby = Session["Createdby"].ToString();
                saveNotification.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.BasicDCADetails newDCA = new TalvaroLocalApplication.BusinessLayer.DomainEntities.BasicDCADetails();
                newDCA = AutoMapper.Mapper.Map<LanroMex.Models.BasicDCADetails, TalvaroLocalApplication.BusinessLayer.DomainEntities.BasicDCADetails>(saveNotification);
                Result = _accountsBusiness.CloseDcaNotifications(newDCA);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region CloseSubDCA
        /// <summary>
        /// Sub-DCA close screen; the lookup uses only the sub-DCA code and role, and the ids and
        /// names for display come from the query.
        /// </summary>
        public ActionResult ViewCloseSubDCA(int Subdcaid, string SubDcacode, int Dcaid, string Sdcaname, string Dcaname)
        {
            int RoleId = Convert.ToInt32(Session["Roleid"]);
            SubDCA subdcalst = new SubDCA();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA Eslist = _accountsBusiness.GetSubDCACloseVerificationPendings(SubDcacode, RoleId);
            subdcalst = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA, LanroMex.Models.SubDCA>(Eslist);
            subdcalst.SubDCACodeID = Subdcaid;
            subdcalst.SubDCACode = SubDcacode;
            subdcalst.DCACodeID = Dcaid;
            subdcalst.SubDCAName = Sdcaname;
            subdcalst.DCAName = Dcaname;
            return PartialView("CloseSubDCA", subdcalst);
        }
        /// <summary>
        /// Files a sub-DCA close request stamped with creator and role.
        /// </summary>
        [HttpPost]
        public JsonResult CloseSubDcaNotifications(SubDCA saveNotification)
        {
            string Result = null;
            try
            {
                saveNotification.Createdby = Session["Createdby"].ToString();
                saveNotification.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA newsubdcalst = new TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA();
                newsubdcalst = AutoMapper.Mapper.Map<LanroMex.Models.SubDCA, TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>(saveNotification);
                Result = _accountsBusiness.CloseSubDcaNotifications(newsubdcalst);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region CloseITCode
        /// <summary>
        /// IT code close screen; the lookup uses the id, role and code, and the displayed id, code
        /// and name are overwritten from the query.
        /// </summary>
        public ActionResult ViewCloseITCode(int ItId, string ItCode, string Itname)
        {
            int RoleId = Convert.ToInt32(Session["Roleid"]);
            ITCode lstit = new ITCode();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode Eslist = _accountsBusiness.GetITCloseVerificationPendings(ItId, RoleId, ItCode);
            lstit = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode, LanroMex.Models.ITCode>(Eslist);
            lstit.Itid = ItId;
            lstit.ItCode = ItCode;
            lstit.ItName = Itname;
            return PartialView("CloseITCode", lstit);
        }
        /// <summary>
        /// This model's property is named CreatedBy, unlike the Createdby on the other models, and
        /// it is still filled from the Createdby session key.
        /// </summary>
        [HttpPost]
        public JsonResult CloseITNotifications(ITCode saveNotification)
        {
            string Result = null;
            try
            {
                saveNotification.CreatedBy = Session["Createdby"].ToString(); 
                saveNotification.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode newIT = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode();
                newIT = AutoMapper.Mapper.Map<LanroMex.Models.ITCode, TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode>(saveNotification);
                Result = _accountsBusiness.CloseITNotifications(newIT);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Close Client
        /// <summary>
        /// Client close screen keyed by client code and role; code and name are overwritten from
        /// the query.
        /// </summary>
        public ActionResult ViewCloseClient(string ClientCode, string ClientName)
        {
            int RoleId = Convert.ToInt32(Session["Roleid"]);
            AddClient lstcl = new AddClient();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient Eslist = _accountsBusiness.GetClientCloseVerificationPendings(ClientCode, RoleId);
            lstcl = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient, LanroMex.Models.AddClient>(Eslist);
            lstcl.Client_Code = ClientCode;
            lstcl.Client_Name = ClientName;
            return PartialView("CloseClient", lstcl);
        }
        /// <summary>
        /// Files a client close request with creator and role from session.
        /// </summary>
        [HttpPost]
        public JsonResult CloseClientNotifications(AddClient saveNotification)
        {
            string Result = null;
            try
            {
                saveNotification.Createdby = Session["Createdby"].ToString();
                saveNotification.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient newCL = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient();
                newCL = AutoMapper.Mapper.Map<LanroMex.Models.AddClient, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient>(saveNotification);
                Result = _accountsBusiness.CloseClientNotifications(newCL);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region CloseSubClient
        /// <summary>
        /// Renders the ShowSubClients partial with no model.
        /// </summary>
        public ActionResult CloseSubClientForClient()
        {
            AddSubClient subclient = new AddSubClient();
            return PartialView("ShowSubClients");
        }
        /// <summary>
        /// Sub-client close screen keyed by sub-client code and role; the code is overwritten from
        /// the query.
        /// </summary>
        public ActionResult ViewCloseSubClient(string SubClientCode)
        {
            int RoleId = Convert.ToInt32(Session["Roleid"]);
            AddSubClient lstscl = new AddSubClient();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient Eslist = _accountsBusiness.GetSubClientCloseVerificationPendings(SubClientCode, RoleId);
            lstscl = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient, LanroMex.Models.AddSubClient>(Eslist);
            lstscl.SubClientCode = SubClientCode;
            return PartialView("CloseSubClient", lstscl);
        }
        /// <summary>
        /// Files a sub-client close request with creator and role from session.
        /// </summary>
        [HttpPost]
        public JsonResult CloseSubClientNotifications(AddSubClient saveNotification)
        {
            string Result = null;
            try
            {
                saveNotification.Createdby = Session["Createdby"].ToString();
                saveNotification.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient ClosesubClient = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient();
                ClosesubClient = AutoMapper.Mapper.Map<LanroMex.Models.AddSubClient, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient>(saveNotification);
                Result = _accountsBusiness.CloseSubClientNotifications(ClosesubClient);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Menu Items

        /// <summary>
        /// Returns the caller's menu as JSON and caches it per user in session under the key
        /// "&lt;UID&gt;Menu". A session entry found under that key is returned as is. Otherwise the
        /// menu is loaded for the caller's role and stored only when it has items; an empty menu
        /// returns one "No Data Found" placeholder, which is not cached, so the lookup runs again
        /// on the next call.
        /// </summary>
        [HttpPostAttribute]
        public ActionResult GetMenuItems()
        {
            List<MenuItems> AList = new List<MenuItems>();
            // With UID 42 the key is "42Menu". A missing UID throws here, before any lookup.
            string sessvar = Session["UID"].ToString() + "Menu";
            bool sessionexists = false;
            // Walks the session keys to test for the cached menu. Only the presence of the key
            // matters here; the value is read in the else branch.
            foreach (string s in Session.Contents)
            {
                if (s == sessvar) { sessionexists = true; }
            }
            if (!sessionexists)
            {
                int RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MenuItems> Eslist = _accountsBusiness.GetMenuItems(RoleId);

                //  for letting user know that there are no items defined to menu
                if (Eslist.Count != 0)
                {
                    if (Eslist.Any())
                    {
                        AList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MenuItems>, List<LanroMex.Models.MenuItems>>(Eslist);
                        // Stored only on a non-empty result; menus built for one role stay cached
                        // for the session even if the session role changes.
                        Session[sessvar] = AList;
                    }
                }
                else
                {
                    AList = null;
                    List<AccountantCostCenter> Cclst = new List<AccountantCostCenter>();
                    // The placeholder has FirmFunctionalAreaId 0, empty strings for every text
                    // field and an empty cost center list, so the client can render it like a real
                    // menu entry.
                    AList = new List<MenuItems>() { new MenuItems { FirmFunctionalAreaId = 0, FirmFunctionalAreaName = "No Data Found", GroupName = "", Path = "", UL = "", LI = "", SUBLI = "", Type = "", Page = "", SessionCCVal = "", SessionCCText = "", AccountantCostCenter = Cclst } };

                }
            }
            else
            {
                // The as cast yields null if something other than a List<MenuItems> was stored
                // under the key, and the JSON then carries null.
                AList = Session[sessvar] as List<MenuItems>;
            }
            return new JsonResult()
            {
                Data = AList,
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
            };
        }
        #endregion

        #region Notifications
        public ActionResult NotificationRefresh()
        {
            // Returns a JavaScriptResult; the browser runs it only if the response is loaded as
            // script.
            return JavaScript("window.alert('Hi')");
        }
        /// <summary>
        /// Collects the role, cost center codes and user id from session and asks
        /// NotificationComponent for the notifications that match. CCCodes and UID fall back to
        /// empty strings when absent, while a missing Roleid throws and the exception is logged.
        /// </summary>
        public JsonResult GetNotificationContacts()
        {
            try
            {
                string RoleId = Session["Roleid"].ToString();
                string CCCodes = "";
                string UID = "";
                // These two checks are exclusive, so CCCodes ends up as the session text or "".
                if (Session["CCCodes"] != null)
                {
                    CCCodes = Session["CCCodes"].ToString();
                }
                if (Session["CCCodes"] == null)
                {
                    CCCodes = "";
                }
                if (Session["UID"] != null)
                {
                    UID = Session["UID"].ToString();
                }
                NotificationComponent notifications = new NotificationComponent();
                List<LanroMex.Notifications.GetNotification> contactsList = notifications.Getnotifications(RoleId, CCCodes, UID);
                return new JsonResult()
                {
                    Data = contactsList,
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                };
            }
            catch (Exception ex)
            {
                _logHelper.LogException(UserMessages.TalvaroUI, "", UserMessages.TalvaroUI, ex, "0", _controller + "GetNotificationContacts");
                throw ex;
            }
        }
        /// <summary>
        /// Approval status lookup for the general check types, taking a cost center code in
        /// addition to the check type and record id.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetApprovalstatusother(string Checktype, int Rid, string CCCode)
        {

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Approvalstatus> Eslist = _accountsBusiness.Getapprstatusother(Checktype, Rid, CCCode);
            List<Approvalstatus> StatusList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Approvalstatus>, List<LanroMex.Models.Approvalstatus>>(Eslist);
            return Json(StatusList);
        }

        /// <summary>
        /// DCA variant of the approval status lookup, without a cost center code.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetApprovalstatusDCA(string Checktype, int Rid)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Approvalstatus> Eslist = _accountsBusiness.GetapprstatusDCA(Checktype, Rid);
            List<Approvalstatus> StatusList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Approvalstatus>, List<LanroMex.Models.Approvalstatus>>(Eslist);
            return Json(StatusList);
        }

        /// <summary>
        /// Sub-DCA variant of the approval status lookup.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetApprovalstatusSDCA(string Checktype, int Rid)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Approvalstatus> Eslist = _accountsBusiness.GetapprstatusSDCA(Checktype, Rid);
            List<Approvalstatus> StatusList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Approvalstatus>, List<LanroMex.Models.Approvalstatus>>(Eslist);
            return Json(StatusList);
        }
        /// <summary>
        /// IT code variant of the approval status lookup.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetApprovalstatusIT(string Checktype, int Rid)
        {

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Approvalstatus> Eslist = _accountsBusiness.GetapprstatusIT(Checktype, Rid);
            List<Approvalstatus> StatusList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Approvalstatus>, List<LanroMex.Models.Approvalstatus>>(Eslist);
            return Json(StatusList);
        }
        /// <summary>
        /// Bank variant of the approval status lookup.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetApprovalstatusBANK(string Checktype, int Rid)
        {

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Approvalstatus> Eslist = _accountsBusiness.GetapprstatusBANK(Checktype, Rid);
            List<Approvalstatus> StatusList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Approvalstatus>, List<LanroMex.Models.Approvalstatus>>(Eslist);
            return Json(StatusList);
        }

        #endregion

        #region Master Menu Items

        /// <summary>
        /// Partial view with no model for the master menu.
        /// </summary>
        public ActionResult MasterMenuItems()
        {
            return PartialView("MasterMenuItems");
        }

        #endregion

        /// <summary>
        /// Lists the IT code close requests the caller's role can verify. The text "IT" tells the
        /// shared business call which record type to fetch; the other Verify… actions pass their
        /// own tag.
        /// </summary>
        public ActionResult VerifyCloseIT()
        {
            List<ITCode> Itlst = new List<ITCode>();
            int Roleid = Convert.ToInt32(Session["Roleid"].ToString());
            string linenofunctionality = "IT";
            //  sp for verfication pendings of ITCodes based on roleid
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode> Eslist = _accountsBusiness.GetCloseITDetailsbyRoleid(Roleid, linenofunctionality);
            if (Eslist.Any())
            {
                Itlst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCode>, List<LanroMex.Models.ITCode>>(Eslist);
            }
            return View(Itlst);
        }
        #region Close Details For All
        /// <summary>
        /// One view that combines the closing details for every record type. Unlike the Verify…
        /// actions it is not filtered by role.
        /// </summary>
        public ActionResult CloseDetailsForAll()
        {
            List<ClosingDetailsForAll> lstClosingDetails = new List<ClosingDetailsForAll>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClosingDetailsForAll> Eslist = _accountsBusiness.GetClosingDetailsForAll();
            if (Eslist.Any())
            {
                lstClosingDetails = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClosingDetailsForAll>, List<LanroMex.Models.ClosingDetailsForAll>>(Eslist);
            }
            return View("CloseDetailsForAll", lstClosingDetails);
        }
        #endregion

        /// <summary>
        /// The cost center variant also passes the session UID as the creator argument, so the list
        /// can depend on the user as well as the role.
        /// </summary>
        public ActionResult VerifyCloseCostCenter()
        {
            List<AddCostCenter> CClst = new List<AddCostCenter>();
            int Roleid = Convert.ToInt32(Session["Roleid"].ToString());
            string linenofunctionality = "CostCenter";
            string Createdby = Session["UID"].ToString();
            //  ccdetails based on roleid
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter> Eslist = _accountsBusiness.GetCloseCCDetailsbyRoleid(Roleid, linenofunctionality, Createdby);
            if (Eslist.Any())
            {
                CClst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddCostCenter>, List<LanroMex.Models.AddCostCenter>>(Eslist);
            }
            return View(CClst);
        }

        /// <summary>
        /// Bank close verifications for the caller's role, tagged "Bank".
        /// </summary>
        public ActionResult VerifyCloseBank()
        {
            List<AddBankDetails> Bnklst = new List<AddBankDetails>();
            int Roleid = Convert.ToInt32(Session["Roleid"].ToString());
            string linenofunctionality = "Bank";
            //  Bank Details based on roleid
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails> Eslist = _accountsBusiness.GetCloseBankDetailsbyRoleid(Roleid, linenofunctionality);
            if (Eslist.Any())
            {
                Bnklst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails>, List<LanroMex.Models.AddBankDetails>>(Eslist);
            }
            return View(Bnklst);
        }

        /// <summary>
        /// DCA close verifications for the caller's role, tagged "DCA".
        /// </summary>
        public ActionResult VerifyCloseDCA()
        {
            List<DCAdetails> Dcalst = new List<DCAdetails>();
            int Roleid = Convert.ToInt32(Session["Roleid"].ToString());
            string linenofunctionality = "DCA";
            //  DCA Details based on roleid
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCAdetails> Eslist = _accountsBusiness.GetCloseDCADetailsbyRoleid(Roleid, linenofunctionality);
            if (Eslist.Any())
            {
                Dcalst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCAdetails>, List<LanroMex.Models.DCAdetails>>(Eslist);
            }
            return View(Dcalst);
        }

        /// <summary>
        /// Sub-DCA close verifications for the caller's role, tagged "SubDCA".
        /// </summary>
        public ActionResult VerifyCloseSubDCA()
        {
            List<SubDCA> Subdcalst = new List<SubDCA>();
            int Roleid = Convert.ToInt32(Session["Roleid"].ToString());
            string linenofunctionality = "SubDCA";

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA> Eslist = _accountsBusiness.GetCloseSubDCADetailsbyRoleid(Roleid, linenofunctionality);
            if (Eslist.Any())
            {
                Subdcalst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>, List<LanroMex.Models.SubDCA>>(Eslist);
            }
            return View(Subdcalst);
        }

        /// <summary>
        /// Client close verifications for the caller's role, tagged "Client".
        /// </summary>
        public ActionResult VerifyCloseClient()
        {
            List<AddClient> Clientlist = new List<AddClient>();
            int Roleid = Convert.ToInt32(Session["Roleid"].ToString());
            string linenofunctionality = "Client";
            //  Client Details based on roleid
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient> Eslist = _accountsBusiness.GetCloseClientDetailsbyRoleid(Roleid, linenofunctionality);
            if (Eslist.Any())
            {
                Clientlist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddClient>, List<LanroMex.Models.AddClient>>(Eslist);
            }
            return View(Clientlist);
        }

        /// <summary>
        /// Sub-client close verifications for the caller's role, tagged "SubClient".
        /// </summary>
        public ActionResult VerifyCloseSubClient()
        {
            List<AddSubClient> Subclientlist = new List<AddSubClient>();
            int Roleid = Convert.ToInt32(Session["Roleid"].ToString());
            string linenofunctionality = "SubClient";
            //  SubClient Details based on roleid
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient> Eslist = _accountsBusiness.GetCloseSubClientDetailsbyRoleid(Roleid, linenofunctionality);
            if (Eslist.Any())
            {
                Subclientlist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddSubClient>, List<LanroMex.Models.AddSubClient>>(Eslist);
            }
            return View(Subclientlist);
        }

        /// <summary>
        /// The role id comes from the request rather than from session, so any role's cost centers
        /// can be asked for.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetUserCC(int Roleid)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> Eslist = _accountsBusiness.GetUserCC(Roleid);
            List<CostCenter> CClist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(Eslist);
            return Json(CClist);
        }

        /// <summary>
        /// Renders a multi-select with one "SelectDefault" option whose code is "0", and "CC-03"
        /// listed as selected.
        /// </summary>
        public ActionResult SampleMulti()
        {
            Users users = new Users();
            // GetList of costcenters for spider user
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> CCEslist = _accountsBusiness.GetUserCC(100);
            List<CostCenter> CClist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(CCEslist);
            users.UserCCList = new List<CostCenter>() { new CostCenter { CC_Code = "0", CC_Name = "SelectDefault" } };
            List<string> ss = new List<string>();
            ss.Add("CC-03");
            users.SelectedCCCode = ss;
            return View(users);
        }

        /// <summary>
        /// Scopes the sub-client check to the session role; a missing Roleid throws before the
        /// lookup.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult CheckSubClientbyClientCodebyRoleid(string ClientCode)
        {
            int Roleid = Convert.ToInt32(Session["Roleid"].ToString());
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CheckSubClient> Eslist = _accountsBusiness.CheckSubClientbyClientCodebyRoleid(ClientCode, Roleid);
            List<CheckSubClient> CheckList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CheckSubClient>, List<LanroMex.Models.CheckSubClient>>(Eslist);
            return Json(CheckList);
        }

        /// <summary>
        /// Loads the employee by username and adds the department and designation lists, then
        /// renders the UpdateUser view. Categories and cost centers are not loaded here.
        /// </summary>
        public ActionResult EditUserModal(string Username)
        {
            NewUsers users = new NewUsers();

            TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers Eslist = _accountsBusiness.GetEmployeeDetailsbyUser(Username);
            users = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers, LanroMex.Models.NewUsers>(Eslist);

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Departments> Deptlst = _accountsBusiness.GetAllDeparments();
            List<Departments> DeptList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Departments>, List<LanroMex.Models.Departments>>(Deptlst);
            users.DepartmentList = DeptList;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations> Designlst = _accountsBusiness.GetAllDesignations();
            List<Designations> Designationlst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations>, List<LanroMex.Models.Designations>>(Designlst);
            users.DesignationList = Designationlst;

            return View("UpdateUser", users);
        }

        /// <summary>
        /// Creates a role after stamping Createdby; failures are logged and rethrown.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewUserRole(BusinessRoles businessRole)
        {
            string Result = "";
            try
            {
                businessRole.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.BusinessRoles aLstRole = new TalvaroLocalApplication.BusinessLayer.DomainEntities.BusinessRoles();
                aLstRole = AutoMapper.Mapper.Map<LanroMex.Models.BusinessRoles, TalvaroLocalApplication.BusinessLayer.DomainEntities.BusinessRoles>(businessRole);
                Result = _accountsBusiness.SaveNewUserRole(aLstRole);
            }
            catch (Exception ex)
            {
                _logHelper.LogException(UserMessages.TalvaroUI, "", UserMessages.TalvaroUI, ex, "0", _controller + "SaveNewUserRole");
                throw ex;
            }
            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Master groups under one nature-of-group id, for cascading dropdowns.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetMasterGroupbsbyNature(string NatureGroupId)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup> Eslist = _accountsBusiness.GetMasterGroupbsbyNature(NatureGroupId);
            List<MasterGroup> MasterGrouplist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup>, List<LanroMex.Models.MasterGroup>>(Eslist);
            return Json(MasterGrouplist);
        }

        /// <summary>
        /// Sub-groups under one group id, the next level of the same cascade.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetAllSubGroupsbyGroupid(string GropupId)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup> Eslist = _accountsBusiness.GetAllSubGroupsbyGroupid(GropupId);
            List<SubGroup> SubGrouplist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup>, List<LanroMex.Models.SubGroup>>(Eslist);
            return Json(SubGrouplist);
        }

        /// <summary>
        /// New role partial with the cost center type list.
        /// </summary>
        public ActionResult ViewAddNewRole()
        {
            BusinessRoles roledetails = new BusinessRoles();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes> cctypelst = _accountsBusiness.GetCCTypes();
            List<CCTypes> cctypeslist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<LanroMex.Models.CCTypes>>(cctypelst);
            roledetails.CCtypeList = cctypeslist;
            return PartialView("AddNewRole", roledetails);
        }

        /// <summary>
        /// Edits the role bound from the request in place: roledetails points to that same object.
        /// When ApplicableForCC is exactly "Yes", the stored cost center types are loaded from
        /// ApplicableCCTypes, and their names and ids are set on the model so the view can
        /// preselect them.
        /// </summary>
        public ActionResult ViewUpdateRole(BusinessRoles Roledetails)
        {
            BusinessRoles roledetails = new BusinessRoles();
            roledetails = Roledetails;
            //map list of cctypes
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes> cctypelst = _accountsBusiness.GetCCTypes();
            List<CCTypes> cctypeslist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<LanroMex.Models.CCTypes>>(cctypelst);
            roledetails.CCtypeList = cctypeslist;
            // set selected cctypes
            if (Roledetails.ApplicableForCC=="Yes")
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRoles selectedroles = _accountsBusiness.GetRoleCCTypes(Roledetails.ApplicableCCTypes);
                UserRoles selectedRoleList = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRoles, LanroMex.Models.UserRoles>(selectedroles);
                roledetails.CCTypeNames = selectedRoleList.CCTypeNames;
                roledetails.CCTypeIDs = selectedRoleList.CCTypeIDs;
            }
            return PartialView("UpdateRole", roledetails);
        }
        /// <summary>
        /// Returns the cost center applicability for a role as one object.
        /// UpdateEmployeeRoleAssignModal uses the same call.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetUserCCByRoleid(int Roleid)
        {
            TalvaroLocalApplication.BusinessLayer.DomainEntities.UserApplicableforCC Eslist = _accountsBusiness.GetUserCCByRoleid(Roleid);
            UserApplicableforCC CClist = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserApplicableforCC, LanroMex.Models.UserApplicableforCC>(Eslist);
            return Json(CClist);
        }

        #region Term Loan Agency
        /// <summary>
        /// Term loan agency page with an empty model for the add form.
        /// </summary>
        public ActionResult TermLoanAgency()
        {
            AddTermLoan addnewTLA = new AddTermLoan();
            return View(addnewTLA);
        }
        /// <summary>
        /// Partial grid of all agencies, using the same empty-list rule as the other grids.
        /// </summary>
        public ActionResult ViewTLAgencyGrid()
        {
            List<AddTermLoan> Tlalst = new List<AddTermLoan>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan> Eslist = _accountsBusiness.GetAllATLDetails();
            if (Eslist.Any())
            {
                Tlalst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan>, List<LanroMex.Models.AddTermLoan>>(Eslist);
            }
            return PartialView("ViewTLAgencyGrid", Tlalst);
        }
        /// <summary>
        /// Saves a new agency after stamping role and creator.
        /// </summary>
        [HttpPost]
        public JsonResult SaveAgency(AddTermLoan agency)
        {
            string Result = "";
            try
            {
                agency.RoleId = Convert.ToInt32(Session["Roleid"]);
                agency.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan newagency = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan();
                newagency = AutoMapper.Mapper.Map<LanroMex.Models.AddTermLoan, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan>(agency);
                Result = _accountsBusiness.SaveAgency(newagency);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Edit with the same stamping as the save, routed to EditTermLoanAgency.
        /// </summary>
        [HttpPost]
        public JsonResult EditTermLoanAgency(AddTermLoan agency)
        {
            string Result = "";
            try
            {
                agency.RoleId = Convert.ToInt32(Session["Roleid"]);
                agency.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan newagency = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan();
                newagency = AutoMapper.Mapper.Map<LanroMex.Models.AddTermLoan, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan>(agency);
                Result = _accountsBusiness.EditTermLoanAgency(newagency);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Reports

        /// <summary>
        /// Report menu for the session role. Unlike GetMenuItems, it is loaded fresh on every call,
        /// and an empty result returns an empty array, not a placeholder.
        /// </summary>
        [HttpPostAttribute]
        public ActionResult GetMenuReportItems()
        {
            List<MenuItems> reportMenu = new List<MenuItems>();
            int RoleId = Convert.ToInt32(Session["Roleid"].ToString());
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MenuItems> Eslist = _accountsBusiness.GetMenuReportItems(RoleId);
            if (Eslist.Any())
            {
                reportMenu = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MenuItems>, List<LanroMex.Models.MenuItems>>(Eslist);
            }
            return new JsonResult()
            {
                Data = reportMenu,
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
            };
        }
        #endregion

        #region ConfigureApplication

        /// <summary>
        /// Tries CacheHelper under the shared key first; only on a miss is the menu loaded for the
        /// session role. When the loaded list is empty, Menu stays null and the JSON Data is null.
        /// </summary>
        [HttpPostAttribute]
        public ActionResult GetMenuConfigurationItems()
        {
            // The cast throws InvalidCastException if something other than a List<MenuItems> is
            // stored under this key.
            List<MenuItems> Menu = (List<MenuItems>)CacheHelper.Instance.GetValue(SYSTEM_ACCESS_CACHE_KEY);
            if (Menu == null)
            {
                int RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MenuItems> Eslist = _accountsBusiness.GetMenuConfigurationItems(RoleId);
                if (Eslist.Any())
                {                    Menu = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MenuItems>, List<LanroMex.Models.MenuItems>>(Eslist);
                }
            }
            return new JsonResult()
            {
                Data = Menu,
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
            };
        }

        #endregion

       
        #region Close Term Loan Agency
        /// <summary>
        /// Agency close screen. The mapped record gets the numeric id in ID and the code string in
        /// AgencyId, then the name from the query.
        /// </summary>
        public ActionResult ViewCloseAgency(int AgencyId, string AgencyCode, string AgencyName)
        {
            int RoleId = Convert.ToInt32(Session["Roleid"]);
            AddTermLoan TLAlst = new AddTermLoan();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan Eslist = _accountsBusiness.GetAgencyCloseVerificationPendings(AgencyId, RoleId, AgencyCode);
            TLAlst = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan, LanroMex.Models.AddTermLoan>(Eslist);
            TLAlst.ID = AgencyId;
            TLAlst.AgencyId = AgencyCode;
            TLAlst.AgencyName = AgencyName;
            return PartialView("ViewCloseAgency", TLAlst);
        }
        /// <summary>
        /// Files an agency close request with creator and role from session.
        /// </summary>
        [HttpPost]
        public JsonResult CloseAgencyNotifications(AddTermLoan saveNotification)
        {
            string Result = null;
            try
            {
                saveNotification.Createdby = Session["Createdby"].ToString();
                saveNotification.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan newTL = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan();
                newTL = AutoMapper.Mapper.Map<LanroMex.Models.AddTermLoan, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan>(saveNotification);
                Result = _accountsBusiness.CloseAgencyNotifications(newTL);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Term loan agency close verifications for the caller's role, tagged "TermLoanAgency".
        /// </summary>
        public ActionResult VerifyCloseTLAgency()
        {
            List<AddTermLoan> TLAlst = new List<AddTermLoan>();
            int Roleid = Convert.ToInt32(Session["Roleid"].ToString());
            string linenofunctionality = "TermLoanAgency";
            //  Term Loan Agency Details based on roleid
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan> Eslist = _accountsBusiness.GetCloseTLAgemcyDetailsbyRoleid(Roleid, linenofunctionality);
            if (Eslist.Any())
            {
                TLAlst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan>, List<LanroMex.Models.AddTermLoan>>(Eslist);
            }
            return View(TLAlst);
        }
        #endregion

        #region Left An Employee
        /// <summary>
        /// Loads the employee with the department and designation lists for the leaving-employee
        /// form.
        /// </summary>
        public ActionResult LeftEmployeeModal(string Username)
        {
            NewUsers users = new NewUsers();
            //  getting all user details
            TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers Eslist = _accountsBusiness.GetEmployeeDetailsbyUser(Username);
            users = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers, LanroMex.Models.NewUsers>(Eslist);

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Departments> Deptlst = _accountsBusiness.GetAllDeparments();
            List<Departments> DeptList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Departments>, List<LanroMex.Models.Departments>>(Deptlst);
            users.DepartmentList = DeptList;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations> Designlst = _accountsBusiness.GetAllDesignations();
            List<Designations> Designationlst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations>, List<LanroMex.Models.Designations>>(Designlst);
            users.DesignationList = Designationlst;

            return View("LeftEmployee", users);
        }
        /// <summary>
        /// Stamps Createdby and records the departure through UpdateLeftEmployee.
        /// </summary>
        [HttpPost]
        public JsonResult SubmitLeftEmployee(NewUsers usr)
        {
            string Result = null;
            try
            {
                usr.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers users = new TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers();
                users = AutoMapper.Mapper.Map<LanroMex.Models.NewUsers, TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers>(usr);
                Result = _accountsBusiness.UpdateLeftEmployee(users);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Department and Designation
        /// <summary>
        /// Saves a department stamped with CreatedBy from session.
        /// </summary>
        [HttpPost]
        public JsonResult SaveDepartment(Departments Dept)
        {
            string Result = null;
            try
            {
                Dept.CreatedBy = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Departments newDept = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Departments();
                newDept = AutoMapper.Mapper.Map<LanroMex.Models.Departments, TalvaroLocalApplication.BusinessLayer.DomainEntities.Departments>(Dept);
                Result = _accountsBusiness.SaveDepartment(newDept);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// JSON list of departments, from the same lookup the user forms use.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetAllDepartments()
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Departments> Eslist = _accountsBusiness.GetAllDeparments();
            List<Departments> DeptList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Departments>, List<LanroMex.Models.Departments>>(Eslist);
            return Json(DeptList);
        }
        /// <summary>
        /// JSON list of designations, from the same lookup the user forms use.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetAllDesignations()
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations> Eslist = _accountsBusiness.GetAllDesignations();
            List<Designations> Designationlst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations>, List<LanroMex.Models.Designations>>(Eslist);
            return Json(Designationlst);
        }

        /// <summary>
        /// Saves a designation stamped with Createdby from session.
        /// </summary>
        [HttpPost]
        public JsonResult SaveDesignation(Designations Design)
        {
            string Result = null;
            try
            {
                Design.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations newDesign = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations();
                newDesign = AutoMapper.Mapper.Map<LanroMex.Models.Designations, TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations>(Design);
                Result = _accountsBusiness.SaveDesignation(newDesign);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Employee Role Assign
        /// <summary>
        /// Role assignment form. It offers the roles GetUserRolesForRoleAssgin allows for the
        /// caller's session role, and the cost center list holds only a "Select" entry with code
        /// "0".
        /// </summary>
        public ActionResult EmployeeRoleAssignModal(string Username)
        {
            NewUsers users = new NewUsers();
            // Get User details
            TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers Eslist = _accountsBusiness.GetEmployeeDetailsbyUser(Username);
            users = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers, LanroMex.Models.NewUsers>(Eslist);
            //  get roles list
            int Roleid = Convert.ToInt32(Session["Roleid"]);
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRole> Rolelist = _accountsBusiness.GetUserRolesForRoleAssgin(Roleid);
            List<UserRole> RoleList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRole>, List<LanroMex.Models.UserRole>>(Rolelist);
            users.UserRoleList = RoleList;
            //   for hiding edit functionality
            users.UserCCList = new List<CostCenter>() { new CostCenter { CC_Code = "0", CC_Name = "Select" } };
            return View("EmployeeRoleAssign", users);
        }

        //Employee Role Assign
        [HttpPost]
        public JsonResult SaveEmpRoleAssign(NewUsers usr)
        {
            // Saves the role assignment and, when the result is exactly "Submitted", emails the
            // login details using the same SMTP settings and message layout as SaveNewUser. A mail
            // failure replaces the status with the exception message, and the assignment stays
            // saved.
            string Result = null;
            try
            {
                usr.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers users = new TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers();
                users = AutoMapper.Mapper.Map<LanroMex.Models.NewUsers, TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers>(usr);
                Result = _accountsBusiness.SaveEmpRoleAssign(users);
                if (Result == "Submitted")
                {
                    try
                    {
                        SmtpClient smtp = new SmtpClient(System.Configuration.ConfigurationManager.AppSettings["SmtpHost"], Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["SmtpPort"])); 
                        smtp.EnableSsl = true;
                        smtp.UseDefaultCredentials = false;
                        smtp.Credentials = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["SmtpUser"], System.Configuration.ConfigurationManager.AppSettings["SmtpPassword"]);
                        // The recipient is the posted work email; an invalid address throws and is
                        // caught below.
                        MailMessage msg = new MailMessage("it-support@mailer.example", usr.workemail);
                        msg.Subject = "New User Login Details";
                        msg.Body = "Hi,";
                        msg.Body += "<div>";
                        msg.Body += "<table cellpadding='4' cellspacing='0'>";
                        msg.Body += "<tr><td colspan='2' style='align:center'><div>  Your login Details: </div></td></tr>";
                        msg.Body += "<tr><td colspan='2' style='align:center'><div> User id  :  " + usr.Username + "</div></td></tr>";
                        msg.Body += "<tr><td colspan='2' style='align:center'><div> password : " + usr.OriginalPassword + "</div></td></tr>";
                        msg.Body += "</table>";
                        msg.Body += "</div>";
                        msg.IsBodyHtml = true;
                        msg.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
                        smtp.Send(msg);
                    }
                    catch (Exception ex)
                    {
                        Result = "Something went wrong Failed To Send Email to User";
                        Result = ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Loads the employee and the roles the caller may assign. For an Active employee it also
        /// loads the cost centers of the employee's role and records their count in RoleCCCount.
        /// When ApplicableForCC is "Yes", the employee's selected cost centers are appended after
        /// that count.
        /// </summary>
        public ActionResult UpdateEmployeeRoleAssignModal(string Username)
        {
            NewUsers users = new NewUsers();
            // Get User details
            TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers Eslist = _accountsBusiness.GetEmployeeDetailsbyUser(Username);
            users = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers, LanroMex.Models.NewUsers>(Eslist);
            //  get roles list
            int Roleid = Convert.ToInt32(Session["Roleid"]);
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRole> Rolelist = _accountsBusiness.GetUserRolesForRoleAssgin(Roleid);
            List<UserRole> RoleList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRole>, List<LanroMex.Models.UserRole>>(Rolelist);
            users.UserRoleList = RoleList;

            if (users.Status == "Active")
            {
                // if the roleassign exists then get the list of costcenters in that selected role
                //  If the Applicable CC Is Yes then get List of CC based on the selected role
                // get the list of selected cc for user details
                TalvaroLocalApplication.BusinessLayer.DomainEntities.UserApplicableforCC Eslist1 = _accountsBusiness.GetUserCCByRoleid(users.RoleId);
                UserApplicableforCC CClist = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserApplicableforCC, LanroMex.Models.UserApplicableforCC>(Eslist1);
                users.UserCCList = CClist.UserCC;
                // Taken before the selected cost centers are appended. With 5 role cost centers
                // and 2 selected, the list holds 7 entries and RoleCCCount is 5.
                int count = users.UserCCList.Count;
                users.RoleCCCount = count;
                if (users.ApplicableForCC == "Yes")
                {
                    // SelectedCCDetails must be non-null when ApplicableForCC is "Yes", or the
                    // foreach throws.
                    foreach (CostCenter i in users.SelectedCCDetails)
                    {
                        users.UserCCList.Add(new CostCenter { CC_Code = i.CC_Code, CC_Name = i.CC_Name });
                    }
                }
            }
            return View("UpdateRoleAssign", users);
        }

        /// <summary>
        /// Stamps Createdby and updates the role assignment; no email is sent here.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateEmpRoleAssign(NewUsers usr)
        {
            string Result = null;
            try
            {
                usr.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers users = new TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers();
                users = AutoMapper.Mapper.Map<LanroMex.Models.NewUsers, TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers>(usr);
                Result = _accountsBusiness.UpdateEmpRoleAssign(users);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region CC OverheadAndDepreciation
        /// <summary>
        /// Landing page with three fixed report types and a placeholder cost center entry; the real
        /// cost centers are loaded later by type.
        /// </summary>
        public ActionResult CCOverheadAndDepreciation()
        {
            CCOverheadDepreciation cc = new CCOverheadDepreciation();
            cc.TypesList = new List<CCODReporttypes>() { new CCODReporttypes { Type = "Accrued", TypeName = "Accrued" }, new CCODReporttypes { Type = "Depreciation", TypeName = "Depreciation" }, new CCODReporttypes { Type = "Overhead", TypeName = "Overhead" } };
            cc.CCCodesList = new List<CostCenter>() { new CostCenter { CC_Code = "0", CC_Name = "-Please Select-" } };
            return View(cc);
        }

        /// <summary>
        /// Cost centers for the fixed type "Accrued", fetched through the same GetCCForODAccrued
        /// call the JSON endpoint uses.
        /// </summary>
        public ActionResult AccruedInterestConfig()
        {
            string Otype = "Accrued";
            CCOverheadDepreciation cc = new CCOverheadDepreciation();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> Eslist = _accountsBusiness.GetCCForODAccrued(Otype);
            List<CostCenter> CClist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(Eslist);
            cc.CCCodesList = CClist;
            return View(cc);
        }

        /// <summary>
        /// Same as the accrued page but for type "Overhead".
        /// </summary>
        public ActionResult OverHeadPercentageConfig()
        {
            string Otype = "Overhead";
            CCOverheadDepreciation cc = new CCOverheadDepreciation();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> Eslist = _accountsBusiness.GetCCForODAccrued(Otype);
            List<CostCenter> CClist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(Eslist);
            cc.CCCodesList = CClist;
            return View(cc);
        }

        /// <summary>
        /// Depreciation form with fixed Add/Update operation types, the two depreciation kinds
        /// (value or percentage) and a placeholder cost center entry.
        /// </summary>
        public ActionResult DepreciationConfig()
        {
            CCOverheadDepreciation cc = new CCOverheadDepreciation();
            cc.OperationtypeList = new List<Operationtypes>() { new Operationtypes { OType = "Add", OTypeName = "Add" }, new Operationtypes { OType = "Update", OTypeName = "Update" } };
            cc.DeptypeList = new List<Deptype>() { new Deptype { Type = "DepreciationValue", TypeName = "DepreciationValue" }, new Deptype { Type = "DepreciationPercentage", TypeName = "DepreciationPercentage" } };
            cc.CCCodesList = new List<CostCenter>() { new CostCenter { CC_Code = "0", CC_Name = "Select" } };
            return View(cc);
        }

        /// <summary>
        /// The type string is passed through unchanged; the pages above use "Accrued" and
        /// "Overhead".
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetCCForODAccrued(string Otype)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> Eslist = _accountsBusiness.GetCCForODAccrued(Otype);
            List<CostCenter> CClist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(Eslist);
            return Json(CClist);
        }

        /// <summary>
        /// Returns the with-effect-from date rows as CCOverheadDepreciation objects.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult Getwefdate()
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation> Eslist = _accountsBusiness.Getwefdate();
            List<CCOverheadDepreciation> CClist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation>, List<LanroMex.Models.CCOverheadDepreciation>>(Eslist);
            return Json(CClist);
        }

        /// <summary>
        /// Accrued values for one cost center code.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetCCValue(string CCCvalue)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation> Eslist = _accountsBusiness.GetCCValue(CCCvalue);
            List<CCOverheadDepreciation> CClist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation>, List<LanroMex.Models.CCOverheadDepreciation>>(Eslist);
            return Json(CClist);
        }

        /// <summary>
        /// Overhead percentage rows for one cost center code.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetCCOverheadpercent(string CCCvalue)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation> Eslist = _accountsBusiness.GetCCOverheadpercent(CCCvalue);
            List<CCOverheadDepreciation> CClist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation>, List<LanroMex.Models.CCOverheadDepreciation>>(Eslist);
            return Json(CClist);
        }

        /// <summary>
        /// Partial grid of depreciation settings, using the same empty-list rule as the other
        /// grids.
        /// </summary>
        public ActionResult DepriciationConfigGrid()
        {
            List<CCOverheadDepreciation> Dclst = new List<CCOverheadDepreciation>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation> Eslist = _accountsBusiness.DepriciationConfigGrid();
            if (Eslist.Any())
            {
                Dclst = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation>, List<LanroMex.Models.CCOverheadDepreciation>>(Eslist);
            }
            return PartialView("DepriciationConfigGrid", Dclst);
        }

        /// <summary>
        /// Saves accrued-interest values stamped with creator and role.
        /// </summary>
        [HttpPost]
        public JsonResult SaveCCAccurateValues(CCOverheadDepreciation CCOD)
        {
            string Result = "";
            try
            {
                CCOD.Createdby = Session["Createdby"].ToString();
                CCOD.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation newEslst = new TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation();
                newEslst = AutoMapper.Mapper.Map<LanroMex.Models.CCOverheadDepreciation, TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation>(CCOD);
                Result = _accountsBusiness.SaveCCAccurateValues(newEslst);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves depreciation values stamped with creator and role.
        /// </summary>
        [HttpPost]
        public JsonResult SaveCCDepValues(CCOverheadDepreciation CCOD)
        {
            string Result = "";
            try
            {
                CCOD.Createdby = Session["Createdby"].ToString();
                CCOD.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation newlst = new TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation();
                newlst = AutoMapper.Mapper.Map<LanroMex.Models.CCOverheadDepreciation, TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation>(CCOD);
                Result = _accountsBusiness.SaveCCDepValues(newlst);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves overhead values stamped with creator and role.
        /// </summary>
        [HttpPost]
        public JsonResult SaveCCOverheadValues(CCOverheadDepreciation CCOD)
        {
            string Result = "";
            try
            {
                CCOD.Createdby = Session["Createdby"].ToString();
                CCOD.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation newlst = new TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation();
                newlst = AutoMapper.Mapper.Map<LanroMex.Models.CCOverheadDepreciation, TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation>(CCOD);
                Result = _accountsBusiness.SaveCCOverheadValues(newlst);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// PartialView without a name renders the view named after this action. The list is always
        /// mapped, even when empty.
        /// </summary>
        public ActionResult CCOverheadAndDepreciationGrid(string Type)
        {
            List<CCOverheadDepreciation> lstCCOD = new List<CCOverheadDepreciation>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation> Eslist = _accountsBusiness.GetCCAccurateDetails(Type);
            lstCCOD = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation>, List<LanroMex.Models.CCOverheadDepreciation>>(Eslist);
            return PartialView(lstCCOD);
        }
        /// <summary>
        /// Same data call as the accrued grid with the caller's Type; it renders its own partial
        /// named after this action.
        /// </summary>
        public ActionResult OverHeadPercentageConfigGrid(string Type)
        {
            List<CCOverheadDepreciation> lstCCOD = new List<CCOverheadDepreciation>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation> Eslist = _accountsBusiness.GetCCAccurateDetails(Type);
            lstCCOD = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCOverheadDepreciation>, List<LanroMex.Models.CCOverheadDepreciation>>(Eslist);
            return PartialView(lstCCOD);
        }

        /// <summary>
        /// Cost centers for the given overhead/depreciation type, returned as JSON.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetAccurateDepreciationCC(string Type)
        {
            List<CostCenter> dtCC = new List<CostCenter>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> Eslist = _accountsBusiness.GetCCForOD(Type);
            List<CostCenter> CClist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(Eslist);
            return Json(CClist);
        }

        /// <summary>
        /// The check takes no input from the request; the same business call runs whatever
        /// CategoryId is posted.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult CheckReportToForFirstUser(int CategoryId)
        {
            string Result = "";
            // check reportTo for first Employee added
            Result = _accountsBusiness.CheckReportToForFirstUser();
            return Json(Result);
        }

        /// <summary>
        /// The role id comes from the request, and the answer is wrapped as { Status } like the
        /// save actions.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult CheckCCForRole(int Roleid)
        {
            string Result = _accountsBusiness.CheckCCForRole(Roleid);
            return Json(new { Status = Result }, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
