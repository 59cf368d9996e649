/*
 * Serves purchase workflow screens: supplier invoice approval, closing and verifying SPPO records,
 * multi-line transfer receipts, daily issues and their approval, transit days, tax number and GST
 * configuration lookups, and employee asset allocation. Most actions follow one path: read the
 * role, user and creator values from session, copy a web model onto its business-layer domain
 * entity with AutoMapper, call the controller's _PurchaseBusiness service, and return either a
 * view or a JSON object of the form { Data = status }. Page actions return a shell view, grid
 * actions load lists, view actions load or seed a single record, and POST actions save. All
 * actions depend on the session keys "Roleid", "Createdby" and "UID" being set before they are
 * called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using AutoMapper;
using TalvaroLocalApplication.BusinessLayer;
using System.Web.UI.WebControls;
using LanroMex.Models.Purchase;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Data;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using System.Web;
using LanroMex.Models;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;
using Microsoft.AspNet.SignalR;
using Newtonsoft.Json;
using System.Data.SqlClient;
using TableDependency.SqlClient;

namespace LanroMex.Controllers.Purchase
{
    /// <summary>
    /// Purchase Controller All functions releated to Purchase Business operations
    /// </summary>
    public partial class PurchaseController : Controller
    {
        #region Update Invoice Debit And Credit
        /// <summary>
        /// Session values replace whatever RoleId and CreatedBy the posted invoice carried.
        /// Convert.ToInt32 turns a missing "Roleid" into 0, but a missing "Createdby" makes
        /// ToString throw. The business layer's status string is returned unchanged.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveSupplierInvoice(SupplierPOInvoice InvData)
        {
            string status = null;
            try
            {
                InvData.RoleId = Convert.ToInt32(Session["Roleid"]);
                InvData.CreatedBy = Session["Createdby"].ToString();
                var InvBusinessData = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SupplierPOInvoice();
                InvBusinessData = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.SupplierPOInvoice, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SupplierPOInvoice>(InvData);
                status = _PurchaseBusiness.ApproveSupplierInvoice(InvBusinessData);

            }
            catch (Exception e)
            {
                throw e;
            }
            // The client reads the outcome from the Data property, which is null when the business
            // call returns null. AllowGet lets this JSON also be served to GET requests.
            return Json(new { Data = status }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Service Purchase Order Close
        /// <summary>
        /// Returns the default view with no model; the list of records comes from SPPOCloseGrid.
        /// </summary>
        public ActionResult SPPOClose()
        {
            return View();
        }

        /// <summary>
        /// Lists the SPPO records offered for closing, filtered by the session role and user id;
        /// either value becomes 0 when its session entry is missing.
        /// </summary>
        public ActionResult SPPOCloseGrid()
        {
            List<SPPO> SPPO = new List<SPPO>();
            int Roleid = Convert.ToInt32(Session["Roleid"]);
            int UID = Convert.ToInt32(Session["UID"]);
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO> allSPPO = _PurchaseBusiness.GetCloseSPPO(Roleid, UID);
            // On an empty result the mapping is skipped and the empty list created above is kept,
            // so the partial view always gets a non-null model.
            if (allSPPO.Any())
            {
                SPPO = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO>, List<LanroMex.Models.Purchase.SPPO>>(allSPPO);
            }
            return PartialView(SPPO);
        }
        /// <summary>
        /// Loads one SPPO by the three-part key of PO number, cost centre code and vendor code. Its
        /// Remarks text holds the terms as a '|'-separated string, which is unpacked into TermsList
        /// for display. A null Remarks value would make Split throw.
        /// </summary>
        public ActionResult CloseSPPOView(string ServicePONo, string CCCode, string VendorCode)
        {
            SPPO SPPO = new SPPO();
            var BusinessMrrDetails = _PurchaseBusiness.GetSPPObyNo(ServicePONo, CCCode, VendorCode);
            SPPO = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO, LanroMex.Models.Purchase.SPPO>(BusinessMrrDetails);
            string[] arrTermsList;
            string TermList = SPPO.Remarks;
            List<ItemTerms> itemTNandCList = new List<ItemTerms>();
            // For Remarks "TermA||TermB|" Split gives "TermA", "", "TermB" and "", and the empty
            // check below keeps only TermA and TermB, in their original order.
            arrTermsList = TermList.Split('|');
            foreach (var termList in arrTermsList)
            {
                if (termList != "")
                {
                    ItemTerms itemTnandC = new ItemTerms();
                    itemTnandC.Term = termList;
                    itemTNandCList.Add(itemTnandC);
                }
            }
            SPPO.TermsList = itemTNandCList;

            return PartialView(SPPO);
        }
        /// <summary>
        /// Seeds the confirmation partial with only the three key values and makes no
        /// business-layer lookup.
        /// </summary>
        public ActionResult SPPOCloseconfirmation(string ServicePONo, string CCCode, string VendorCode)
        {
            SPPO SPPO = new SPPO();
            SPPO.SPPONo = ServicePONo;
            SPPO.CCCode = CCCode;
            SPPO.VendorCode = VendorCode;
            return PartialView(SPPO);
        }
        /// <summary>
        /// Same pattern as ApproveSupplierInvoice: the session role and creator overwrite the
        /// posted values before the record is mapped and closed.
        /// </summary>
        [HttpPost]
        public JsonResult CloseSPPO(SPPO clSPPO)
        {
            string status = null;
            try
            {
                clSPPO.RoleId = Convert.ToInt32(Session["Roleid"]);
                clSPPO.CreatedBy = Session["Createdby"].ToString();
                var clSPPOBusinessData = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO();
                clSPPOBusinessData = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.SPPO, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO>(clSPPO);
                status = _PurchaseBusiness.CloseSPPO(clSPPOBusinessData);

            }
            catch (Exception e)
            {
                throw e;
            }
            return Json(new { Data = status }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region TransferReciept Multi
        /// <summary>
        /// For TR
        /// </summary>
        /// <returns></returns>

        public ActionResult TransferRecieptMulti()
        {
            return View("TransferRecieptMulti");
        }
        /// <summary>
        /// The grid is filtered only by the role string; the "UID" session entry must still be
        /// present or ToString throws.
        /// </summary>
        public ActionResult TransferRecieptMultiGrid()
        {
            List<TransferReciept> allA = new List<TransferReciept>();

            string CreatedBy = Session["UID"].ToString();
            string Roleid = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.TransferReciept> alldata = _PurchaseBusiness.GetTransferRecieptMultiGridDetails(Roleid);
            if (alldata.Any())
            {
                allA = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.TransferReciept>, List<TransferReciept>>(alldata);
            }
            return View("TransferRecieptMultiGrid", allA);
        }

        /// <summary>
        /// Copies the query values into an otherwise empty model and makes no lookup. The receipt
        /// lines are fetched by GridTransferRecieptMultiData, which takes the same Mrrno and PoNo
        /// values.
        /// </summary>
        public ActionResult TransferRecieptMultiView(string Mrrno, string Type, string IndentNo, string Moid, string MrrType, string CCType, string PoNo)
        {
            TransferReciept TRObj = new TransferReciept();
            TRObj.Mrrno = Mrrno;
            TRObj.Type = Type;
            TRObj.IndentNo = IndentNo;
            TRObj.Moid = Moid;
            TRObj.MrrType = MrrType;
            TRObj.CCType = CCType;
            TRObj.PoNo = PoNo;
            return View("TransferRecieptMultiView", TRObj);
        }

        /// <summary>
        /// Unlike the other grids, there is no emptiness check before mapping, so the partial
        /// receives whatever list the mapper returns, wrapped in the Data property of
        /// ItemsTransferRecieptData.
        /// </summary>
        public ActionResult GridTransferRecieptMultiData(string Mrrno, string Pono)
        {
            ItemsTransferRecieptData DirectMrr = new ItemsTransferRecieptData();
            var Fdata = _PurchaseBusiness.GridTransferRecieptMultiData(Mrrno, Pono);
            var TRstbl = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.TransferReciept>, List<TransferReciept>>(Fdata);
            DirectMrr.Data = TRstbl;
            return PartialView("TransferRecieptDataMultiGrid", DirectMrr);
        }

        /// <summary>
        /// Each per-item argument (codes, basics, amounts, raised and received quantities) arrives
        /// as a single string covering every line. The strings are stored untouched for the
        /// business layer to interpret, and the two sums arrive as strings too. Creator and role
        /// always come from session, not from the request.
        /// </summary>
        [HttpPost]
        public JsonResult SaveVendorTransferRecieptMulti(string ItemCodes, string Basics, string Amts, string RaisedQtys, string RecievedQtys,
            string Remarks, string SumRaisedQty, string SumRecievedQty, string Pono, string Rid, string Date, string Indno, string Oldmrr)
        {
            string Result = null;
            try
            {
                TransferReciept TRmodel = new TransferReciept();
                TRmodel.ItemCodes = ItemCodes;
                TRmodel.Basic = Basics;
                TRmodel.Amts = Amts;
                TRmodel.RaisedQty = RaisedQtys;
                TRmodel.RecievedQty = RecievedQtys;
                TRmodel.Remarks = Remarks;
                TRmodel.SumRaisedQty = SumRaisedQty;
                TRmodel.SumRecievedQty = SumRecievedQty;
                TRmodel.PoNo = Pono;
                TRmodel.Rid = Rid;
                TRmodel.CreatedBy = Session["Createdby"].ToString();
                TRmodel.Roleid = Session["Roleid"].ToString();
                TRmodel.Date = Date;
                TRmodel.IndentNo = Indno;
                TRmodel.OldMrrno = Oldmrr;

                var TRBusinessdata = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.TransferReciept();
                TRBusinessdata = AutoMapper.Mapper.Map<TransferReciept, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.TransferReciept>(TRmodel);

                Result = _PurchaseBusiness.SaveVendorTransferRecieptMulti(TRBusinessdata);
                // Sends "Added" to every client connected to NotificationHub. This happens after
                // any save that returns, whatever text Result holds, but not when the save throws.
                IHubContext hub = GlobalHost.ConnectionManager.GetHubContext<NotificationHub>();
                hub.Clients.All.notify("Added");
            }
            catch (Exception ex)
            {
                throw ex;

            }
            return Json(new { Data = Result }, JsonRequestBehavior.AllowGet);

        }
        #endregion

        #region VerifySPPORC

        // GET: Verify SPPO RC
        public ActionResult VerifySPPOClose()
        {
            return View();
        }
        /// <summary>
        /// Lists SPPO closures awaiting verification for the session role only. The role is
        /// stringified first, so a missing "Roleid" throws here instead of becoming 0.
        /// </summary>
        public ActionResult VerifySPPOCloseGrid()
        {
            List<SPPO> SPPO = new List<SPPO>();
            int RoleId = Convert.ToInt32(Session["Roleid"].ToString());
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO> allSPPO = _PurchaseBusiness.GetVerificationSPPOClose(RoleId);
            if (allSPPO.Any())
            {
                SPPO = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO>, List<LanroMex.Models.Purchase.SPPO>>(allSPPO);
            }
            return PartialView(SPPO);
        }
        /// <summary>
        /// Loads the record and parses its terms exactly as CloseSPPOView does, then also unpacks
        /// the approval trail from ApprovedUser.
        /// </summary>
        public ActionResult VerifySPPOCloseView(string ServicePONo, string CCCode, string VendorCode)
        {
            SPPO SPPO = new SPPO();
            var BusinessMrrDetails = _PurchaseBusiness.GetSPPObyNo(ServicePONo, CCCode, VendorCode);
            SPPO = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO, LanroMex.Models.Purchase.SPPO>(BusinessMrrDetails);
            string[] arrTermsList;
            string TermList = SPPO.Remarks;
            List<ItemTerms> itemTNandCList = new List<ItemTerms>();
            arrTermsList = TermList.Split('|');
            foreach (var termList in arrTermsList)
            {
                if (termList != "")
                {
                    ItemTerms itemTnandC = new ItemTerms();
                    itemTnandC.Term = termList;
                    itemTNandCList.Add(itemTnandC);
                }
            }
            SPPO.TermsList = itemTNandCList;

            // ApprovedUser is a "||"-separated list of "role:employee" pairs. For example,
            // "RoleA:EmpX||RoleB:EmpY" yields two entries, with Rolename RoleA and Empname EmpX
            // first. A null value would make Split throw.
            string ApproveUser = SPPO.ApprovedUser; string[] arrApprovedUser;
            List<ApprovedUserDetails> ApprovedUserList = new List<ApprovedUserDetails>();
            var strsplit = new string[] { "||" };
            arrApprovedUser = ApproveUser.Split(strsplit, StringSplitOptions.RemoveEmptyEntries);
            foreach (var approvedUser in arrApprovedUser)
            {
                if (approvedUser != "")
                {
                    // Every entry needs at least one ':'. Without one, Data has a single element
                    // and reading Data[1] throws; any text after a second ':' is ignored.
                    string[] Data = approvedUser.Split(':');
                    ApprovedUserDetails AUD = new ApprovedUserDetails();
                    AUD.Rolename = Data[0];
                    AUD.Empname = Data[1];
                    ApprovedUserList.Add(AUD);
                }
            }
            SPPO.ApprUserList = ApprovedUserList;
            return PartialView(SPPO);
        }

        #endregion
        /// <summary>
        /// Returns invoices available for payment for the given vendor, PO and type. Because Json
        /// is called without AllowGet, MVC refuses to serve this result to GET requests.
        /// </summary>
        [HttpPost]
        public JsonResult GetPOInvoiceForPayment(string Vendor, string PO, string type)
        {
            var allDataFrompayment = _PurchaseBusiness.GetPOInvoiceForPayment(Vendor, PO, type);
            List<SPPOInvoice> POInvoiceForPayment = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice>, List<LanroMex.Models.Purchase.SPPOInvoice>>(allDataFrompayment);
            return Json(POInvoiceForPayment);
        }
        #region Daily Issue
        /// <summary>
        /// Builds the form's dropdown data: cost centres visible to this user and role, all item
        /// categories, and two fixed search modes.
        /// </summary>
        public ActionResult DailyIssue()
        {
            DailyIssue DailyIssue = new DailyIssue();
            string UID = Session["UID"].ToString();
            string roleid = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssueCC> _allCostCenterCodesDI = _PurchaseBusiness.GetCostCenterCodesDI(UID, roleid);
            List<LanroMex.Models.Purchase.DailyIssueCC> _viewallCostCenterCodesDI = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssueCC>, List<LanroMex.Models.Purchase.DailyIssueCC>>(_allCostCenterCodesDI);
            DailyIssue.DailyFromCCList = _viewallCostCenterCodesDI;
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCategoryTypeIndent> _alldataDI = _PurchaseBusiness.GetcategoriesDI();
            List<LanroMex.Models.Purchase.ItemCategoryTypeIndent> _viewalldataDI = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCategoryTypeIndent>, List<LanroMex.Models.Purchase.ItemCategoryTypeIndent>>(_alldataDI);
            DailyIssue.DailyItemCategoryList = _viewalldataDI;
            // The selection ids are the literal strings "1" (item code) and "2" (item name); any
            // code that branches on the chosen search mode has to use these same values.
            DailyIssue.DailyItemSelectionTypeList = new List<ItemSelectionType>{
                    new ItemSelectionType
                     {
                          Selectionid = "1",
                          SelectionValue = "Search By Item Code"
                     },
                     new ItemSelectionType
                     {
                          Selectionid = "2",
                          SelectionValue = "Search By Item Name"
                     }
                 };
            return View(DailyIssue);
        }
        /// <summary>
        /// Maps and saves the posted model as it arrives; unlike SaveDailyIssueItems, no session
        /// role or creator is added.
        /// </summary>
        [HttpPost]
        public JsonResult SaveIssueItems(LanroMex.Models.Purchase.DailyIssue Item)
        {
            string Status = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue TranItem = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue();
                TranItem = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.DailyIssue, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue>(Item);
                Status = _PurchaseBusiness.SaveIssueItems(TranItem);
            }
            catch (Exception e)
            {
                throw e;
            }
            return Json(new { Data = Status }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Fetches the issuable items for a cost centre under the session role and wraps them in
        /// ItemsIssueData for the "DailyIssueDatatable" partial.
        /// </summary>
        public ActionResult ItemsDailyIssueSK(string cccode)
        {
            ItemsIssueData ItemsFCON = new ItemsIssueData();
            string roleid = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue> GetItemsFCON = _PurchaseBusiness.GetItemsDailyIssueSK(cccode, roleid);
            List<LanroMex.Models.Purchase.DailyIssue> viewGetItemsFCON = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue>, List<LanroMex.Models.Purchase.DailyIssue>>(GetItemsFCON);
            ItemsFCON.Data = viewGetItemsFCON;
            return PartialView("DailyIssueDatatable", ItemsFCON);
        }
        /// <summary>
        /// Passes the posted model straight to the business delete; which fields identify the rows
        /// is decided there.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteDailyIssueItems(LanroMex.Models.Purchase.DailyIssue Ind)
        {
            string Status = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue Indbusinessdata = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue();
                Indbusinessdata = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.DailyIssue, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue>(Ind);
                Status = _PurchaseBusiness.DeleteDailyIssueItems(Indbusinessdata);
            }
            catch (Exception e)
            {
                throw e;
            }
            return Json(new { Data = Status }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Stamps the session role and creator onto the model as strings before mapping, so these
        /// values never come from the client.
        /// </summary>
        [HttpPost]
        public JsonResult SaveDailyIssueItems(LanroMex.Models.Purchase.DailyIssue Ind)
        {
            string Status = null;
            try
            {
                Ind.RoleID = Session["Roleid"].ToString();
                Ind.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue Indbusinessdata = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue();
                Indbusinessdata = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.DailyIssue, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue>(Ind);
                Status = _PurchaseBusiness.SaveDailyIssueItems(Indbusinessdata);
            }
            catch (Exception e)
            {
                throw e;
            }
            return Json(new { Data = Status }, JsonRequestBehavior.AllowGet);
        }
        #endregion
        #region Verify DailyIssue
        /// <summary>
        /// The view names are spelled "Verfiy…", unlike the action names. Renaming either the
        /// action or the view file does not update the other.
        /// </summary>
        public ActionResult VerifyDailyIssue()
        {
            return View("VerfiyDailyIssue");
        }
        /// <summary>
        /// Filters the pending issues by the session role, creator and user id; all three entries
        /// must exist or ToString throws.
        /// </summary>
        public ActionResult VerifyDailyIssueGrid()
        {
            List<DailyIssue> IssueDet = new List<DailyIssue>();
            string Roleid = Session["Roleid"].ToString();
            string Createdby = Session["Createdby"].ToString();
            string UID = Session["UID"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue> allIssue = _PurchaseBusiness.VerifyDailyIssueGrid(Roleid, Createdby, UID);
            if (allIssue.Any())
            {
                IssueDet = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue>, List<LanroMex.Models.Purchase.DailyIssue>>(allIssue);
            }
            return View("VerfiyDailyIssueGrid", IssueDet);
        }
        /// <summary>
        /// Seeds the approval view with the transaction number, MOID and cost centre; the item
        /// lines are loaded by ViewDailyIssueDetailsGridView.
        /// </summary>
        public ActionResult VerifyDailyIssueView(string Tranno, string MOID, string CC)
        {
            DailyIssue DailyIssueTran = new DailyIssue();
            DailyIssueTran.Tranno = Tranno;
            DailyIssueTran.MOID = MOID;
            DailyIssueTran.CCCode = CC;


            return View("VerfiyDailyIssueView", DailyIssueTran);
        }
        /// <summary>
        /// Makes two business calls. Item lines are keyed by both transaction number and cost
        /// centre, while remarks are keyed by transaction number alone. Both results go into one
        /// ItemsIssueData.
        /// </summary>
        public ActionResult ViewDailyIssueDetailsGridView(string Tranno,string CCCode)
        {
            ItemsIssueData DIpItemsData = new ItemsIssueData();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue> alldIpItems = _PurchaseBusiness.GetDailyIssueDetails(Tranno, CCCode);
            List<LanroMex.Models.Purchase.DailyIssue> viewalldIpItems = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue>, List<LanroMex.Models.Purchase.DailyIssue>>(alldIpItems);
            DIpItemsData.Data = viewalldIpItems;
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue> Rdata = _PurchaseBusiness.GetDailyIssueRemarks(Tranno);
            List<LanroMex.Models.Purchase.DailyIssue> Vrdata = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue>, List<LanroMex.Models.Purchase.DailyIssue>>(Rdata);
            DIpItemsData.Remarks = Vrdata;
            return PartialView(DIpItemsData);
        }
        /// <summary>
        /// Builds a fresh model from the arguments instead of binding one. The approval decision
        /// travels in Status and the comment in Remarks, while creator and role are taken from
        /// session.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveDailyIssue(string Tranno, string appstatus, string Remarks, string Crtdby)
        {
            string Status = null;
            try
            {
                LanroMex.Models.Purchase.DailyIssue Approve = new LanroMex.Models.Purchase.DailyIssue();
                string roleid = Session["Roleid"].ToString();
                Approve.Tranno = Tranno;
                Approve.Status = appstatus;
                Approve.Remarks = Remarks;
                Approve.Createdby = Session["Createdby"].ToString();
                Approve.RoleID = Session["Roleid"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue approvebusinessdata = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue();
                approvebusinessdata = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.DailyIssue, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DailyIssue>(Approve);
                Status = _PurchaseBusiness.ApproveDailyIssue(approvebusinessdata);
            }
            catch (Exception e)
            {
                throw e;
            }
            return Json(new { Data = Status }, JsonRequestBehavior.AllowGet);
        }
        #endregion
        #region Transit Days
        public ActionResult TransitDays()
        {
            return View();
        }
        /// <summary>
        /// Asks the business layer for transit rows as untyped objects and hands them to the view
        /// as a DataTable.
        /// </summary>
        public ActionResult TransitDaysGrid()
        {
            DateTime Todaydate = DateTime.Now.AddHours(11).AddMinutes(30).AddSeconds(8);
            // The date passed on is midnight at the start of the next day. A request at 15:00 on
            // the 10th sends 00:00 on the 11th.
            Todaydate = DateTime.Today.AddDays(1);
            // Serializing to JSON and reading it back with Json.NET turns the anonymous rows into
            // a DataTable whose columns are named after the JSON properties. An empty list becomes
            // "[]" and gives an empty table.
            List<object> iData = _PurchaseBusiness.GetTransitGridData(Todaydate);
            //Serialize
            string ser_iData = JsonConvert.SerializeObject(iData);
            //Deserialize
            DataTable dt = (DataTable)JsonConvert.DeserializeObject(ser_iData, (typeof(DataTable)));

            return PartialView("TransitDaysGrid", dt);
        }
        /// <summary>
        /// Loads the quantity lines for the PO and transit type. POData is assigned only when at
        /// least one row comes back; otherwise it keeps the model's default.
        /// </summary>
        public ActionResult TransitDaysDetails(string pono, string TransitType)
        {
            TransitDays TD = new TransitDays();
            TD.PONO = pono;
            TD.Transtype = TransitType;
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.POQuantityData> allPOQuantity = _PurchaseBusiness.GetPODetailsforExpiry(pono, TransitType);
            if (allPOQuantity.Any())
            {
                TD.POData = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.POQuantityData>, List<LanroMex.Models.Purchase.POQuantityData>>(allPOQuantity);
            }
            return PartialView(TD);
        }
        /// <summary>
        /// Same session-stamping and mapping pattern as CloseSPPO, applied to the transit days
        /// entry.
        /// </summary>
        [HttpPost]
        public JsonResult SaveTransitDays(TransitDays TD)
        {
            string status = null;
            try
            {
                TD.RoleId = Convert.ToInt32(Session["Roleid"]);
                TD.CreatedBy = Session["Createdby"].ToString();
                var TDBusinessData = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.TransitDays();
                TDBusinessData = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.TransitDays, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.TransitDays>(TD);
                status = _PurchaseBusiness.SaveTransitDays(TDBusinessData);

            }
            catch (Exception e)
            {
                throw e;
            }
            return Json(new { Data = status }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region TaxType
        /// <summary>
        /// Returns the GST numbers matching the tax type and the party it is for. The data is
        /// mapped to the web TaxNo model and served only to POST requests.
        /// </summary>
        [HttpPost]
        public JsonResult GetVendorClientGSTNos(string Taxtype,string Taxfor)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TaxNo> alltaxdata = _PurchaseBusiness.GetVendorClientGSTNos(Taxtype,Taxfor);
            List<LanroMex.Models.TaxNo> viewalltaxdata = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TaxNo>, List<LanroMex.Models.TaxNo>>(alltaxdata);
            return Json(viewalltaxdata);
        }
        /// <summary>
        /// Forwards all nine strings unchanged, including InvDate, which is not parsed here. A
        /// single configuration object is mapped back and returned.
        /// </summary>
        [HttpPost]
        public JsonResult GetInvoiceGSTConfigDCASDCA(string CompanyGST, string VendorClientGSTNo, string InvoiceType, string Cccode,string Taxtype,string PONO,string InvDate, string Configtyp, string VendorOrClient)
        {
            TalvaroLocalApplication.BusinessLayer.DomainEntities.GSTConfigData GSTData = _PurchaseBusiness.GetInvoiceGSTConfigDCASDCA(CompanyGST, VendorClientGSTNo, InvoiceType, Cccode, Taxtype,PONO,InvDate, Configtyp, VendorOrClient);
            LanroMex.Models.GSTConfigData viewGSTData = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.GSTConfigData, LanroMex.Models.GSTConfigData>(GSTData);
            return Json(viewGSTData);
        }

        #endregion
        #region Employee Asset Allocation
        /// <summary>
        /// Offers the full employee list, which is fetched without any role or user filter.
        /// </summary>
        public ActionResult EmployeeAssetAllocation()
        {
            EmployeeAssetAllocation DailyIssue = new EmployeeAssetAllocation();
            string UID = Session["UID"].ToString();
            string roleid = Session["Roleid"].ToString();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Employees> _allEmployee = _PurchaseBusiness.Getemployees();
            List<LanroMex.Models.Purchase.Employees> _viewallEmployee = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Employees>, List<LanroMex.Models.Purchase.Employees>>(_allEmployee);
            DailyIssue.EmployeeList = _viewallEmployee;
            return View(DailyIssue);
        }
        /// <summary>
        /// Passes the typed prefix and the cost centre code through to the business lookup and
        /// returns the matching allocations as JSON.
        /// </summary>
        [HttpPost]
        public JsonResult AutoCompleteEmpAsset(string prefix, string CCCode)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation> RequestData = _PurchaseBusiness.AutoCompleteEmpAsset(prefix, CCCode);
            List<LanroMex.Models.Purchase.EmployeeAssetAllocation> ViewRequestData = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation>, List<LanroMex.Models.Purchase.EmployeeAssetAllocation>>(RequestData);
            return Json(ViewRequestData);
        }
        #endregion
    }

}
