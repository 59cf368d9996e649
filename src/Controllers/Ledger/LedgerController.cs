/*
 * Serves the MVC pages and AJAX endpoints for maintaining an accounts hierarchy of master groups,
 * sub groups, child groups and ledgers. Each data action follows one path: it reads from or writes
 * through IAccountsBusinessLayer, converts between business-layer domain entities and web models
 * with the static AutoMapper mapper, and returns a view, a partial view or JSON. Write actions
 * first stamp the posted model with the creator and role held in session. They then map it to the
 * matching domain type and return the business layer's string reply under the JSON key
 * JsonResResult. The state the actions share is the business-layer instance built in the
 * constructor, plus the session values.
 */
using TalvaroLocalApplication.BusinessLayer;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex.Models;
using LanroMex.Models.Ledger;
using TalvaroTestApplication.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace LanroMex.Controllers.Ledger
{
    /// <summary>
    /// The class-level filter attribute applies to every action below, including the POST-only JSON
    /// endpoints.
    /// </summary>
    [CustomAuthenticationFilter]
    public class LedgerController : Controller
    {
        /// <summary>
        /// Handed to the business layer when the controller is built; none of the actions below
        /// call it themselves.
        /// </summary>
        INLogHelper _logHelper;
        /// <summary>
        /// Every read and write in this controller goes through this instance.
        /// </summary>
        IAccountsBusinessLayer _accountsBusiness;
        private static readonly string _controller = "Ledger Controller ";
        /// <summary>
        /// The default MVC controller factory calls a parameterless constructor and creates one
        /// controller per request, so each request gets its own log helper and business-layer
        /// object.
        /// </summary>
        public LedgerController()
        {
            // The log helper must exist before the business layer, which takes it as its only
            // constructor argument.
            _logHelper = new NLogHelper();
            _accountsBusiness = new TalvaroLocalApplication.BusinessLayer.AccountsBusinessLayer(_logHelper);
        }
        // GET: Ledger
        public ActionResult Index()
        {
            // Renders the view named after the action, with no model, by MVC convention;
            // LedgerCreation and GroupsTreeView do the same.
            return View();
        }

        public ActionResult LedgerCreation()
        {
            return View();
        }

        public ActionResult AddnewLedger()
        {
            // Builds the model for the add-ledger partial form.
            LanroMex.Models.Ledger.LedgerCreation _ledgerCreation = new LanroMex.Models.Ledger.LedgerCreation();
            // The group, sub group and account head lists each hold a single prompt entry with
            // value "0" (0 for the integer sub group id). The dropdowns therefore show -Please
            // Select- before any real options exist. The JSON actions below, such as GetSubGroup
            // and GetLedgerAccHeads, return the real options for these lists.
            _ledgerCreation.ledgerGroupList = new List<LanroMex.Models.Group> { new LanroMex.Models.Group { GroupId = "0", GroupName = "-Please Select-" } };
            _ledgerCreation.ledgerSGroupList = new List<LanroMex.Models.SubGroup> { new LanroMex.Models.SubGroup { Id = 0, Name = "-Please Select-" } };
            _ledgerCreation.ledgerAccHeadList = new List<LanroMex.Models.LedgerAccHead> { new LanroMex.Models.LedgerAccHead { AccHeadVal = "0", AccHeadName = "-Please Select-" } };

            // Ledger types are the only list filled from data here, and the mapped list replaces
            // the property as a whole.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerTypes> ledger = _accountsBusiness.GetLedgerTypes();
            _ledgerCreation.ledgerTypeList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerTypes>, List<LanroMex.Models.LedgerTypes>>(ledger);
            return PartialView("AddnewLedger", _ledgerCreation);
        }

        [HttpPost]
        public JsonResult GetSubGroup(string GropupId)
        {
            // Model binding fills GropupId from a posted field with the same name, ignoring case.
            // A request without that field passes null through to the business layer.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup> subGroups = _accountsBusiness.GetSubGroup(GropupId);
            List<LanroMex.Models.SubGroup> _subGroupList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup>, List<LanroMex.Models.SubGroup>>(subGroups);

            // Without JsonRequestBehavior.AllowGet, Json refuses GET requests, which is consistent
            // with the HttpPost attribute above.
            return Json(_subGroupList);
        }
        /// <summary>
        /// Subgroupid is a non-nullable int, so a request that omits it fails parameter binding
        /// with an exception before the body runs. The two string parameters simply arrive as null
        /// when absent.
        /// </summary>
        [HttpPost]
        public JsonResult GetLedgerAccHeads(string Groupid, int Subgroupid, string Ledgertype)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerAccHead> Ledgers = _accountsBusiness.GetLedgerAccHeads(Groupid, Subgroupid, Ledgertype);
            List<LanroMex.Models.LedgerAccHead> _ledgerAccHead = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerAccHead>, List<LanroMex.Models.LedgerAccHead>>(Ledgers);

            return Json(_ledgerAccHead);
        }
        [HttpPost]
        public JsonResult GetLedgerAccHeadsbyType(string Ledgertype)
        {
            // Like GetLedgerAccHeads, but filtered by ledger type alone, with no group or sub
            // group.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerAccHead> Ledgers = _accountsBusiness.GetLedgerAccHeadsbyLedgerType(Ledgertype);
            List<LanroMex.Models.LedgerAccHead> _ledgerAccHead = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerAccHead>, List<LanroMex.Models.LedgerAccHead>>(Ledgers);

            return Json(_ledgerAccHead);
        }
        [HttpPost]
        public JsonResult SaveLedger(LanroMex.Models.Ledger.LedgerCreation ledg)
        {

            string LedgeSave = null;
            try
            {
                // Session["Createdby"] must be present: if it is missing, ToString is called on
                // null and throws NullReferenceException. A missing Roleid instead becomes 0,
                // because Convert.ToInt32 returns 0 for null. Both values overwrite whatever the
                // client posted for Createdby and RoleId.
                ledg.Createdby = Session["Createdby"].ToString();
                ledg.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerCreation _domlegder = new TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerCreation();
                _domlegder = AutoMapper.Mapper.Map<LanroMex.Models.Ledger.LedgerCreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerCreation>(ledg);
                // The business layer's string reply is returned unchanged; the controller does not
                // inspect it.
                LedgeSave = _accountsBusiness.SaveLedger(_domlegder);
            }
            catch (Exception e)
            {
                // Any exception from reading the session, mapping or saving is rethrown. The
                // request then ends with an error response instead of a JSON body.
                throw e;
            }
            // HttpPost limits this action to POST, so AllowGet has no effect here. It is kept to
            // match the other save actions.
            return Json(new { JsonResResult = LedgeSave }, JsonRequestBehavior.AllowGet);
           
        }

        public ActionResult ViewLedgerDetailsGrid()
        {
            // Starts as an empty list so the partial view always receives a non-null model.
            List<LanroMex.Models.Ledger.LedgerDetails> _ledgerDetails = new List<LanroMex.Models.Ledger.LedgerDetails>();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerDetails> lstLegders = _accountsBusiness.GetAllLedgerDetails();
            // When there are no rows, mapping is skipped and the empty list is rendered. A null
            // return from the business layer would make Any throw ArgumentNullException.
            if (lstLegders.Any())
            {
                _ledgerDetails = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerDetails>, List<LanroMex.Models.Ledger.LedgerDetails>>(lstLegders);
            }
            return PartialView("ViewLedgerDetailsGrid", _ledgerDetails);
        }

        [HttpPost]
        public JsonResult EditLedger(LanroMex.Models.Ledger.LedgerCreation ledg)
        {

            string LedgeSave = null;
            try
            {
                // Uses the same stamping and mapping as SaveLedger; only the business call
                // differs, EditLedger instead of SaveLedger.
                ledg.Createdby = Session["Createdby"].ToString();
                ledg.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerCreation _domlegder = new TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerCreation();
                _domlegder = AutoMapper.Mapper.Map<LanroMex.Models.Ledger.LedgerCreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerCreation>(ledg);
                LedgeSave = _accountsBusiness.EditLedger(_domlegder);
            }
            catch (Exception e)
            {
                throw e;
            }
            return Json(new { JsonResResult = LedgeSave }, JsonRequestBehavior.AllowGet);

        }




        public ActionResult GroupsTreeView()
        {
            return View();
        }

        public ActionResult GroupAndSubGroup(string activetab)
        {
            List<LanroMex.Models.MasterWorkFlowStatus> _workflowStatusList = new List<LanroMex.Models.MasterWorkFlowStatus>();
            // The three fixed codes are joined into one comma-separated string, "126,128,130", and
            // sent in a single call together with the session role. A missing Roleid gives 0 here
            // as well.
            var ObjectList = "126" + "," + "128" + "," + "130";
            int roleid = Convert.ToInt32(Session["Roleid"]);
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterWorkFlowStatus> _workflowStatus = _accountsBusiness.GetMasterWorkFlowStatus(ObjectList, roleid);
            _workflowStatusList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterWorkFlowStatus>, List<LanroMex.Models.MasterWorkFlowStatus>>(_workflowStatus);
            // The mapped workflow status list is the whole model of the full view.
            return View(_workflowStatusList);
        }
        public ActionResult ViewGroupsGrid()
        {
            List<LanroMex.Models.MasterGroup> _masterGroupList = new List<LanroMex.Models.MasterGroup>();

            // Follows the same empty-list guard as ViewLedgerDetailsGrid, so an empty result
            // renders an empty grid.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup> lstMasterGroup = _accountsBusiness.GetAllMasterGroupDetials();
            if (lstMasterGroup.Any())
            {
                _masterGroupList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup>, List<LanroMex.Models.MasterGroup>>(lstMasterGroup);
            }
            return PartialView("ViewGroupsGrid", _masterGroupList);
        }

        public ActionResult AddNewGroup()
        {
            LanroMex.Models.MasterGroup masterGroup = new LanroMex.Models.MasterGroup();
            // The nature-of-group options are loaded into the form model before rendering. By
            // contrast, the add-ledger form preloads only prompt entries for its group lists.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NaturOfGroups> lstNatureGroup = _accountsBusiness.GetNatureofGroups();
            List<LanroMex.Models.NaturOfGroups> NatureGroupsList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NaturOfGroups>, List<LanroMex.Models.NaturOfGroups>>(lstNatureGroup);
            masterGroup.NatureofGroupsList = NatureGroupsList;

            return PartialView("AddNewGroup", masterGroup);
        }

       

        [HttpPost]
        public JsonResult SaveUpdateMasterGroup(LanroMex.Models.MasterGroup masterGroup)
        {
            string masterGroupSave = null;
            try
            {
                // Uses the same session stamping as the ledger writes: a missing Createdby throws,
                // and a missing Roleid becomes 0.
                masterGroup.Createdby = Session["Createdby"].ToString();
                masterGroup.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup _domlegder = new TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup();
                _domlegder = AutoMapper.Mapper.Map<LanroMex.Models.MasterGroup, TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup>(masterGroup);
                // The string reply comes back as JsonResResult, whether the business layer inserts
                // or updates.
                masterGroupSave = _accountsBusiness.SaveUpdateMasterGroup(_domlegder);
            }
            catch (Exception e)
            {
                throw e;
            }
            return Json(new { JsonResResult = masterGroupSave }, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public JsonResult UpdateMasterGroup(LanroMex.Models.MasterGroup masterGroup)
        {
            string masterGroupSave = null;
            try
            {
                // Identical to SaveUpdateMasterGroup except that it calls UpdateMasterGroup on the
                // business layer.
                masterGroup.Createdby = Session["Createdby"].ToString();
                masterGroup.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup _domlegder = new TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup();
                _domlegder = AutoMapper.Mapper.Map<LanroMex.Models.MasterGroup, TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup>(masterGroup);
                masterGroupSave = _accountsBusiness.UpdateMasterGroup(_domlegder);
            }
            catch (Exception e)
            {
                throw e;
            }
            return Json(new { JsonResResult = masterGroupSave }, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public JsonResult GetGroups()
        {
            // Returns every master group as JSON with no filter, unlike GetGroupsForLedger, which
            // narrows by ledger type and account head.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup> masterGroups = _accountsBusiness.GetGroups();
            List<LanroMex.Models.MasterGroup> _masterGroupList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup>, List<LanroMex.Models.MasterGroup>>(masterGroups);
            return Json(_masterGroupList);
        }
        [HttpPost]
        public JsonResult SaveSubGroup(LanroMex.Models.SubGroup subGroup)
        {
            string SubGroupSave = null;
            try
            {
                // Sub group writes follow the same sequence as the other writes: stamp from
                // session, map, call the business layer, wrap the reply.
                subGroup.Createdby = Session["Createdby"].ToString();
                subGroup.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup _domlegder = new TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup();
                _domlegder = AutoMapper.Mapper.Map<LanroMex.Models.SubGroup, TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup>(subGroup);
                SubGroupSave = _accountsBusiness.SaveSubGroup(_domlegder);
            }
            catch (Exception e)
            {
                throw e;
            }
            return Json(new { JsonResResult = SubGroupSave }, JsonRequestBehavior.AllowGet);

        }
        [HttpPost]
        public JsonResult UpdateSubGroup(LanroMex.Models.SubGroup subGroup)
        {
            string UpdateSubGroup = null;
            try
            {
                // Identical to SaveSubGroup apart from the business method, UpdateSubGroup.
                subGroup.Createdby = Session["Createdby"].ToString();
                subGroup.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup _domlegder = new TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup();
                _domlegder = AutoMapper.Mapper.Map<LanroMex.Models.SubGroup, TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup>(subGroup);
                UpdateSubGroup = _accountsBusiness.UpdateSubGroup(_domlegder);
            }
            catch (Exception e)
            {
                throw e;
            }
            return Json(new { JsonResResult = UpdateSubGroup }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult ViewSubGroupsGrid()
        {
            List<LanroMex.Models.SubGroup> _SubGroupList = new List<LanroMex.Models.SubGroup>();

            // Uses the same empty-list guard as the other grids before the SubGroup mapping.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup> lstSubGroup = _accountsBusiness.GetAllSubGroupDetials();
            if (lstSubGroup.Any())
            {
                _SubGroupList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup>, List<LanroMex.Models.SubGroup>>(lstSubGroup);
            }
            return PartialView("ViewSubGroupsGrid", _SubGroupList);
        }
        [HttpPost]
        public JsonResult GetSubGroupsForChildGroup()
        {
            // Takes no parameters, so the business layer alone decides which sub groups qualify.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup> SubGroups = _accountsBusiness.GetSubGroupsForChildGroup();
            List<LanroMex.Models.SubGroup> _SubGroupList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup>, List<LanroMex.Models.SubGroup>>(SubGroups);
            return Json(_SubGroupList);
        }
        [HttpPost]
        public JsonResult BindSubGroupsForChildGroup()
        {
            // Differs from GetSubGroupsForChildGroup only in the business method it calls; the
            // mapping and JSON shape are the same.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup> SubGroups = _accountsBusiness.BindSubGroupsForChildGroup();
            List<LanroMex.Models.SubGroup> _SubGroupList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup>, List<LanroMex.Models.SubGroup>>(SubGroups);
            return Json(_SubGroupList);
        }
        [HttpPost]
        public JsonResult SaveChildGroup(LanroMex.Models.SubGroup subGroup)
        {
            string ChildGroupSave = null;
            try
            {
                // Child groups reuse the SubGroup web model and domain type. Only the business
                // method called tells a child group write apart from a sub group write.
                subGroup.Createdby = Session["Createdby"].ToString();
                subGroup.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup _domlegder = new TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup();
                _domlegder = AutoMapper.Mapper.Map<LanroMex.Models.SubGroup, TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup>(subGroup);
                ChildGroupSave = _accountsBusiness.SaveChildGroup(_domlegder);
            }
            catch (Exception e)
            {
                throw e;
            }
            return Json(new { JsonResResult = ChildGroupSave }, JsonRequestBehavior.AllowGet);

        }
        [HttpPost]
        public JsonResult UpdateChildGroup(LanroMex.Models.SubGroup subGroup)
        {
            string UpdateChildGroupSave = null;
            try
            {
                // Identical to SaveChildGroup apart from calling UpdateChildGroup.
                subGroup.Createdby = Session["Createdby"].ToString();
                subGroup.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup _domlegder = new TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup();
                _domlegder = AutoMapper.Mapper.Map<LanroMex.Models.SubGroup, TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup>(subGroup);
                UpdateChildGroupSave = _accountsBusiness.UpdateChildGroup(_domlegder);
            }
            catch (Exception e)
            {
                throw e;
            }
            return Json(new { JsonResResult = UpdateChildGroupSave }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult ViewChildGroupsGrid()
        {
            List<LanroMex.Models.SubGroup> _SubGroupList = new List<LanroMex.Models.SubGroup>();

            // Child group rows come back as SubGroup entities, so the same SubGroup mapping and
            // empty-list guard serve this grid.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup> lstSubGroup = _accountsBusiness.GetAllChildGroupDetails();
            if (lstSubGroup.Any())
            {
                _SubGroupList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup>, List<LanroMex.Models.SubGroup>>(lstSubGroup);
            }
            return PartialView("ViewChildGroupsGrid", _SubGroupList);
        }
        [HttpPost]
        public JsonResult GetIncomeExpenditureAccountHeads()
        {
            // Returns the income and expenditure account heads as JSON, mapped one to one to the
            // web model.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.IncomeExpAccountHead> incomeExpAccountHeads = _accountsBusiness.GetIncomeExpenditureAccountHeads();
            List<LanroMex.Models.IncomeExpAccountHead> _incomeExpAccountHead = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.IncomeExpAccountHead>, List<LanroMex.Models.IncomeExpAccountHead>>(incomeExpAccountHeads);
            return Json(_incomeExpAccountHead);
        }
        [HttpPost]
        public JsonResult GetNatureOfGroups()
        {
            // Returns as JSON the same nature-of-group list that AddNewGroup loads into its form.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NaturOfGroups> incomeExpAccountNature = _accountsBusiness.GetNatureofGroups();
            List<LanroMex.Models.NaturOfGroups> _incomeExpAccouupNatureHead = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NaturOfGroups>, List<LanroMex.Models.NaturOfGroups>>(incomeExpAccountNature);
            return Json(_incomeExpAccouupNatureHead);
        }

        [HttpPost]
        public JsonResult GetGroupsForLedger(string Ledgertype, string AccHead, string AccHeadRef)
        {
            // The three strings pass straight through to the business layer, and any field not
            // posted arrives as null.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup> masterGroups = _accountsBusiness.GetGroupsForLedger(Ledgertype, AccHead, AccHeadRef);
            List<LanroMex.Models.MasterGroup> _MasterGroupList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup>, List<LanroMex.Models.MasterGroup>>(masterGroups);
            return Json(_MasterGroupList);

        }

        [HttpPost]
        public JsonResult GetSubGroupsForLedger(string Ledgertype, string AccHead, string AccHeadRef,  string Groupid)
        {
            // Takes the same filters as GetGroupsForLedger plus Groupid, which limits the result
            // to sub groups of that group.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup> subGroups = _accountsBusiness.GetSubGroupsForLedger(Ledgertype, AccHead, AccHeadRef, Groupid);
            List<LanroMex.Models.SubGroup> _SubGroupList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup>, List<LanroMex.Models.SubGroup>>(subGroups);
            return Json(_SubGroupList);
        }

        /// <summary>
        /// MasterGroups, SubGroups, ChildGroups and SampleBar each render the view with their own
        /// name, without a model.
        /// </summary>
        public ActionResult MasterGroups()
        {
            return View();
        }

        public ActionResult SubGroups()
        {
            return View();
        }

        public ActionResult ChildGroups()
        {
            return View();
        }
        public ActionResult SampleBar()
        {
            return View();
        }
    }
}
