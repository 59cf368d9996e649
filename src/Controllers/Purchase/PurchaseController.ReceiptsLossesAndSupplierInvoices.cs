/*
 * Serves the purchase screens for transfer receipts, lost or damaged stock, and supplier invoices
 * raised against MRR numbers. Most actions follow one path: build or bind a view model, add the
 * user's identity from session where the business call needs it, map it with AutoMapper to the
 * matching business-layer domain entity, call the same-named method on _PurchaseBusiness, and map
 * the result back into a view, partial view or JSON reply. Page actions render a shell, and
 * separate grid actions return the list data as partial views. Save, verify and approve actions
 * return the business layer's message string under a "result" key. Session keys "Createdby",
 * "Roleid" and "UID" are read directly, so they must be present before those actions run.
 */
namespace LanroMex.Controllers.Purchase
{
    using AutoMapper;
    using ClosedXML.Excel;
    using DomainEntities = TalvaroLocalApplication.BusinessLayer.DomainEntities;
    using TalvaroLocalApplication.BusinessLayer.Interfaces;
    using LanroMex.Models;
    using LanroMex.Models.Purchase;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;

#pragma warning disable 1591
    public partial class PurchaseController : Controller
    {
        #region Transfer Reciept

        #region Common To Transfer Reciept
        /// <summary>
        /// method to save transfer reciept items
        /// </summary>
        [HttpPost]
        public JsonResult SaveTransferReciept(string ItemCodes, string Amts, string IssuedQtys, string LostQtys, string DamagedQtys, string Remarks, string sumLostQty, string sumDamagedQty, string Refno, string Rid, string Date, string Type, string Indno, string ICCCodes)
        {
            // Declared before the try block so the return statement after the try/catch can read
            // whatever the business layer returned.
            string responseMessage = null;
            try
            {
                TransferReciept trans = new TransferReciept();
                // Per-item values such as item codes, amounts and quantities each arrive as one
                // string and are copied to the model unchanged; this controller does not split or
                // validate them.
                trans.ItemCodes = ItemCodes;
                trans.Amts = Amts;
                trans.IssuedQtys = IssuedQtys;
                trans.LostQtys = LostQtys;
                trans.DamagedQtys = DamagedQtys;
                trans.Remarks = Remarks;
                trans.SumLostQty = sumLostQty;
                trans.SumDamagedQty = sumDamagedQty;
                trans.RefNo = Refno;
                trans.Rid = Rid;
                // The creator and role are taken from the session, not from request parameters.
                // Calling ToString() on a missing session entry throws NullReferenceException
                // before anything is saved.
                trans.CreatedBy = Session["Createdby"].ToString();
                trans.Roleid = Session["Roleid"].ToString();
                trans.Date = Date;
                trans.Type = Type;
                trans.IndentNo = Indno;
                trans.ICCCodes = ICCCodes;
                // The instance created here is replaced by the object that Mapper.Map returns on
                // the next line; that mapped domain entity is what the business layer receives.
                DomainEntities.Purchase.TransferReciept outputmsg = new DomainEntities.Purchase.TransferReciept();
                outputmsg = Mapper.Map<TransferReciept, DomainEntities.Purchase.TransferReciept>(trans);
                responseMessage = _PurchaseBusiness.SaveTransferReciept(outputmsg);
                // Once the save call returns, every client connected to NotificationHub receives
                // notify("Added"), whatever message came back. If the save throws, this broadcast
                // is skipped because control leaves the try block first.
                var context = Microsoft.AspNet.SignalR.GlobalHost.ConnectionManager.GetHubContext<NotificationHub>();
                context.Clients.All.notify("Added");
            }
            catch (Exception ex)
            {
                // The exception is rethrown, so a failure reaches the MVC pipeline as an error
                // response instead of a JSON "result".
                throw ex;
            }

            // The client always receives an object of the form {result: message}, where message is
            // the business layer's string.
            return Json(new { result = responseMessage }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// save vendor transfer reciept
        /// </summary>
        [HttpPost]
        public JsonResult SaveVendorTransferReciept(string ItemCodes, string Basics, string Amts, string RaisedQtys, string RecievedQtys, string Remarks, string SumRaisedQty, string SumRecievedQty, string Pono, string Rid, string Date, string Indno)
        {
            string responseMessage = null;
            try
            {
                // The vendor variant carries basic rates, raised and received quantities and a
                // purchase order number instead of lost or damaged quantities and a type. Unlike
                // SaveTransferReciept, it sends no SignalR notification after saving.
                TransferReciept trans = new TransferReciept();
                trans.ItemCodes = ItemCodes;
                trans.Basic = Basics;
                trans.Amts = Amts;
                trans.RaisedQty = RaisedQtys;
                trans.RecievedQty = RecievedQtys;
                trans.Remarks = Remarks;
                trans.SumRaisedQty = SumRaisedQty;
                trans.SumRecievedQty = SumRecievedQty;
                trans.PoNo = Pono;
                trans.Rid = Rid;
                trans.CreatedBy = Session["Createdby"].ToString();
                trans.Roleid = Session["Roleid"].ToString();
                trans.Date = Date;
                trans.IndentNo = Indno;
                DomainEntities.Purchase.TransferReciept outputmsg = new DomainEntities.Purchase.TransferReciept();
                outputmsg = Mapper.Map<TransferReciept, DomainEntities.Purchase.TransferReciept>(trans);
                responseMessage = _PurchaseBusiness.SaveVendorTransferReciept(outputmsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { result = responseMessage }, JsonRequestBehavior.AllowGet);
        }


        #endregion

        #region TransferReciptOthers
        /// <summary>
        /// To Transfer Reciept Others
        /// </summary>
        public ActionResult TransferRecieptOthers()
        {
            // The view name is spelled differently from the action name, so it has to be passed
            // explicitly.
            return View("TransferReciptOthers");
        }
        /// <summary>
        /// Get the Values For Transfer Reciept Others
        /// </summary>
        public ActionResult TransferReciptOthersGrid()
        {
            // Starts as an empty list so the view always gets a non-null model, even when the
            // business layer returns no rows.
            List<TransferReciept> TransferOthersList = new List<TransferReciept>();
            string Empid = Session["UID"].ToString();
            string Roleid = Session["Roleid"].ToString();
            // The business method takes the role id first and the employee id second. Both come
            // from session.
            List<DomainEntities.Purchase.TransferReciept> outputmsg = _PurchaseBusiness.GetTransferRecieptOthersDetails(Roleid, Empid);
            // Mapping runs only when rows exist; otherwise the empty list from above is passed to
            // the view.
            if (outputmsg.Any())
            {
                TransferOthersList = Mapper.Map<List<DomainEntities.Purchase.TransferReciept>, List<TransferReciept>>(outputmsg);
            }
            return View("TransferReciptOthersGrid", TransferOthersList);
        }
        /// <summary>
        /// To View Transfer Reciept Others Details
        /// </summary>
        public ActionResult TransferReciptOthersView(string Mrrno, string Type,string IndentNo, string Moid, string MrrType, string CCType)
        {

            // Nothing is fetched from the business layer here. The model only carries the
            // query-string identifiers (MRR number, type, indent, MO id, MRR type, cost-centre
            // type) into the view.
            TransferReciept trans = new TransferReciept();
            trans.Mrrno = Mrrno;
            trans.Type = Type;
            trans.IndentNo = IndentNo;
            trans.Moid = Moid;
            trans.MrrType = MrrType;
            trans.CCType = CCType;
            return View("TransferReciptOthersView", trans);
        }
        /// <summary>
        /// Bind The Transfer Reciept Others View
        /// </summary>
        public ActionResult TransferRecieptDataOtherGrid(string Mrrno, string Type)
        {
            // Fills the composite model with two separate business calls: item rows filtered by
            // both MRR number and type, then remarks filtered by MRR number only.
            ItemsTransferRecieptData TransferrecieptData = new ItemsTransferRecieptData();
            List<DomainEntities.Purchase.TransferReciept> outputmsg = _PurchaseBusiness.GetTransferRecieptDataGridOthers(Mrrno, Type);
            List<TransferReciept> getdetils = Mapper.Map<List<DomainEntities.Purchase.TransferReciept>, List<TransferReciept>>(outputmsg);
            TransferrecieptData.Data = getdetils;

            List<DomainEntities.Purchase.TransferReciept> remarksoutput = _PurchaseBusiness.GetItemsTransferOtherRemarks(Mrrno);
            List<TransferReciept> remarks = Mapper.Map<List<DomainEntities.Purchase.TransferReciept>, List<TransferReciept>>(remarksoutput);
            TransferrecieptData.ItemRemarks = remarks;
            // Type is copied back into the model so the partial view knows which receipt type it
            // is rendering.
            TransferrecieptData.Type = Type;
            return PartialView(TransferrecieptData);
        }
        /// <summary>
        /// To Verify Transfer Reciept Others
        /// </summary>
        [HttpPost]
        public JsonResult VerifyTransferRecieptother(string Mrrno, string Appstatus, string Remarks, string Crtdby, string SumLostQty, string SumDamagedQty)
        {
            string responseMessage = null;
            try
            {
                // Only the MRR number, approval status, remarks and summed lost and damaged
                // quantities are sent for verification. CreatedBy is taken from session rather
                // than from the Crtdby parameter.
                TransferReciept trans = new TransferReciept();
                string Roleid = Session["Roleid"].ToString();
                trans.Mrrno = Mrrno;
                trans.Appstatus = Appstatus;
                trans.Remarks = Remarks;
                trans.CreatedBy = Session["Createdby"].ToString();
                trans.Roleid = Roleid;
                trans.SumLostQty = SumLostQty;
                trans.SumDamagedQty = SumDamagedQty;
                DomainEntities.Purchase.TransferReciept outputmsg = new DomainEntities.Purchase.TransferReciept();
                outputmsg = Mapper.Map<TransferReciept, DomainEntities.Purchase.TransferReciept>(trans);
                responseMessage = _PurchaseBusiness.VerifyTransferRecieptother(outputmsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { result = responseMessage }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// To Verify Item Transfer Vendor Others
        /// </summary>
        public JsonResult verifyitemtransferVendorothers(string Mrrno, string Appstatus, string Remarks, string Crtdby, string SumRaisedQty, string SumRecievedQty, string ItemCodes, string RecievedQtys, string RaisedQtys, string Basics, string MrrType, string MrrStatus)
        {
            string responseMessage = null;
            try
            {
                // Verification for vendor receipts also passes item-level strings (codes, received
                // and raised quantities, basics), so the business layer can act on individual
                // items as well as on the summed quantities.
                TransferReciept trans = new TransferReciept();
                string Roleid = Session["Roleid"].ToString();
                trans.Mrrno = Mrrno;
                trans.Appstatus = Appstatus;
                trans.Remarks = Remarks;
                trans.CreatedBy = Session["Createdby"].ToString();
                trans.Roleid = Roleid;
                trans.SumRaisedQty = SumRaisedQty;
                trans.SumRecievedQty = SumRecievedQty;
                trans.ItemCodes = ItemCodes;
                trans.RecievedQty = RecievedQtys;
                trans.RaisedQty = RaisedQtys;
                trans.Basic = Basics;
                // MrrType is stored in the model's Type property, which is where the business
                // layer receives the receipt type.
                trans.Type = MrrType;
                trans.MrrStatus = MrrStatus;
                DomainEntities.Purchase.TransferReciept outputmsg = new DomainEntities.Purchase.TransferReciept();
                outputmsg = Mapper.Map<TransferReciept, DomainEntities.Purchase.TransferReciept>(trans);
                responseMessage = _PurchaseBusiness.verifyitemtransferVendorothers(outputmsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { result = responseMessage }, JsonRequestBehavior.AllowGet);
        }


        #endregion

        #region Lost And Damaged Items

        #region SUPERVISOR

        /// <summary>
        /// Shows Lost and Damage Index page
        /// </summary>
        /// <returns>View</returns>
        public ActionResult LostOrDamagedItems()
        {
            // Builds the supervisor's entry page. The cost-centre list is limited to the current
            // employee and role, and the category list holds only a "0"/"Select" placeholder.
            Indent indent = new Indent();
            string Empid = Session["UID"].ToString();
            string Roleid = Session["Roleid"].ToString();

            List<DomainEntities.Purchase.CentralCC> CentralCCTypeList = _PurchaseBusiness.GetCentralCostCenterCodes(Empid, Roleid);
            List<CentralCC> centralcc = Mapper.Map<List<DomainEntities.Purchase.CentralCC>, List<CentralCC>>(CentralCCTypeList);
            indent.CentralCCTypeList = centralcc;
            indent.IndentItemCategoryList = new List<ItemCategoryTypeIndent>() { new ItemCategoryTypeIndent { Categoryid = "0", CategoryValue = "Select" } };
            // The two search modes are identified by "1" (by item code) and "2" (by item name).
            // Those ids are the values the page posts back.
            indent.ItemSelectionTypeList = new List<ItemSelectionType>()
            {
              new ItemSelectionType{ Selectionid="1",SelectionValue="Search By Item Code"},
              new ItemSelectionType { Selectionid = "2", SelectionValue = "Search By Item Name" },
            };
            // The view name is spelled differently from the action name, so it has to be passed
            // explicitly.
            return View("LostOrDamadgedItems", indent);
        }

        /// <summary>
        /// Gets Lost and Damage Index details
        /// </summary>
        /// <param name="CCCode">string</param>
        /// <returns>Lost and Damage Index details</returns>
        public ActionResult LostOrDamadgedItemsGrid(string CCCode)
        {
            List<LostOrDamageItem> LDItemsList = new List<LostOrDamageItem>();
            // Rows are filtered by the chosen cost-centre code and mapped directly, with no
            // emptiness check, so the partial view gets whatever list the business layer returns.
            List<DomainEntities.Purchase.LostOrDamageItem> outputmsg = _PurchaseBusiness.GetLostOrDamageItem(CCCode);
            LDItemsList = Mapper.Map<List<DomainEntities.Purchase.LostOrDamageItem>, List<LostOrDamageItem>>(outputmsg);
            return PartialView(LDItemsList);
        }

        /// <summary>
        /// Insert an item as Lost or damaged from stock 
        /// </summary>
        /// <param name="LDdata">LostOrDamageItem</param>
        /// <returns>message for Success or Failure</returns>
        [HttpPost]
        public JsonResult InsertLostorDamageSingleItem(LostOrDamageItem LDdata)
        {
            string responseMsg = null;
            try
            {
                DomainEntities.Purchase.LostOrDamageItem outputmsg = new DomainEntities.Purchase.LostOrDamageItem();
                // The bound model is forwarded without any session values added. Creator and role
                // reach the business layer only if the client posted them.
                outputmsg = Mapper.Map<LostOrDamageItem, DomainEntities.Purchase.LostOrDamageItem>(LDdata);
                responseMsg = _PurchaseBusiness.InsertLostorDamageSingleItem(outputmsg);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return Json(new { result = responseMsg }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Insert List of items as Lost or Damaged from stock
        /// </summary>
        /// <param name="LDdata">LostDamagedData</param>
        /// <returns>message for Success or Failure</returns>
        [HttpPost]
        public JsonResult InsertLostorDamageMultipleItem(LostDamagedData LDdata)
        {
            string responseMsg = null;
            try
            {
                // Convert.ToInt32 on a missing session value yields 0 instead of throwing, while
                // the ToString() call on the next line throws if "Createdby" is missing.
                LDdata.Roleid = Convert.ToInt32(Session["Roleid"]);
                LDdata.Createdby = Session["Createdby"].ToString();
                DomainEntities.Purchase.LostDamagedData outputmsg = new DomainEntities.Purchase.LostDamagedData();
                // The whole batch is mapped and sent in one business call, so success or failure
                // is reported as a single message for all items.
                outputmsg = Mapper.Map<LostDamagedData, DomainEntities.Purchase.LostDamagedData>(LDdata);
                responseMsg = _PurchaseBusiness.InsertLostorDamageMultipleItem(outputmsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { result = responseMsg }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Deletes an Item from the Selected Items list
        /// </summary>
        /// <param name="LDdata">LostOrDamageItem</param>
        /// <returns>Success or Failure message</returns>
        [HttpPost]
        public JsonResult DeleteLostDamagedItem(LostOrDamageItem LDdata)
        {
            string responseMsg = null;
            try
            {
                DomainEntities.Purchase.LostOrDamageItem outputmsg = new DomainEntities.Purchase.LostOrDamageItem();
                outputmsg = Mapper.Map<LostOrDamageItem, DomainEntities.Purchase.LostOrDamageItem>(LDdata);
                // Removal is delegated entirely to the business layer, which identifies the row
                // from the fields bound into LDdata.
                responseMsg = _PurchaseBusiness.DeleteLostDamagedItem(outputmsg);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return Json(new { result = responseMsg }, JsonRequestBehavior.AllowGet);
        }

        #endregion SUPERVISOR

        #region HOD or ADMIN
        /// <summary>
        /// Shows Verify Lost and Damage Index page
        /// </summary>
        public ActionResult VerifyLostorDamagedItems()
        {
            // Renders the verification shell only; its rows come from
            // VerifyLostorDamagedItemsGrid.
            return View();
        }

        /// <summary>
        /// Gets details the Verify Lost and Damage grid
        /// </summary>
        public ActionResult VerifyLostorDamagedItemsGrid()
        {
            List<LostDamagedData> LDdata = new List<LostDamagedData>();
            // Unlike Convert.ToInt32(object), converting the ToString() result throws when the
            // session value is missing or not numeric.
            int RoleId = Convert.ToInt32(Session["Roleid"].ToString());
            // Pending lost or damaged batches are selected by role only, not by employee.
            List<DomainEntities.Purchase.LostDamagedData> outputmsg = _PurchaseBusiness.GetVerificationLDItems(RoleId);
            if (outputmsg.Any())
            {
                LDdata = Mapper.Map<List<DomainEntities.Purchase.LostDamagedData>, List<LostDamagedData>>(outputmsg);
            }
            return PartialView("VerifyLostorDamagedItemsGrid", LDdata);
        }

        /// <summary>
        /// Verifies the Lost and Damaged Item
        /// </summary>
        /// <param name="Refno">string</param>
        public ActionResult VerifyLostorDamagedItemsView(string Refno)
        {
            LostDamagedData LDData = new LostDamagedData();
            // Loads one batch by reference number and then expands its approval history string
            // into a list the view can show.
            DomainEntities.Purchase.LostDamagedData outputItems = _PurchaseBusiness.GetVerificationLDItemsbyRefno(Refno);
            LDData = Mapper.Map<DomainEntities.Purchase.LostDamagedData, LostDamagedData>(outputItems);
            string text = LDData.ApprovedUser;
            List<ApprovedUserDetails> ApprUserDetailslist = new List<ApprovedUserDetails>();
            // ApprovedUser holds "role:employee" pairs separated by "||". For example,
            // "ROLE1:EMP1||ROLE2:EMP2" gives two entries. RemoveEmptyEntries drops blanks from a
            // leading, trailing or doubled separator, so the check below never sees an empty
            // string. A null ApprovedUser throws here.
            string[] Date = text.Split(new[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in Date)
            {
                if (item != "")
                {
                    // Each entry splits on ':'. Index 0 becomes the role and index 1 the employee.
                    // An entry with no colon throws IndexOutOfRangeException. For an entry like
                    // "R:E:X", everything after the second part is dropped, so Empname is "E".
                    string[] Time = item.Split(new[] { ':' });
                    ApprovedUserDetails premp = new ApprovedUserDetails();
                    premp.Rolename = Time[0];
                    premp.Empname = Time[1];
                    ApprUserDetailslist.Add(premp);
                }
            }
            LDData.ApprUserList = ApprUserDetailslist;
            return View("VerifyLostorDamagedItemsView", LDData);
        }

        /// <summary>
        /// Approves Lost and Damaged  items
        /// </summary>
        /// <param name="LDdata">LostDamagedData</param>
        /// <returns>Success or Failure message</returns>
        [HttpPost]
        public JsonResult ApproveLostDamagedItems(LostDamagedData LDdata)
        {
            string responseMsg = null;
            try
            {
                // The approver's role and creator are stamped from session before mapping, as in
                // InsertLostorDamageMultipleItem. A missing role becomes 0, and a missing creator
                // throws.
                LDdata.Roleid = Convert.ToInt32(Session["Roleid"]);
                LDdata.Createdby = Session["Createdby"].ToString();
                DomainEntities.Purchase.LostDamagedData outputmsg = new DomainEntities.Purchase.LostDamagedData();
                outputmsg = Mapper.Map<LostDamagedData, DomainEntities.Purchase.LostDamagedData>(LDdata);
                responseMsg = _PurchaseBusiness.ApproveLostDamagedItems(outputmsg);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return Json(new { result = responseMsg }, JsonRequestBehavior.AllowGet);
        }

        #endregion HOD or ADMIN
        #endregion

        #region Supplier Invoice
        #region CCSAS USER
        /// <summary>
        /// Shows supplier purchase order invoice view
        /// </summary>
        public ActionResult SupplierPOInvoice()
        {
            // Builds the invoice entry page. Only the vendor type list ("Supplier") and the MRR
            // numbers for this role and employee are filled. The tax, GST, transport DCA, sub-DCA
            // and exchange-item lists hold only a placeholder entry with id 0 or an empty code.
            SupplierPOInvoice InvoiceDetails = new SupplierPOInvoice();
            InvoiceDetails.VendorTypeList = new List<VendorType>() { new VendorType { Type = "Supplier", Name = "Supplier" } };
            // Missing session values convert to 0 here rather than throwing.
            int RoleId = Convert.ToInt32(Session["Roleid"]);
            int Empid = Convert.ToInt32(Session["UID"]);
            List<DomainEntities.Purchase.MRRNos> MRRList = _PurchaseBusiness.GetMRRForUser(RoleId, Empid);
            InvoiceDetails.MrrList = Mapper.Map<List<DomainEntities.Purchase.MRRNos>, List<MRRNos>>(MRRList);
            InvoiceDetails.vendorTaxlist = new List<TaxNo>() { new TaxNo { TaxNoID = 0, TaxNoName = "-Please Select-" } };
            InvoiceDetails.CompanyGSTlist = new List<TaxNo>() { new TaxNo { TaxNoID = 0, TaxNoName = "-Please Select-" } };
            InvoiceDetails.lstTransportDCA = new List<DCA>() { new DCA { DCACode = "", DCAIDSTR = "-Please Select-" } };
            InvoiceDetails.listTransportSubDCA = new List<SubDCAS>() { new SubDCAS { SubDCACode = "", SubDCAIDSTR = "-Please Select-" } };
            InvoiceDetails.ExchangeITemslist = new List<ExchangeITems>() { new ExchangeITems { itemcode = "", itemcodeDesc = "-Please Select-" } };
            return View("SupplierPOInvoice", InvoiceDetails);
        }

        /// <summary>
        /// Gets vendor details of selected MRR
        /// </summary>
        /// <param name="MRRNo">string</param>
        /// <returns>vendor details</returns>
        [HttpPost]
        public JsonResult GetVendorDetailsbyMRR(string MRRNo)
        {
            // Returns vendor details for one MRR. Json() is called without AllowGet, which matches
            // the HttpPost restriction.
            DomainEntities.Purchase.MRRVendorDetails outfromBusinessEntity = _PurchaseBusiness.GetVendorDetailsbyMRR(MRRNo);
            MRRVendorDetails VendorDetails = Mapper.Map<DomainEntities.Purchase.MRRVendorDetails, MRRVendorDetails>(outfromBusinessEntity);
            return Json(VendorDetails);
        }

        /// <summary>
        /// Gets list of company GST Numbers
        /// </summary>
        [HttpPost]
        public JsonResult GetCompanyGSTNos(string Taxtype)
        {
            // Returns the company GST numbers for the given tax type, as id/name pairs of the same
            // TaxNo shape as the placeholder list set up in SupplierPOInvoice.
            List<DomainEntities.TaxNo> outTaxNos = _PurchaseBusiness.GetCompanyGSTNos(Taxtype);
            List<TaxNo> TaxNos = Mapper.Map<List<DomainEntities.TaxNo>, List<TaxNo>>(outTaxNos);
            return Json(TaxNos);
        }

        /// <summary>
        /// Gets Items list based on MRRNo
        /// </summary>
        /// <param name="Gstno">string</param>
        /// <param name="Vendorgstno">string</param>
        /// <param name="Mrrno">string</param>
        /// <param name="VendorType">string</param>
        public ActionResult GetItemsbyMRRNo(string Gstno, string Vendorgstno, string Mrrno, string VendorType)
        {
            SupplierPOInvoice InvoiceDetails = new SupplierPOInvoice();
            // The business layer receives the company GST number, vendor GST number, MRR number
            // and vendor type, and returns one invoice model whose items fill the grid partial.
            DomainEntities.Purchase.SupplierPOInvoice outputmsg = _PurchaseBusiness.GetItemsbyMRRNo(Gstno, Vendorgstno, Mrrno, VendorType);
            InvoiceDetails = Mapper.Map<DomainEntities.Purchase.SupplierPOInvoice, SupplierPOInvoice>(outputmsg);

            return PartialView("SupplierPOItemsGrid", InvoiceDetails);
        }

        /// <summary>
        /// Gets list of Transport DCAs
        /// </summary>
        [HttpPost]
        public JsonResult GetSupplierPOTransportDCA()
        {
            // Returns a single TransportData object rather than a list. It is mapped as a whole
            // and serialized as JSON.
            DomainEntities.Purchase.TransportData outputmsg = _PurchaseBusiness.GetSupplierPOTransportDCA();
            TransportData TransportData = Mapper.Map<DomainEntities.Purchase.TransportData, TransportData>(outputmsg);
            return Json(TransportData);
        }


        /// <summary>
        /// Returns the deduction DCA codes that apply to the given MRR and tax type, mapped into
        /// the same DCA shape used for the transport DCA placeholder.
        /// </summary>
        [HttpPost]
        public JsonResult GetSupplierOtherDeductionDCA(string MRRNo,string TaxType)
        {
            List<DomainEntities.DCA> outputmsg = _PurchaseBusiness.GetSupplierOtherDeductionDCA(MRRNo, TaxType);
            List<DCA> DcaDetails = Mapper.Map<List<DomainEntities.DCA>, List<DCA>>(outputmsg);
            return Json(DcaDetails);
        }

        /// <summary>
        /// Check SuppleirInvoice amount with budget head
        /// </summary>
        /// <param name="InvData">SupplierPOInvoice</param>
        public JsonResult CheckSuppleirInvoiceBudget(SupplierPOInvoice InvData)
        {
            string responseMessage = null;
            try
            {
              
                // Maps the posted invoice and asks the business layer for a budget-check message.
                // No session values are added, so role and creator are only what the client
                // posted.
                DomainEntities.Purchase.SupplierPOInvoice outputmsg = new DomainEntities.Purchase.SupplierPOInvoice();
                outputmsg = Mapper.Map<SupplierPOInvoice, DomainEntities.Purchase.SupplierPOInvoice>(InvData);
                responseMessage = _PurchaseBusiness.CheckSuppleirInvoiceBudget(outputmsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { result = responseMessage }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves the supplier invoice details
        /// </summary>
        /// <param name="InvData">SupplierPOInvoice</param>
        [HttpPost]
        public JsonResult SaveSupplierPOInvoice(SupplierPOInvoice InvData)
        {
            string responseMessage = null;
            try
            {
                // Role and creator are set from session just before mapping, which overwrites any
                // values the client posted for them. A missing role becomes 0, and a missing
                // creator throws.
                InvData.RoleId = Convert.ToInt32(Session["Roleid"]);
                InvData.CreatedBy = Session["Createdby"].ToString();
                DomainEntities.Purchase.SupplierPOInvoice outputmsg = new DomainEntities.Purchase.SupplierPOInvoice();
                outputmsg = Mapper.Map<SupplierPOInvoice, DomainEntities.Purchase.SupplierPOInvoice>(InvData);
                responseMessage = _PurchaseBusiness.SaveSupplierPOInvoice(outputmsg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { result = responseMessage }, JsonRequestBehavior.AllowGet);
        }



        #endregion

        #region ADMIN and HOD
        /// <summary>
        /// Shows Supplier Invoice view page
        /// </summary>
        public ActionResult VerifySupplierInvoice()
        {
            // Renders the verification shell only; its rows come from VerifySupplierInvoiceGrid.
            return View();
        }

        /// <summary>
        /// Gets details for Supplier Invoice grid
        /// </summary>
        public ActionResult VerifySupplierInvoiceGrid()
        {
            List<SupplierPOInvoice> SupInvoice = new List<SupplierPOInvoice>();
            // The role conversion throws on a missing or non-numeric value, while the employee
            // conversion on the next line turns a missing value into 0.
            int RoleId = Convert.ToInt32(Session["Roleid"].ToString());
            int Empid = Convert.ToInt32(Session["UID"]);
            // Unlike the lost or damaged grid, pending invoices are filtered by both role and
            // employee.
            List<DomainEntities.Purchase.SupplierPOInvoice> outputmsg = _PurchaseBusiness.GetVerificationSupplierInvoice(RoleId, Empid);
            if (outputmsg.Any())
            {
                // Mapping runs only when rows exist; otherwise the empty list is passed to the
                // partial view.
                SupInvoice = Mapper.Map<List<DomainEntities.Purchase.SupplierPOInvoice>, List<SupplierPOInvoice>>(outputmsg);
            }
            return PartialView(SupInvoice);
        }

        /// <summary>
        /// Shows Supplier Invoice details by Invoice Number
        /// </summary>
        /// <param name="InvoiceNo">string</param>
        public ActionResult VerifySupplierInvoiceView(string InvoiceNo)
        {
            SupplierPOInvoice InvoiceDetails = new SupplierPOInvoice();
            // Loads one invoice by number, then derives the approver list and the charge and
            // deduction totals that the partial view displays.
            DomainEntities.Purchase.SupplierPOInvoice outputInvoice = _PurchaseBusiness.GetSupplierInvoiceByNo(InvoiceNo);
            InvoiceDetails = Mapper.Map<DomainEntities.Purchase.SupplierPOInvoice, SupplierPOInvoice>(outputInvoice);
            string text = InvoiceDetails.ApprovedUser;
            List<ApprovedUserDetails> ApprUserDetailslist = new List<ApprovedUserDetails>();
            // Parses the same "role:employee||role:employee" format as
            // VerifyLostorDamagedItemsView, with the same behaviour for null, blank and colon-less
            // entries.
            string[] Date = text.Split(new[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in Date)
            {
                if (item != "")
                {
                    // Index 0 of each pair becomes the role name and index 1 the employee name.
                    // Any further colon-separated parts are ignored.
                    string[] Time = item.Split(new[] { ':' });
                    ApprovedUserDetails premp = new ApprovedUserDetails();
                    premp.Rolename = Time[0];
                    premp.Empname = Time[1];
                    ApprUserDetailslist.Add(premp);
                }
            }
            InvoiceDetails.ApprUserList = ApprUserDetailslist;

            // Both totals are declared without values and assigned only inside their blocks, so
            // each is used only when its list has rows.
            decimal othrchargeTotal;
            decimal DeductionTotal;
            // When the charge list is empty, ChargesTotal keeps whatever value the mapping
            // produced. For example, charges of 150.00 and 49.50 give ChargesTotal 199.50.
            if (InvoiceDetails.OtherChargeList.Count>0)
            {
                othrchargeTotal = default(decimal);
                foreach (var dr in InvoiceDetails.OtherChargeList)
                {
                    othrchargeTotal =Convert.ToDecimal( othrchargeTotal + dr.Amount);
                }
                InvoiceDetails.ChargesTotal = Convert.ToDecimal(othrchargeTotal);
            }
            // Deductions are totalled the same way. Amounts of 20.00 and 5.25 give DeductionTotal
            // 25.25, and an empty list leaves the mapped value unchanged.
            if (InvoiceDetails.DeductionList.Count>0)
            {
                DeductionTotal = default(decimal);
                foreach (var dr in InvoiceDetails.DeductionList)
                {
                    DeductionTotal = DeductionTotal + dr.Amount;
                }
                InvoiceDetails.DeductionTotal = Convert.ToDecimal(DeductionTotal);
            }

            // The partial view receives the mapped invoice together with the approver list and the
            // recomputed totals.
            return PartialView(InvoiceDetails);
        }


        #endregion
        #endregion 

        #endregion
    }
#pragma warning restore 1591
}
