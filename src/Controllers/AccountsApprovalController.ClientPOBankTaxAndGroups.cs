/*
 * Runs the verification step for accounts records: client purchase orders and their amendments,
 * bank accounts, GST and general taxes, master, sub and child groups, ledgers and client invoices.
 * Each record kind follows the same flow. A page action renders a view with no model. A Grid
 * action asks _accountsBusiness for the items pending for the Roleid held in Session and maps them
 * to view models, and a View action loads one item by its key. POST actions take the posted view
 * model, copy the user and role from Session into it where they do so, map it to the
 * business-layer entity with the static AutoMapper Mapper, and return the business result as JSON
 * under a data property.
 */
using AutoMapper;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex.Models;
using LanroMex.Models.Accounts;
using LanroMex.Models.Ledger;
using TalvaroTestApplication.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace LanroMex.Controllers
{
    public partial class AccountsApprovalController : Controller
    {
        #region " Verification Client PO "

        /// <summary>
        /// Lists client POs pending verification for the current role. It starts from an empty
        /// list, so the view always gets a non-null model even when nothing is pending. Session
        /// must hold Roleid, because ToString on a missing entry throws before the query runs.
        /// </summary>
        public ActionResult VerifyClientPOGrid()
        {
            List<ClientNewAndAmendPO> _clientPO = new List<ClientNewAndAmendPO>();
            string RoleId = Session["Roleid"].ToString();
            var clientPO = _accountsBusiness.GetVerificationClientPO(RoleId);
            // Any() needs a non-null result from the business call. The mapping runs only when at
            // least one PO is returned, so zero results render an empty grid.
            if (clientPO.Any())
            {
                _clientPO = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO>, List<ClientNewAndAmendPO>>(clientPO);
            }
            return View("VerifyClientPOGrid", _clientPO);
        }

        /// <summary>
        /// Loads one client PO by its number for review. The mapped result replaces the blank
        /// instance created first, so the view sees exactly what the mapper builds from the
        /// business entity. A Yes/No mobilization advance list is added afterwards, depending on
        /// Status.
        /// </summary>
        public ActionResult VerifyClientPOView(string PoNumber)
        {
            ClientNewAndAmendPO _clientPO = new ClientNewAndAmendPO();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO clientPO = _accountsBusiness.GetVerificationClientPObyNo(PoNumber);
            _clientPO = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO, ClientNewAndAmendPO>(clientPO);
            #region Moblization Adv DropDown
            // Status is compared as a string. For Status "0" the view gets two options, id "1" for
            // Yes and id "2" for No. For any other value, such as "1", Mobadvance keeps whatever
            // the mapping gave it.
            if (_clientPO.Status == "0")
            {
                _clientPO.Mobadvance = new List<MobilizationAdv>()
                                {
                                    new MobilizationAdv (){ movadvid="1", movadvname="Yes"},
                                    new MobilizationAdv (){ movadvid="2", movadvname="No"}
                                    };
            }
            #endregion
            return View("VerifyClientPOView", _clientPO);
        }

        /// <summary>
        /// Approves a client PO posted from the review view. Createdby and RoleId are overwritten
        /// from Session, so any values the form sent for those fields are replaced. The string
        /// returned by ApproveClientPO is sent back as data. Any exception is rethrown, so the
        /// caller gets an error response instead of JSON.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveClientPO(ClientNewAndAmendPO apprClientPO)
        {
            string success = null;
            try
            {
                // These assignments must come before Mapper.Map. The entity is a new object filled
                // from the view model at that moment, so later changes to apprClientPO would not
                // reach ApproveClientPO.
                apprClientPO.Createdby = Session["Createdby"].ToString();
                // Roleid is stored as text in Session and converted here. A non-numeric value
                // makes Convert.ToInt32 throw a FormatException, which the catch rethrows.
                apprClientPO.RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO clientPO = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO();
                clientPO = Mapper.Map<ClientNewAndAmendPO, TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO>(apprClientPO);
                success = _accountsBusiness.ApproveClientPO(clientPO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = success }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Uses the same Session stamping and mapping as ApproveClientPO. Here the business call
        /// reports a bool, so the JSON data is true or false rather than a string.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateClientPO(ClientNewAndAmendPO ClientPO)
        {
            bool success = false;
            try
            {
                ClientPO.Createdby = Session["Createdby"].ToString();
                ClientPO.RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO clientPO = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO();
                clientPO = Mapper.Map<ClientNewAndAmendPO, TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO>(ClientPO);
                success = _accountsBusiness.UpdateClientPO(clientPO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = success }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region " Verification Client Amend PO "

        /// <summary>
        /// Renders the amended-PO page with no model. The pending amendments themselves are
        /// produced by VerifyClientPOAmendGrid.
        /// </summary>
        public ActionResult VerifyClientPOAmend()
        {
            return View();
        }

        /// <summary>
        /// Follows the same pattern as the PO grid but calls the amendment query. An empty result
        /// still yields an empty, non-null list for the view.
        /// </summary>
        public ActionResult VerifyClientPOAmendGrid()
        {
            List<ClientNewAndAmendPO> _clientPO = new List<ClientNewAndAmendPO>();
            string RoleId = Session["Roleid"].ToString();
            var clientPO = _accountsBusiness.GetVerificationClientPOAmend(RoleId);
            if (clientPO.Any())
            {
                _clientPO = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO>, List<ClientNewAndAmendPO>>(clientPO);
            }
            return View("VerifyClientPOAmendGrid", _clientPO);
        }

        /// <summary>
        /// Fetches one amendment by its amend PO number. Unlike VerifyClientPOView, it adds no
        /// mobilization advance options, whatever the Status.
        /// </summary>
        public ActionResult VerifyClientPOAmendView(string AmendPoNumber)
        {
            ClientNewAndAmendPO _clientPO = new ClientNewAndAmendPO();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO clientPO = _accountsBusiness.GetVerificationClientPOAmendbyno(AmendPoNumber);
            _clientPO = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO, ClientNewAndAmendPO>(clientPO);
            return View("VerifyClientPOAmendView", _clientPO);
        }

        /// <summary>
        /// Approves a PO amendment after setting Createdby and RoleId from Session. The business
        /// result string is returned as data.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveClientPOAmend(ClientNewAndAmendPO apprAmendPO)
        {
            string success = null;
            try
            {
                apprAmendPO.Createdby = Session["Createdby"].ToString();
                apprAmendPO.RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO clientPO = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO();
                clientPO = Mapper.Map<ClientNewAndAmendPO, TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO>(apprAmendPO);
                success = _accountsBusiness.ApproveClientPOAmend(clientPO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = success }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves changes to an amendment. Unlike UpdateClientPO, the business call returns a
        /// string, so data here is a string rather than a bool.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateAmendPO(ClientNewAndAmendPO clientPo)
        {
            string success = null;
            try
            {
                clientPo.Createdby = Session["Createdby"].ToString();
                clientPo.RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO clientpo = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO();
                clientpo = Mapper.Map<ClientNewAndAmendPO, TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO>(clientPo);
                success = _accountsBusiness.UpdateAmendPO(clientpo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = success }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region " Verification Bank Accounts "

        /// <summary>
        /// Renders the bank account verification page with no model; its rows come from
        /// VerifyBankAccountsGrid.
        /// </summary>
        public ActionResult VerifyBankAccounts()
        {
            return View();
        }

        /// <summary>
        /// Lists bank accounts pending verification for the current role as AddBankDetails view
        /// models. Zero results give an empty list.
        /// </summary>
        public ActionResult VerifyBankAccountsGrid()
        {
            List<AddBankDetails> _bank = new List<AddBankDetails>();
            string RoleId = Session["Roleid"].ToString();
            var bank = _accountsBusiness.GetVerificationBankAccounts(RoleId);
            if (bank.Any())
            {
                _bank = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails>, List<AddBankDetails>>(bank);
            }
            return View("VerifyBankAccountsGrid", _bank);
        }

        /// <summary>
        /// Loads a single bank account by its integer id. Because the parameter is a non-nullable
        /// int, a request without a usable id cannot be bound and the action fails before the
        /// business call.
        /// </summary>
        public ActionResult VerifyBankAccountsView(int id)
        {
            AddBankDetails _bank = new AddBankDetails();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails bank = _accountsBusiness.GetVerificationBankbyid(id);
            _bank = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails, AddBankDetails>(bank);
            return View("VerifyBankAccountsView", _bank);
        }

        /// <summary>
        /// Approves a bank account without reading Session. No Createdby or RoleId is set here, so
        /// the business layer receives only what the posted model carries.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveBankAccounts(AddBankDetails apprBankAcc)
        {
            string success = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails bank = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails();
                bank = Mapper.Map<AddBankDetails, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails>(apprBankAcc);
                success = _accountsBusiness.ApproveBankAccounts(bank);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = success }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves a bank account that was sent back. It is the only action here that logs: on
        /// failure the exception goes to _logHelper, tagged with _controller plus the action name,
        /// before it is rethrown.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateReturnedbankAcc(AddBankDetails updateBank)
        {
            string success = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails bank = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails();
                bank = Mapper.Map<AddBankDetails, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddBankDetails>(updateBank);
                success = _accountsBusiness.UpdateReturnedbankAcc(bank);
            }
            catch (Exception ex)
            {
                _logHelper.LogException(UserMessages.TalvaroUI, "", UserMessages.TalvaroUI, ex, "0", _controller + "UpdateReturnedbankAcc");
                throw ex;
            }
            return Json(new { data = success }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region " Verification Tax GST "

        /// <summary>
        /// Renders the GST verification page with no model.
        /// </summary>
        public ActionResult VerifyTaxGST()
        {
            return View();
        }

        /// <summary>
        /// Lists GST taxes awaiting verification for the current role as CreateTaxes view models,
        /// or an empty list when there are none.
        /// </summary>
        public ActionResult VerifyTaxGSTGrid()
        {
            List<CreateTaxes> _gst = new List<CreateTaxes>();
            string RoleId = Session["Roleid"].ToString();
            var gst = _accountsBusiness.GetVerificationGstTaxes(RoleId);
            if (gst.Any())
            {
                _gst = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes>, List<CreateTaxes>>(gst);
            }
            return View("VerifyTaxGSTGrid", _gst);
        }

        /// <summary>
        /// Loads one GST tax by its integer id and maps it to CreateTaxes for the review view.
        /// </summary>
        public ActionResult VerifyTaxGSTView(int id)
        {
            CreateTaxes _gst = new CreateTaxes();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes gst = _accountsBusiness.GetVerificationGstTaxebyid(id);
            _gst = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes, CreateTaxes>(gst);
            return View("VerifyTaxGstView", _gst);
        }

        /// <summary>
        /// Approves a GST tax. On this model the creator property is CreatedBy, while the PO models
        /// use Createdby; both are filled from the same Session Createdby entry.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveTaxGST(CreateTaxes apprGst)
        {
            string success = null;
            try
            {
                apprGst.CreatedBy = Session["Createdby"].ToString();
                apprGst.RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes gst = new TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes();
                gst = Mapper.Map<CreateTaxes, TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes>(apprGst);
                success = _accountsBusiness.ApproveTaxGST(gst);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = success }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region " Verification Tax General "

        /// <summary>
        /// Renders the general tax verification page with no model.
        /// </summary>
        public ActionResult VerifyTaxGeneral()
        {
            return View();
        }

        /// <summary>
        /// General taxes share the CreateTaxes model with GST taxes and differ only in the business
        /// query used.
        /// </summary>
        public ActionResult VerifyTaxGeneralGrid()
        {
            List<CreateTaxes> _gentax = new List<CreateTaxes>();
            string RoleId = Session["Roleid"].ToString();
            var gentax = _accountsBusiness.GetVerificationGeneralTaxes(RoleId);
            if (gentax.Any())
            {
                _gentax = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes>, List<CreateTaxes>>(gentax);
            }
            return View("VerifyTaxGeneralGrid", _gentax);
        }

        /// <summary>
        /// The key parameter is named taxid, so the request must send taxid rather than id for
        /// binding to succeed.
        /// </summary>
        public ActionResult VerifyTaxGeneralView(int taxid)
        {
            CreateTaxes _gentax = new CreateTaxes();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes gentax = _accountsBusiness.GetVerificationGeneralTaxesbyid(taxid);
            _gentax = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes, CreateTaxes>(gentax);
            return View("VerifyTaxGeneralView", _gentax);
        }

        /// <summary>
        /// Approves a general tax, setting only RoleId from Session. Unlike ApproveTaxGST, no
        /// creator is copied in.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveTaxGeneral(CreateTaxes apprGeneraltax)
        {
            string success = null;
            try
            {
                apprGeneraltax.RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes gentax = new TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes();
                gentax = Mapper.Map<CreateTaxes, TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes>(apprGeneraltax);
                success = _accountsBusiness.ApproveTaxGeneral(gentax);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = success }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region " Verification Master Groups "

        /// <summary>
        /// Renders the master group verification page with no model.
        /// </summary>
        public ActionResult VerifyMasterGroups()
        {
            return View();
        }

        /// <summary>
        /// Lists master groups awaiting verification for the current role, or an empty list when
        /// there are none.
        /// </summary>
        public ActionResult VerifyMasterGroupsGrid()
        {
            List<MasterGroup> _mastergroup = new List<MasterGroup>();
            string RoleId = Session["Roleid"].ToString();
            var mastergroup = _accountsBusiness.GetVerificationMasterGroups(RoleId);
            if (mastergroup.Any())
            {
                _mastergroup = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup>, List<MasterGroup>>(mastergroup);
            }
            return View("VerifyMasterGroupsGrid", _mastergroup);
        }

        /// <summary>
        /// Master groups are keyed by a string GroupId, while sub groups and child groups use an
        /// int Id.
        /// </summary>
        public ActionResult VerifyMasterGroupView(string GroupId)
        {
            MasterGroup _mastergroup = new MasterGroup();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup mastergroup = _accountsBusiness.GetVerificationMasterGroupsbyid(GroupId);
            _mastergroup = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup, MasterGroup>(mastergroup);
            return View("VerifyMasterGroupView", _mastergroup);
        }

        /// <summary>
        /// Approves a master group after setting RoleId and Createdby from Session. Both must be
        /// set before the mapping so that the business entity carries them.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveMasterGroup(MasterGroup apprMastergroup)
        {
            string success = null;
            try
            {
                apprMastergroup.RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                apprMastergroup.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup mastergroup = new TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup();
                mastergroup = Mapper.Map<MasterGroup, TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup>(apprMastergroup);
                success = _accountsBusiness.ApproveMasterGroup(mastergroup);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = success }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region " Verification Sub Groups "

        /// <summary>
        /// Renders the sub group verification page with no model.
        /// </summary>
        public ActionResult VerifySubGroups()
        {
            return View();
        }

        /// <summary>
        /// Lists sub groups pending for the current role, mapped to SubGroup view models.
        /// </summary>
        public ActionResult VerifySubGroupsGrid()
        {
            List<SubGroup> _subgroup = new List<SubGroup>();
            string RoleId = Session["Roleid"].ToString();
            var subgroup = _accountsBusiness.GetVerificationSubGroupDetials(RoleId);
            if (subgroup.Any())
            {
                _subgroup = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup>, List<SubGroup>>(subgroup);
            }
            return View("VerifySubGroupsGrid", _subgroup);
        }

        /// <summary>
        /// Loads one sub group by its integer Id for review.
        /// </summary>
        public ActionResult VerifySubGroupsView(int Id)
        {
            SubGroup _subgroup = new SubGroup();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup subgroup = _accountsBusiness.GetVerificationSubGroupbyId(Id);
            _subgroup = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup, SubGroup>(subgroup);
            return View("VerifySubGroupsView", _subgroup);
        }

        /// <summary>
        /// Approves a sub group exactly as posted. Like ApproveBankAccounts, it copies nothing from
        /// Session.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveSubGroup(SubGroup apprsubgroup)
        {
            string success = null;
                try
                {
                    TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup subgroup = new TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup();
                    subgroup = Mapper.Map<SubGroup, TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup>(apprsubgroup);
                    success = _accountsBusiness.ApproveSubGroup(subgroup);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                return Json(new { data = success }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region " Child Groups View "
        /// <summary>
        /// Renders the child group verification page with no model.
        /// </summary>
        public ActionResult VerifyChildGroups()
        {
            return View();
        }

        /// <summary>
        /// Child groups use the same SubGroup view model as sub groups but their own business
        /// query, so both grids share one model type.
        /// </summary>
        public ActionResult VerifyChildGroupsGrid()
        {
            List<SubGroup> _childgroup = new List<SubGroup>();
            string RoleId = Session["Roleid"].ToString();
            var childgroup = _accountsBusiness.GetVerificationChildGroups(RoleId);
            if (childgroup.Any())
            {
                _childgroup = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup>, List<SubGroup>>(childgroup);
            }
            return View("VerifyChildGroupsGrid", _childgroup);
        }

        /// <summary>
        /// Loads one child group by Id into a SubGroup view model. This region has view actions
        /// only; there is no approve action for child groups.
        /// </summary>
        public ActionResult VerifyChildGroupView(int Id)
        {
            SubGroup _childgroup = new SubGroup();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup subgroup = _accountsBusiness.GetVerificationChildGroupbyId(Id);
            _childgroup = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup, SubGroup>(subgroup);
            return View("VerifyChildGroupView", _childgroup);
        }
        #endregion

        #region Verification Ledger View

        /// <summary>
        /// Renders the ledger verification page with no model.
        /// </summary>
        public ActionResult VerifyLedger()
        {
            return View();
        }

        /// <summary>
        /// Lists ledgers pending for the current role as LedgerDetails view models.
        /// </summary>
        public ActionResult VerifyLedgerGrid()
        {
            List<LedgerDetails> _ledger = new List<LedgerDetails>();
            string RoleId = Session["Roleid"].ToString();
            var ledger = _accountsBusiness.GetVerificationLedgerDetails(RoleId);
            if (ledger.Any())
            {
                _ledger = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerDetails>, List<LedgerDetails>>(ledger);
            }
            return View("VerifyLedgerGrid", _ledger);
        }

        /// <summary>
        /// Shows one ledger as LedgerDetails. ApproveLedger, by contrast, binds the posted form to
        /// LedgerCreation, so approval reads a different model type from the one shown.
        /// </summary>
        public ActionResult VerifyLedgerView(int Id)
        {
            LedgerDetails _ledger = new LedgerDetails();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerDetails ledger = _accountsBusiness.GetVerificationLedgerbyId(Id);
            _ledger = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerDetails, LedgerDetails>(ledger);
            return View("VerifyLedgerView", _ledger);
        }

        /// <summary>
        /// Approves a ledger after setting Createdby and RoleId from Session, then returns the
        /// business result string as data.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveLedger(LedgerCreation apprLedger)
        {

            string success = null;
            try
            {
                apprLedger.Createdby = Session["Createdby"].ToString();
                apprLedger.RoleId = Convert.ToInt32(Session["Roleid"].ToString());

                TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerCreation ledger = new TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerCreation();
                ledger = Mapper.Map<LedgerCreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.LedgerCreation>(apprLedger);
                success = _accountsBusiness.ApproveLedger(ledger);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = success }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Verification Client Invoice

        /// <summary>
        /// Renders the client invoice verification page with no model.
        /// </summary>
        public ActionResult VerifyClientInvoice()
        {
            return View();
        }

        /// <summary>
        /// Lists client invoices awaiting verification for the current role, or an empty list when
        /// there are none.
        /// </summary>
        public ActionResult VerifyClientInvoiceGrid()
        {
            List<ClientInvoiceCreation> _invoice = new List<ClientInvoiceCreation>();
            string RoleId = Session["Roleid"].ToString();
            var invoice = _accountsBusiness.GetVerificationClientInvoice(RoleId);
            if (invoice.Any())
            {
                _invoice = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation>, List<ClientInvoiceCreation>>(invoice);
            }
            return View("VerifyClientInvoiceGrid", _invoice);
        }

        /// <summary>
        /// Loads one invoice by its string invoice number for review.
        /// </summary>
        public ActionResult VerifyClientInvoiceView(string InvNo)
        {
            ClientInvoiceCreation _invoice = new ClientInvoiceCreation();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation invoice = _accountsBusiness.GetVerificationClientInvoicebyNo(InvNo);
            _invoice = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation, ClientInvoiceCreation>(invoice);
            return View("VerifyClientInvoiceView", _invoice);
        }

        /// <summary>
        /// Returns the tax lines of one invoice as JSON. There is no Any() check, so the list is
        /// mapped as returned and serialized straight to a JSON array; an empty list gives []. Json
        /// is called without AllowGet, which matches the HttpPost attribute on this action.
        /// </summary>
        [HttpPost]
        public JsonResult GetClientInvTaxDetailsbyInvno(string InvNo)
        {
            var clientTaxes = _accountsBusiness.GetClientInvTaxDetailsbyInvno(InvNo);
            var taxes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientTaxes>, List<ClientTaxes>>(clientTaxes);
            return Json(taxes);
        }

        /// <summary>
        /// Approves a client invoice. On this model the role property is Roleid, with a lower-case
        /// "id", filled from the same Session entry as RoleId elsewhere.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveClientInvoice(ClientInvoiceCreation apprInvoice)
        {
            string success = null;
            try
            {
                apprInvoice.CreatedBy = Session["Createdby"].ToString();
                apprInvoice.Roleid = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation invoice = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation();
                invoice = Mapper.Map<ClientInvoiceCreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation>(apprInvoice);
                success = _accountsBusiness.ApproveClientInvoice(invoice);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = success }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves an edited client invoice. As with UpdateClientPO, the business call returns a
        /// bool, which is sent back as data.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateClientInvoiceCreation(ClientInvoiceCreation clinetInv)
        {
            bool success = false;
            try
            {
                clinetInv.CreatedBy = Session["Createdby"].ToString();
                clinetInv.Roleid = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation invoice = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation();
                invoice = Mapper.Map<ClientInvoiceCreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation>(clinetInv);
                success = _accountsBusiness.UpdateClientInvoiceCreation(invoice);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = success }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Verification Client Recievable

        /// <summary>
        /// Renders the client receivable verification page with no model.
        /// </summary>
        public ActionResult VerifyClientRecievable()
        {
            return View();
        }

        #endregion
    }
}
