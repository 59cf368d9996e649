/*
 * Serves the MVC actions for verifying supplier purchase orders and for the items-transfer
 * workflow: raising a transfer, adding and removing its items, verifying it level by level,
 * returning it for update, and viewing receipts. Each action reads identity values from Session
 * under the keys "UID", "Roleid" and "Createdby", calls _PurchaseBusiness, and uses AutoMapper to
 * convert between the MVC models and the DomainEntities.Purchase types in both directions. Page
 * actions return full views filled with lookup lists. Grid actions return partial views wrapped in
 * ItemsTransferData or ItemsTransferRecieptData, and write actions return JSON shaped as { Result
 * = string }. The verify and update pages receive Refno, a present level and a define level, and
 * their grid partials pass these back to the business layer.
 */
using LanroMex.Models;
using LanroMex.Models.Purchase;
using DomainEntities = TalvaroLocalApplication.BusinessLayer.DomainEntities;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ClosedXML.Excel;
namespace LanroMex.Controllers.Purchase
{
    public partial class PurchaseController : Controller
    {
        /// <summary>
        /// Builds the supplier PO verification page from the record found by PONo and IndentNo. It
        /// unpacks two delimited strings on the record into lists for the view and totals the line
        /// amounts.
        /// </summary>
        public ActionResult VerifySupplierPOView(string PONo, string IndentNo)
        {
            SupplierPO SupplierPO = new SupplierPO();
            DomainEntities.Purchase.SupplierPO results = _PurchaseBusiness.GetVerificationSupplierPObyPO(PONo, IndentNo);

            SupplierPO = AutoMapper.Mapper.Map<DomainEntities.Purchase.SupplierPO, SupplierPO>(results);

            string remarks = SupplierPO.Remarks;

            List<ItemTerms> Iterms = new List<ItemTerms>();



            // Remarks holds terms separated by single pipes, and empty pieces are dropped. For
            // example, "a|b||c|" splits into "a","b","","c","", which gives the three terms a, b
            // and c in their original order.
            string[] Sremarks = remarks.Split('|');
            foreach (string itm in Sremarks)
            {
                if (itm != "")
                {
                    ItemTerms itms = new ItemTerms();
                    itms.Term = itm;
                    Iterms.Add(itms);
                }
            }

            SupplierPO.TermsList = Iterms;



            string UserList = SupplierPO.ApprovedUser;

            List<ApprovedUserDetails> list = new List<ApprovedUserDetails>();

          

            // ApprovedUser holds entries separated by a double pipe, each written as "Role:Name".
            // For example, "R1:E1||R2:E2" yields two entries, and RemoveEmptyEntries drops the
            // empty pieces that leading, trailing or doubled separators would produce.
            string[] userlis = UserList.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);

          
            foreach (string LstMsg in userlis)
            {
                if (LstMsg != "")
                {

                    // Only the first two colon-separated parts are used, as role and employee
                    // name, and any further parts are ignored. An entry with no colon has no index
                    // 1, so reading itms[1] throws IndexOutOfRangeException.
                    string[] itms = LstMsg.Split(':');
                    ApprovedUserDetails lst = new ApprovedUserDetails();
                    lst.Rolename = itms[0];
                    lst.Empname = itms[1];
                    
                    list.Add(lst);
                }
            }

            SupplierPO.ApprUserList = list;
            // IndentTotal is the plain sum of Amount over every PO line. For example, lines of
            // 100.50 and 200 give 300.50, and an empty PODataList gives 0.
            decimal IndentAmount = 0;
            foreach (POQuantityData data in SupplierPO.PODataList)
            {
                IndentAmount = IndentAmount + data.Amount;
            }
            SupplierPO.IndentTotal = IndentAmount;
            return View("VerifySupplierPOView", SupplierPO);
        }

        /// <summary>
        /// Posted RoleId and CreatedBy values are replaced with the session's values before
        /// mapping, so the business layer always receives the current session identity.
        /// Convert.ToInt32 turns a missing "Roleid" into 0, while a missing "Createdby" makes
        /// ToString throw.
        /// </summary>
        [HttpPost]

        public JsonResult ApproveSupplierPO(SupplierPO poData)
        {
            string result = null;
            try
            {


                poData.RoleId = Convert.ToInt32(Session["Roleid"]);
                poData.CreatedBy = Session["Createdby"].ToString();


                DomainEntities.Purchase.SupplierPO SupplierPO = new DomainEntities.Purchase.SupplierPO();

                SupplierPO = AutoMapper.Mapper.Map<SupplierPO, DomainEntities.Purchase.SupplierPO>(poData);

                result = _PurchaseBusiness.ApproveSupplierPO(SupplierPO);

            }
            catch (Exception objException)
            {
                throw objException;
            }

            // The JSON carries the business layer's string unchanged, and AllowGet lets the same
            // response be served to GET requests.
            return Json(new
            {
                Result = result,
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Prepares the new-transfer entry page. It sets approval levels for the current role,
        /// source cost centers for the current user, item categories and fixed dropdown lists.
        /// </summary>
        public ActionResult ItemsTransfer()
        {
            ItemsTransfer IT = new ItemsTransfer();
            ItemsTransfer IT1 = new ItemsTransfer();
            string Createdby = Session["UID"].ToString();
            string Roleid = Session["Roleid"].ToString();
            string IndentMOID = "";
            // The role id "112" selects the MOID "284" and every other role selects "282".
            // UpdateItemsTransferView repeats the same mapping, so both pages read their levels in
            // the same way.
            if (Roleid == "112")
            {
                IndentMOID = "284";
            }
            else
            {
                IndentMOID = "282";
            }

            DomainEntities.Purchase.ItemsTransfer lstname = _PurchaseBusiness.GetIndentLevelsIT(IndentMOID, Roleid);
            IT1 = AutoMapper.Mapper.Map<DomainEntities.Purchase.ItemsTransfer, ItemsTransfer>(lstname);
            // Only the three level fields are copied from the mapped lookup result onto the page
            // model. The model's other properties stay at their defaults.
            IT.IndentPresentLevel = IT1.IndentPresentLevel;
            IT.IndentDefineLevel = IT1.IndentDefineLevel;
            IT.NewItemDefineLevel = IT1.NewItemDefineLevel;

            // The source cost center list is filtered by both the user id from "UID" and the role.
            List<DomainEntities.Purchase.FromCC> RstH = _PurchaseBusiness.GetCentralCostCenterCodesIT(Createdby, Roleid);
            List<FromCC> Rsts = AutoMapper.Mapper.Map<List<DomainEntities.Purchase.FromCC>, List<FromCC>>(RstH);
            IT.FromCCList = Rsts;

            //standard
            List<DomainEntities.Purchase.ItemCategoryTypeIndent> ss = _PurchaseBusiness.GetIndentcategoriesIT();
            List<ItemCategoryTypeIndent> s = AutoMapper.Mapper.Map<List<DomainEntities.Purchase.ItemCategoryTypeIndent>, List<ItemCategoryTypeIndent>>(ss);
            IT.ItemCategoryList = s;

            // The destination list starts with a single placeholder whose id is "0".
            // GetCostCenterTOCC returns the real destination entries for a chosen source cost
            // center.
            IT.ToCCList = new List<ToCC>{
                new ToCC{
                    CCID="0",CCVAL="Select"
                }

            };

            // Defines two search modes with the ids "1" (by item code) and "2" (by item name).
            IT.ItemSelectionTypeList = new List<ItemSelectionType>
           {
               new ItemSelectionType
               {
                   Selectionid="1",SelectionValue="Search By Item Code"
               },
               new ItemSelectionType
               {
                   Selectionid="2",SelectionValue="Search By Item Name"
               }
           };

            #region To Test CSK
            // Seven day options, each with an id equal to its displayed value, from 1 to 7.
            IT.NoofDaysList = new List<NoofDays>
           {
               new NoofDays{
                   Daysid="1",DaysVal="1"
               },
               new NoofDays{
                   Daysid="2",DaysVal="2"
               },
               new NoofDays{
                   Daysid="3",DaysVal="3"
               },
               new NoofDays{
                   Daysid="4",DaysVal="4"
               },
               new NoofDays{
                   Daysid="5",DaysVal="5"
               },
               new NoofDays{
                   Daysid="6",DaysVal="6"
               },
               new NoofDays{
                   Daysid="7",DaysVal="7"
               }
           };
            #endregion
            return View(IT);
        }

        /// <summary>
        /// Returns item suggestions that match the typed prefix, using the search type, category
        /// and cost center posted with it. The filtering is done by the business layer, and this
        /// action only maps the result list to JSON.
        /// </summary>
        [HttpPost]
        public JsonResult AutoCompleteItemTransfer(string prefix, string Type, string Cat, string CC)
        {
            List<DomainEntities.Purchase.ItemsTransfer> SearchResult = _PurchaseBusiness.GetAutoCompleteItemTransfer(prefix, Type, Cat,CC);
            List<ItemsTransfer> Result = AutoMapper.Mapper.Map<List<DomainEntities.Purchase.ItemsTransfer>, List<ItemsTransfer>>(SearchResult);
            return Json(Result);
        }

        /// <summary>
        /// Lists entries for a given cost center type and maps them to view models for JSON.
        /// </summary>
        [HttpPost]
        public JsonResult GetCostCenterTypeIT(string CType)
        {
            List<DomainEntities.Purchase.ItemsTransfer> SearchResult = _PurchaseBusiness.GetCostCenterTypeIT(CType);
            List<ItemsTransfer> Result = AutoMapper.Mapper.Map<List<DomainEntities.Purchase.ItemsTransfer>, List<ItemsTransfer>>(SearchResult);
            return Json(Result);
        }

        /// <summary>
        /// Returns destination cost centers for the source CC, scoped by the session user id and
        /// role, in the same way as the source list is built.
        /// </summary>
        [HttpPost]
        public JsonResult GetCostCenterTOCC(string CC)
        {
            string Createdby = Session["UID"].ToString();
            string Roleid = Session["Roleid"].ToString();
            List<DomainEntities.Purchase.ToCC> SearchResult = _PurchaseBusiness.GetCentralCostCenterCodesITTO(Createdby, Roleid, CC);
            List<ToCC> Result = AutoMapper.Mapper.Map<List<DomainEntities.Purchase.ToCC>, List<ToCC>>(SearchResult);
            return Json(Result);
        }

        /// <summary>
        /// Maps one posted transfer item and saves it. Unlike SaveItemsTransfer, no session values
        /// are stamped onto the model first.
        /// </summary>
        [HttpPost]
        public JsonResult SaveItemsTransferItems(ItemsTransfer Item)
        {
            string result = null;
            try
            {
                DomainEntities.Purchase.ItemsTransfer ITItems = new DomainEntities.Purchase.ItemsTransfer();
                ITItems = AutoMapper.Mapper.Map<ItemsTransfer, DomainEntities.Purchase.ItemsTransfer>(Item);

                result = _PurchaseBusiness.SaveItemsTransferItems(ITItems);

            }
            catch (Exception objException)
            {
                throw objException;
            }

            return Json(new
            {
                Result = result,
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders the item grid for a cost center code, scoped by the session role, as a partial
        /// view.
        /// </summary>
        public ActionResult ViewItemTransferDetails(string cccode)
        {
            ItemsTransferData STD = new ItemsTransferData();
            string Roleid = Session["Roleid"].ToString();
            List<DomainEntities.Purchase.ItemsTransfer> sdwd = _PurchaseBusiness.GetItemTransferDetails(cccode, Roleid);
            List<ItemsTransfer> Result1 = AutoMapper.Mapper.Map<List<DomainEntities.Purchase.ItemsTransfer>, List<ItemsTransfer>>(sdwd);
            STD.Data = Result1;
            return PartialView(STD);
        }

        #region ///CSK Form///

        /// <summary>
        /// Same shape as ViewItemTransferDetails, but the rows come from GetItemTransferDetailscsk.
        /// </summary>
        public ActionResult ItemsTransferCSK(string cccode)
        {
            ItemsTransferData STD = new ItemsTransferData();
            string Roleid = Session["Roleid"].ToString();
            List<DomainEntities.Purchase.ItemsTransfer> sdwd = _PurchaseBusiness.GetItemTransferDetailscsk(cccode, Roleid);
            List<ItemsTransfer> Result1 = AutoMapper.Mapper.Map<List<DomainEntities.Purchase.ItemsTransfer>, List<ItemsTransfer>>(sdwd);
            STD.Data = Result1;
            return PartialView(STD);
        }

        #endregion

        /// <summary>
        /// Maps the posted item and asks the business layer to delete it. The result string is
        /// returned as JSON.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteItemsTransferItem(ItemsTransfer Ind)
        {
            string result = null;
            try
            {
              
                DomainEntities.Purchase.ItemsTransfer onItems = new DomainEntities.Purchase.ItemsTransfer();
                onItems = AutoMapper.Mapper.Map<ItemsTransfer, DomainEntities.Purchase.ItemsTransfer>(Ind);

                result = _PurchaseBusiness.DeleteItemsTransferItem(onItems);

            }
            catch (Exception objException)
            {
                throw objException;
            }

            return Json(new
            {
                Result = result,
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Submits the transfer as a whole. RoleID and Createdby are overwritten from the session,
        /// and Createdby comes from the "Createdby" key here, while the entry page reads the user
        /// from "UID".
        /// </summary>
        [HttpPost]
        public JsonResult SaveItemsTransfer(ItemsTransfer Ind)
        {
            string result = null;
            try
            {
               

                Ind.RoleID = Session["Roleid"].ToString();

                Ind.Createdby = Session["Createdby"].ToString();

                DomainEntities.Purchase.ItemsTransfer onIndent = new DomainEntities.Purchase.ItemsTransfer();
                onIndent = AutoMapper.Mapper.Map<ItemsTransfer, DomainEntities.Purchase.ItemsTransfer>(Ind);

                result = _PurchaseBusiness.SaveItemsTransfer(onIndent);

            }
            catch (Exception objException)
            {
                throw objException;
            }

            return Json(new
            {
                Result = result,
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the shell page only. Its grid comes from VerifyItemsTransferGrid.
        /// </summary>
        public ActionResult VerifyItemsTransfer()
        {
            return View();
        }

        /// <summary>
        /// Loads the transfers waiting for the current role and user to verify. It passes the role
        /// id, the "Createdby" value and the "UID" value as three separate arguments.
        /// </summary>
        public ActionResult VerifyItemsTransferGrid()
        {

            List<ItemsTransfer> Results = new List<ItemsTransfer>();


            string LogCode = Session["Roleid"].ToString();

            string Createdby = Session["Createdby"].ToString();

            string Empcode = Session["UID"].ToString();

            List<DomainEntities.Purchase.ItemsTransfer> onRes = _PurchaseBusiness.VerifyItemsTransferGrid(LogCode, Createdby, Empcode);

            // When the business layer returns no rows, the view still receives an empty list
            // rather than a mapped one.
            if (onRes.Any())
            {
                Results = AutoMapper.Mapper.Map<List<DomainEntities.Purchase.ItemsTransfer>, List<ItemsTransfer>>(onRes);
            }

            return View("VerifyItemsTransferGrid", Results);
        }

        /// <summary>
        /// Builds the verification page. It first reads the levels for the given MOID and role,
        /// then copies the route values onto the mapped model, so those fields always reflect the
        /// request. Note that CType is stored in CCType and Indno in IndentNo.
        /// </summary>
        public ActionResult VerifyItemsTransferView(string Refno, string MOID, string Rowid, string CType, string Indno)
        {

            ItemsTransfer ItemsTra = new ItemsTransfer();

            string Logcode = Session["Roleid"].ToString();

            DomainEntities.Purchase.ItemsTransfer lstlevels = _PurchaseBusiness.GetItemtransferLevels(MOID, Logcode);

            ItemsTra = AutoMapper.Mapper.Map<DomainEntities.Purchase.ItemsTransfer, ItemsTransfer>(lstlevels);
            ItemsTra.Refno = Refno;
            ItemsTra.MOID = MOID;
            ItemsTra.Rowid = Rowid;
            ItemsTra.CCType = CType;
            ItemsTra.IndentNo = Indno;
            return View("VerifyItemsTransferView", ItemsTra);
        }

        /// <summary>
        /// Fills the verification grid with two lists for the same Refno: item rows filtered by the
        /// present and define levels, and the remarks history. The two levels are echoed back so
        /// the partial can use them.
        /// </summary>
        public ActionResult ViewItemTransferDetailsGridView(string Refno, int PresentLevel, int DefineLevel)
        {
            ItemsTransferData ITData = new ItemsTransferData();

            List<DomainEntities.Purchase.ItemsTransfer> Results1 = _PurchaseBusiness.GetItemstransferDetails(Refno, PresentLevel, DefineLevel);

            List<ItemsTransfer> Results2 = AutoMapper.Mapper.Map<List<DomainEntities.Purchase.ItemsTransfer>, List<ItemsTransfer>>(Results1);

            ITData.Data = Results2;

            List<DomainEntities.Purchase.ItemsTransfer> results3 = _PurchaseBusiness.GetItemsTransferRemarks(Refno);

            List<ItemsTransfer> Results4 = AutoMapper.Mapper.Map<List<DomainEntities.Purchase.ItemsTransfer>, List<ItemsTransfer>>(results3);

            ITData.Remarks = Results4;

            ITData.Presentlevel = PresentLevel;

            ITData.DefineLevel = DefineLevel;
            return PartialView(ITData);
        }

        /// <summary>
        /// Builds the approval model from posted fields and passes it to the business layer. The
        /// creator and role are taken from the session, and Rowid is stored in both Rowid and ItId.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveItemsTransferBelowDefineLevel(string Refno, string appstatus, string Remarks, string Crtdby,
            string Rowid, int Presentlevel, int Definelevel, string DepAmounts, string EffAmount, string Depcsk, string Amount,
            string Indentno, string SumBeforeDep, string SumAfterDep)
        {
            string result = null;
            try
            {
                ItemsTransfer App = new ItemsTransfer();

                App.Rowid = Rowid;
                App.Appstatus = appstatus;
                App.Remarks = Remarks;
                App.Createdby = Session["Createdby"].ToString();
                App.RoleID = Session["Roleid"].ToString();
                App.Refno = Refno;
                App.IndentPresentLevel = Presentlevel;
                App.IndentDefineLevel = Definelevel;
                // The amount fields arrive and are passed on as strings. This action does no
                // parsing or validation of them.
                App.DepAmounts = DepAmounts;
                App.EffAmount = EffAmount;
                App.Depcsk = Depcsk;
                App.Amount = Amount;
                App.IndentNo = Indentno;
                App.SumbeforeDep = SumBeforeDep;
                App.SumAfterDep = SumAfterDep;
                App.ItId = Rowid;
                DomainEntities.Purchase.ItemsTransfer App1 = new DomainEntities.Purchase.ItemsTransfer();
                App1 = AutoMapper.Mapper.Map<ItemsTransfer, DomainEntities.Purchase.ItemsTransfer>(App);

                result = _PurchaseBusiness.VerifyitemstrasnferBelowDefinelevel(App1);
            }
            catch (Exception objException)
            {
                throw objException;
            }

            return Json(new
            {
                Result = result,
            }, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Prepares the page for editing a returned transfer. The incoming MOID is replaced by the
        /// role-based value, using the same rule as ItemsTransfer, before the levels are read.
        /// </summary>
        public ActionResult UpdateItemsTransferView(string Refno, string MOID, string Rowid, string SendingCC)
        {

            ItemsTransfer ItemsTra = new ItemsTransfer();

            ItemsTransfer IT1 = new ItemsTransfer();

            string Createdby = Session["UID"].ToString();
            string Roleid = Session["Roleid"].ToString();
            if (Roleid == "112")
            {
                MOID = "284";
            }
            else
            {
                MOID = "282";
            }

            DomainEntities.Purchase.ItemsTransfer lstname = _PurchaseBusiness.GetIndentLevelsIT(MOID, Roleid);
            IT1 = AutoMapper.Mapper.Map<DomainEntities.Purchase.ItemsTransfer, ItemsTransfer>(lstname);
            ItemsTra.IndentPresentLevel = IT1.IndentPresentLevel;
            ItemsTra.IndentDefineLevel = IT1.IndentDefineLevel;
            ItemsTra.NewItemDefineLevel = IT1.NewItemDefineLevel;

            // The sending cost center and Refno from the request are kept on the model, because
            // this page does not load a source cost center list the way ItemsTransfer does.
            ItemsTra.FromCC = SendingCC;
            ItemsTra.Refno = Refno;

            //standard
            List<DomainEntities.Purchase.ItemCategoryTypeIndent> ss = _PurchaseBusiness.GetIndentcategoriesIT();
            List<ItemCategoryTypeIndent> s = AutoMapper.Mapper.Map<List<DomainEntities.Purchase.ItemCategoryTypeIndent>, List<ItemCategoryTypeIndent>>(ss);
            ItemsTra.ItemCategoryList = s;

            ItemsTra.ToCCList = new List<ToCC>{
                new ToCC{
                    CCID="0",CCVAL="Select"
                }

            };

            ItemsTra.ItemSelectionTypeList = new List<ItemSelectionType>
           {
               new ItemSelectionType
               {
                   Selectionid="1",SelectionValue="Search By Item Code"
               },
               new ItemSelectionType
               {
                   Selectionid="2",SelectionValue="Search By Item Name"
               }
           };

            return View("UpdateItemsTransferView", ItemsTra);
        }

        /// <summary>
        /// Like ViewItemTransferDetailsGridView, but the item rows are also filtered by CCCode.
        /// Refno and CCCode are echoed into IRefno and CCCode for the partial.
        /// </summary>
        public ActionResult UpdateItemTransferDetailsGridView(string Refno, int PresentLevel, int DefineLevel, string CCCode)
        {
            ItemsTransferData ITData = new ItemsTransferData();

            List<DomainEntities.Purchase.ItemsTransfer> Results1 = _PurchaseBusiness.GetItemstransferDetailsUpd(Refno, PresentLevel, DefineLevel, CCCode);

            List<ItemsTransfer> Results2 = AutoMapper.Mapper.Map<List<DomainEntities.Purchase.ItemsTransfer>, List<ItemsTransfer>>(Results1);

            ITData.Data = Results2;

            List<DomainEntities.Purchase.ItemsTransfer> results3 = _PurchaseBusiness.GetItemsTransferRemarks(Refno);

            List<ItemsTransfer> Results4 = AutoMapper.Mapper.Map<List<DomainEntities.Purchase.ItemsTransfer>, List<ItemsTransfer>>(results3);

            ITData.Remarks = Results4;

            ITData.Presentlevel = PresentLevel;

            ITData.DefineLevel = DefineLevel;

            ITData.IRefno = Refno;

            ITData.CCCode = CCCode;
            return PartialView(ITData);
        }

        /// <summary>
        /// Maps one edited item and saves it through the update path of the business layer. No
        /// session values are stamped.
        /// </summary>
        [HttpPost]
        public JsonResult SaveItemsTransferItemsupdate(ItemsTransfer Item)
        {
            string result = null;
            try
            {
                DomainEntities.Purchase.ItemsTransfer ITItems = new DomainEntities.Purchase.ItemsTransfer();
                ITItems = AutoMapper.Mapper.Map<ItemsTransfer, DomainEntities.Purchase.ItemsTransfer>(Item);

                result = _PurchaseBusiness.SaveItemsTransferItemsupdate(ITItems);

            }
            catch (Exception objException)
            {
                throw objException;
            }

            return Json(new
            {
                Result = result,
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Sends an edited transfer back up the approval chain. Rowids, Qtys and Stocktypes each
        /// arrive as single strings and are stored unparsed in ItId, IssQuantity and StockType.
        /// CCode is stored as FromCC.
        /// </summary>
        [HttpPost]
        public JsonResult ReturnUpdateItemsTransfer(string Refno, string Remarks, string Crtdby, string Rowids, int Presentlevel, int Definelevel,
            string Qtys, string Stocktypes,string CCode)
        {
            string result = null;
            try
            {
                ItemsTransfer It = new ItemsTransfer();
                string Roleid = Session["Roleid"].ToString();

                It.Refno = Refno;
                It.Remarks = Remarks;
                It.Createdby = Session["Createdby"].ToString();
                It.ItId = Rowids;
                It.IndentPresentLevel = Presentlevel;
                It.IndentDefineLevel = Definelevel;
                It.IssQuantity = Qtys;
                It.RoleID = Roleid;
                It.StockType = Stocktypes;
                It.FromCC = CCode;

                DomainEntities.Purchase.ItemsTransfer CItems1 = new DomainEntities.Purchase.ItemsTransfer();
                CItems1 = AutoMapper.Mapper.Map<ItemsTransfer, DomainEntities.Purchase.ItemsTransfer>(It);

                result = _PurchaseBusiness.ReturnUpdateItemsTransfer(CItems1);

            }
            catch (Exception objException)
            {
                throw objException;
            }

            return Json(new
            {
                Result = result,
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Follows the same steps as SaveItemsTransfer, stamping the session role and creator, but
        /// saves through SaveCSKItemsTransfer.
        /// </summary>
        [HttpPost]
        public JsonResult SaveCSKItemsTransfer(ItemsTransfer Ind)
        {
            string result = null;
            try
            {


                Ind.RoleID = Session["Roleid"].ToString();

                Ind.Createdby = Session["Createdby"].ToString();

                DomainEntities.Purchase.ItemsTransfer onIndent = new DomainEntities.Purchase.ItemsTransfer();
                onIndent = AutoMapper.Mapper.Map<ItemsTransfer, DomainEntities.Purchase.ItemsTransfer>(Ind);

                result = _PurchaseBusiness.SaveCSKItemsTransfer(onIndent);

            }
            catch (Exception objException)
            {
                throw objException;
            }

            return Json(new
            {
                Result = result,
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the shell page only. Its grid comes from TransferRecieptGrid.
        /// </summary>
        public ActionResult TransferReciept()
        {
            return View();
        }

        /// <summary>
        /// Loads the receipts for the session role and user id, passing the role first. When no
        /// rows come back, the view gets an empty list.
        /// </summary>
        public ActionResult TransferRecieptGrid()
        {
            List<TransferReciept> RepGrid = new List<TransferReciept>();


            string Empcode = Session["UID"].ToString();

            string Roleid = Session["Roleid"].ToString();

            List<DomainEntities.Purchase.TransferReciept> results = _PurchaseBusiness.GetTransferRecieptDetails(Roleid, Empcode);
            if (results.Any())
            {
                RepGrid = AutoMapper.Mapper.Map<List<DomainEntities.Purchase.TransferReciept>, List<TransferReciept>>(results);

            }
            return View("TransferRecieptGrid", RepGrid);
        }

        /// <summary>
        /// Makes no business call. It only carries the route values into the view model, which the
        /// page can pass on to TransferRecieptDataGrid.
        /// </summary>
        public ActionResult TransferRecieptView(string Refno, string Type, string IndentNo)
        {
            TransferReciept TR1 = new TransferReciept();
            TR1.RefNo = Refno;
            TR1.Type = Type;
            TR1.IndentNo = IndentNo;
            return View("TransferRecieptView",TR1);
        }

        /// <summary>
        /// Loads the receipt rows for Refno and Type. Type is copied into the holder so the partial
        /// view can read it.
        /// </summary>
        public ActionResult TransferRecieptDataGrid(string Refno, string Type)
        {
            ItemsTransferRecieptData Trd = new ItemsTransferRecieptData();

            List<DomainEntities.Purchase.TransferReciept> results = _PurchaseBusiness.GetTransferRecieptDataGrid(Refno,Type);
           

            List<TransferReciept> Result1 = AutoMapper.Mapper.Map<List<DomainEntities.Purchase.TransferReciept>, List<TransferReciept>>(results);
            Trd.Data = Result1;
            Trd.Type = Type;




            return PartialView(Trd);
        }
    }
}
