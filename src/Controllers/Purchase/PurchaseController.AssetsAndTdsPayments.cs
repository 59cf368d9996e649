/*
 * Serves the purchase screens for employee asset allocation and deallocation, their verification
 * and approval, an allocation report, vendor TDS payments and a special-order invoice bank
 * payment. Most actions follow one path: read Roleid, Createdby or UID from the session, build or
 * bind a web model, map it to the matching domain entity with AutoMapper, and call
 * _PurchaseBusiness. Write actions return the business layer's text as Message in JSON, and read
 * actions map domain lists back into models for a view or partial view. The session keys are the
 * state the actions share, and a missing key makes the ToString calls throw.
 */
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex.Models;
using LanroMex.Models.Purchase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using AutoMapper;

namespace LanroMex.Controllers.Purchase
{
    public partial class PurchaseController : Controller
    {
        /// <summary>
        /// Maps the posted asset item onto the domain entity and hands it to the business layer as
        /// it is, with no role or creator taken from the session. The string the business layer
        /// returns is sent back as Message. Any exception is rethrown, so the client gets an error
        /// response instead of a message.
        /// </summary>
        [HttpPost]
        public JsonResult SaveAssetItems(EmployeeAssetAllocation Item)
        {
            string OpMsg = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation Empitems = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation();
                // Model to Domain Conversion
                Empitems = Mapper.Map<LanroMex.Models.Purchase.EmployeeAssetAllocation, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation>(Item);
                OpMsg = _PurchaseBusiness.SaveAssetItems(Empitems);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Message = OpMsg }, JsonRequestBehavior.AllowGet);
        }
        //ViewemployeeAssetItems
        public ActionResult ViewemployeeAssetitemsDetails(string EmpRefno)
        {
            // Loads the item rows for one allocation reference number and wraps the mapped list in
            // EmpAssetData for the partial view. There is no Any check here, so an empty list is
            // mapped too.
            EmpAssetData data = new EmpAssetData();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation> emp = _PurchaseBusiness.GetItemCodesbyempid(EmpRefno);
            List<LanroMex.Models.Purchase.EmployeeAssetAllocation> emptd = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation>, List<LanroMex.Models.Purchase.EmployeeAssetAllocation>>(emp);
            data.Data = emptd;
            return PartialView(data);
        }

        /// <summary>
        /// Deletion maps and passes the whole posted entity, not just a key, to DeleteEmpAssetItem,
        /// and its returned text becomes the JSON Message.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteEmpAssetItem(EmployeeAssetAllocation Ind)
        {
            string OpMsg = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation Empitems = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation();
                // Model to Domain Conversion
                Empitems = Mapper.Map<LanroMex.Models.Purchase.EmployeeAssetAllocation, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation>(Ind);
                OpMsg = _PurchaseBusiness.DeleteEmpAssetItem(Empitems);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Message = OpMsg }, JsonRequestBehavior.AllowGet);
        }
        [HttpPost]
        public JsonResult SaveEmployeeAssets(EmployeeAssetAllocation Ind)
        {
            string OpMsg = null;
            try
            {
                // RoleID and Createdby are overwritten from the session before mapping, so the
                // saved record carries the logged-in user's values and not anything the client
                // posted. A missing session key makes ToString throw, and the catch rethrows it.
                Ind.RoleID = Session["Roleid"].ToString();
                Ind.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation Empitems = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation();
                // Model to Domain Conversion
                Empitems = Mapper.Map<LanroMex.Models.Purchase.EmployeeAssetAllocation, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation>(Ind);
                OpMsg = _PurchaseBusiness.SaveEmployeeAssets(Empitems);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Message = OpMsg }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders the view with no model, and no data is loaded here.
        /// </summary>
        public ActionResult VerifyEmployeeAssetAllocation()
        {
            return View();
        }

        public ActionResult VerifyEmployeeAssetAllocationGrid()
        {
            List<EmployeeAssetAllocation> Items = new List<EmployeeAssetAllocation>();

            // All three session values must be present, because each ToString throws on a missing
            // entry. They are passed unchanged to the business query.
            string RoleID = Session["Roleid"].ToString();
            string Createdby = Session["Createdby"].ToString();
            string uid = Session["UID"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation> Itemslist = _PurchaseBusiness.VerifyEmployeeAssetAllocationGrid(RoleID, Createdby, uid);
            // An empty result skips mapping and keeps the empty list created above. The view
            // therefore gets a non-null model whenever the business call returns a list, and a
            // null return would throw in Any.
            if (Itemslist.Any())
            {
                Items = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation>, List<EmployeeAssetAllocation>>(Itemslist);
            }
            return View("VerifyEmployeeAssetAllocationGrid", Items);            
        }

        /// <summary>
        /// Makes no data access: the three query values are copied into a fresh model that the
        /// partial view carries. EmpRefno goes into AllocationRefno here, while the deallocation
        /// version puts it into DeAllocationRefno.
        /// </summary>
        public ActionResult VerifyEmployeeAssetAllocationView(string EmpRefno, string MOID,string Employeeid)
        {
            EmployeeAssetAllocation Items = new EmployeeAssetAllocation();
            Items.AllocationRefno = EmpRefno;
            Items.MOID = MOID;
            Items.Employeeid = Employeeid;
            return PartialView(Items);

        }

        public ActionResult ViewemployeeAssetitemsDetailsVerify(string AllocationRefno)
        {
            EmpAssetData data = new EmpAssetData();
            // The session role is passed with the allocation reference number to the business
            // query, and the result is wrapped the same way as in ViewemployeeAssetitemsDetails.
            string RoleId = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation> emp = _PurchaseBusiness.ViewemployeeAssetitemsDetailsVerify(AllocationRefno, RoleId);
            List<LanroMex.Models.Purchase.EmployeeAssetAllocation> emptd = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation>, List<LanroMex.Models.Purchase.EmployeeAssetAllocation>>(emp);
            data.Data = emptd;
            return PartialView(data);
        }
        

        [HttpPost]
        public JsonResult ApproveAssetAllocation(string AllocationRefno, string Appstatus, 
            string Remarks, string Crtdby, string Empid)
        {
            string OpMsg = null;
            try
            {
                // The model is built from separate form values instead of being bound whole. Role
                // and creator come from the session, and the remark goes into Remarks, while the
                // deallocation approval stores it in DeAllocationRemarks.
                EmployeeAssetAllocation query = new EmployeeAssetAllocation();
                string RoleId = Session["Roleid"].ToString();
                query.AllocationRefno = AllocationRefno;
                query.Appstatus = Appstatus;
                query.Remarks = Remarks;
                query.Createdby = Session["Createdby"].ToString();
                query.RoleID = RoleId;
                query.Employeeid = Empid;
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation astdata = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation();
                {
                    // Model to Domain Conversion
                    astdata = Mapper.Map<EmployeeAssetAllocation, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation>(query);
                    OpMsg = _PurchaseBusiness.ApproveAssetAllocation(astdata);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Message = OpMsg }, JsonRequestBehavior.AllowGet);
        }

        //Asset DeAllocation

        public ActionResult EmployeeAssetDeAllocation()
        {
            EmployeeAssetAllocation data = new EmployeeAssetAllocation();
            // UID and Roleid must exist in the session, since ToString on a missing entry throws
            // before the employee list is loaded.
            string UserId = Session["UID"].ToString();
            string Roleid = Session["Roleid"].ToString();
            // The employees for the deallocation form come from GetDeAllocationemployees and fill
            // EmployeeList of an otherwise empty model.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Employees> emp = _PurchaseBusiness.GetDeAllocationemployees();
            List<LanroMex.Models.Purchase.Employees> emptd = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Employees>, List<LanroMex.Models.Purchase.Employees>>(emp);
            data.EmployeeList = emptd;
            return View(data);
        }

        //ViewemployeeAssetItems

        public ActionResult ViewemployeeAssetDeitemsDetails(string EmpRefno)
        {
            EmpAssetData data = new EmpAssetData();

            // Has the same shape as ViewemployeeAssetitemsDetails but reads through
            // GetDeItemCodesbyempid.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation> emp = _PurchaseBusiness.GetDeItemCodesbyempid(EmpRefno);
            List<LanroMex.Models.Purchase.EmployeeAssetAllocation> emptd = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation>, List<LanroMex.Models.Purchase.EmployeeAssetAllocation>>(emp);
            data.Data = emptd;
            return PartialView(data);
        }

        [HttpPost]
        public JsonResult SaveEmployeeAssetsDeAllocation(EmployeeAssetAllocation Ind)
        {
            string OpMsg = null;
            try
            {
                // As in SaveEmployeeAssets, role and creator are stamped from the session before
                // mapping, so any posted values for them are replaced.
                Ind.RoleID = Session["Roleid"].ToString();
                Ind.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation Empitems = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation();
                // Model to Domain Conversion
                Empitems = Mapper.Map<LanroMex.Models.Purchase.EmployeeAssetAllocation, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation>(Ind);
                OpMsg = _PurchaseBusiness.SaveEmployeeAssetsDeAllocation(Empitems);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Message = OpMsg }, JsonRequestBehavior.AllowGet);
        }


        //Dallocation

        public ActionResult VerifyEmployeeAssetDeAllocation()
        {
            return View();
        }

        public ActionResult VerifyEmployeeAssetDeAllocationGrid()
        {
            List<EmployeeAssetAllocation> Items = new List<EmployeeAssetAllocation>();

            string RoleID = Session["Roleid"].ToString();
            string Createdby = Session["Createdby"].ToString();
            string uid = Session["UID"].ToString();
            // Works like the allocation grid, with the same session inputs and the same empty-list
            // fallback, but calls a different business query and renders a different view name.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation> Itemslist = _PurchaseBusiness.VerifyEmployeeAssetDeAllocationGrid(RoleID, Createdby, uid);
            if (Itemslist.Any())
            {
                Items = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation>, List<EmployeeAssetAllocation>>(Itemslist);
            }
            return View("VerifyEmployeeAssetDeAllocationGrid", Items);
        }

        public ActionResult VerifyEmployeeAssetDeAllocationView(string EmpRefno, string MOID, string Employeeid)
        {
            EmployeeAssetAllocation Items = new EmployeeAssetAllocation();
            // The reference number goes into DeAllocationRefno, not AllocationRefno, so the
            // partial view gets it in the deallocation field.
            Items.DeAllocationRefno = EmpRefno;
            Items.MOID = MOID;
            Items.Employeeid = Employeeid;
            return PartialView(Items);

        }

        public ActionResult ViewempAssetDeAllocationitemsDetailsverify(string DeallocationRefno)
        {
            EmpAssetData data = new EmpAssetData();
            // The session role is passed with the deallocation reference to the business query,
            // and a missing Roleid throws here.
            string RoleId = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation> emp = _PurchaseBusiness.ViewempAssetDeAllocationitemsDetailsverify(DeallocationRefno, RoleId);
            List<LanroMex.Models.Purchase.EmployeeAssetAllocation> emptd = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation>, List<LanroMex.Models.Purchase.EmployeeAssetAllocation>>(emp);
            data.Data = emptd;
            return PartialView(data);
        }

        // Approve Asset De Allocation

        [HttpPost]
        public JsonResult ApproveAssetDeAllocation(string DeAllocationRefno, string Appstatus,
            string Remarks, string Crtdby, string Empid)
        {
            string OpMsg = null;
            try
            {
                EmployeeAssetAllocation query = new EmployeeAssetAllocation();
                string RoleId = Session["Roleid"].ToString();
                // Mirrors ApproveAssetAllocation, except that the reference goes into
                // DeAllocationRefno and the remark into DeAllocationRemarks, so the business layer
                // reads them from the deallocation fields.
                query.DeAllocationRefno = DeAllocationRefno;
                query.Appstatus = Appstatus;
                query.DeAllocationRemarks = Remarks;
                query.Createdby = Session["Createdby"].ToString();
                query.RoleID = RoleId;
                query.Employeeid = Empid;
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation astdata = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation();
                {
                    // Model to Domain Conversion
                    astdata = Mapper.Map<EmployeeAssetAllocation, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation>(query);
                    OpMsg = _PurchaseBusiness.ApproveAssetDeAllocation(astdata);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Message = OpMsg }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult AssetAllocationandDeAllocationReport()
        {
            EmployeeAssetAllocation data = new EmployeeAssetAllocation();

            // The employee dropdown starts with only the placeholder whose id is "0".
            // GetEmployeeDetails below returns employee lists as JSON for a given id.
            data.EmployeeList = new List<Employees>
            {
                new LanroMex.Models.Purchase.Employees{Employeeid="0", EmployeeName="-Please Select-"},
            }; 

            // Three fixed choices pair the ids "1", "2" and "3" with the labels Allocation,
            // DeAllocation and All.
            data.AllocationList = new List<AllocationType>
            {
                new LanroMex.Models.Purchase.AllocationType{Selectionid="1", SelectionValue="Allocation"},
                new LanroMex.Models.Purchase.AllocationType{Selectionid="2", SelectionValue="DeAllocation"},
                new LanroMex.Models.Purchase.AllocationType{Selectionid="3", SelectionValue="All"},
            }; 
                         
            return View(data);
        }

        [HttpPost]
        public JsonResult GetEmployeeDetails(string id)
        {
            // Returns the mapped employees for the id as JSON. Json without AllowGet is enough
            // because the attribute limits this action to POST.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Employees> searchlst = _PurchaseBusiness.GetEmployeeRepDetails(id);
            List<LanroMex.Models.Purchase.Employees> model = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Employees>, List<LanroMex.Models.Purchase.Employees>>(searchlst);
            return Json(model);
        }


        public ActionResult ViewemployeeitemsDetails(string EmpRefno,string Type)
        {
            List<EmployeeAssetAllocation> Items = new List<EmployeeAssetAllocation>();

            // Any exception from the business call or the mapping is swallowed, so the partial
            // view is rendered with the empty list instead of an error.
            try
            {                
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation> Itemslist = _PurchaseBusiness.ViewemployeeitemsDetails(EmpRefno,Type);
                if (Itemslist.Any())
                {
                    Items = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.EmployeeAssetAllocation>, List<EmployeeAssetAllocation>>(Itemslist);
                }
            }
            catch (Exception)
            {
            }
            return PartialView("ViewemployeeitemsDetails", Items);
        }

        //-------------------------------- Vendor TDS Payment -------------------------

        public ActionResult VendorTDSPayment()
        {
            VendorTDSPayment data = new VendorTDSPayment();
            string UserId = Session["UID"].ToString();
            string Roleid = Session["Roleid"].ToString();
            // Cost centers are fetched for the session's user id and role, and the mapped list
            // becomes CCTDSList.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.TDSCostCenters> Lst = _PurchaseBusiness.GetTDSCostCenterCodes(UserId, Roleid);
            List<LanroMex.Models.Purchase.TDSCostCenters> temp = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.TDSCostCenters>, List<LanroMex.Models.Purchase.TDSCostCenters>>(Lst);
            data.CCTDSList = temp;

            // A made-up entry with CCID "Select All" and CCVAL "SelectAll" is inserted at index 0
            // so it heads the dropdown. Insert needs the mapped list to be non-null.
            TDSCostCenters tdscc = new TDSCostCenters
            {
                CCID = "Select All",
                CCVAL = "SelectAll"
            };
            data.CCTDSList.Insert(0, tdscc);

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SearchCategory> Lstm = _PurchaseBusiness.GetTDScategories();
            List<LanroMex.Models.Purchase.SearchCategory> temp2 = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SearchCategory>, List<LanroMex.Models.Purchase.SearchCategory>>(Lstm);
            data.SearchCategoryList = temp2;
            // The sub-DCA and item-code lists each start with only a "0" placeholder entry.
            data.SearchSubdcaList = new List<Searchsubdca>
            {
                new Searchsubdca{SUBID="0", SUBVAL="Please Select"}
            };

            data.SearchitcodeList = new List<Searchitcode>
            {
                new Searchitcode{ITID="0", ITVAL="Please Select"}
            };

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails> Lstb = _PurchaseBusiness.GetBankDetails();
            List<LanroMex.Models.BankDetails> bankDetails = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(Lstb);
            data.BankNamesList = bankDetails;

            // Only one payment mode is offered, and it uses the same text as its value and its
            // description.
            data.PayModeList = new List<PayMode>
            {
                new PayMode{Mode="RTGS/E-Trans", ModeDesc="RTGS/E-Trans"}
            };

            return View(data);
        }

        public ActionResult VendorTDSPaymentGrid(string CCVal,string Catid, string FromDate, string ToDate, string Type, string ItSdca)
        {
            LanroMex.Models.Purchase.TDSReportData Finallist = new LanroMex.Models.Purchase.TDSReportData();
            // The six filter strings go to TDSDetailedReport unchanged, with no parsing or
            // checking of the dates here. The single report object returned is mapped and becomes
            // the view model.
            TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.TDSReportData Itemslists = _PurchaseBusiness.TDSDetailedReport(CCVal,Catid, FromDate, ToDate, Type, ItSdca);
            Finallist= Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.TDSReportData, LanroMex.Models.Purchase.TDSReportData>(Itemslists);

            return View(Finallist);
        }

        /// <summary>
        /// Has no HttpPost attribute, so it answers GET as well as POST, and AllowGet permits the
        /// JSON reply to a GET. The payment is mapped and checked by the business layer without any
        /// session stamping.
        /// </summary>
        public JsonResult CheckTDSbudget(VendorTDSPayment TDSPay)
        {
            string OpMsg = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.VendorTDSPayment TDsData = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.VendorTDSPayment();
                // Model to Domain Conversion
                TDsData = Mapper.Map<LanroMex.Models.Purchase.VendorTDSPayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.VendorTDSPayment>(TDSPay);
                OpMsg = _PurchaseBusiness.CheckTDSbudget(TDsData);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Message = OpMsg }, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public JsonResult SaveTDSPayment(VendorTDSPayment TDSPay)
        {
            string OpMsg = null;
            try
            {
                // Convert.ToInt32 on the session object gives 0 when Roleid is absent and throws
                // FormatException for non-numeric text. Createdby, in contrast, throws when it is
                // missing.
                TDSPay.RoleId = Convert.ToInt32(Session["Roleid"]);
                TDSPay.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.VendorTDSPayment TDsData = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.VendorTDSPayment();
                // Model to Domain Conversion
                TDsData = Mapper.Map<LanroMex.Models.Purchase.VendorTDSPayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.VendorTDSPayment>(TDSPay);
                OpMsg = _PurchaseBusiness.SaveTDSPayment(TDsData);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Message = OpMsg }, JsonRequestBehavior.AllowGet);
        }
        public ActionResult VerifyTDSPayment()
        {
            return View();
        }

        public ActionResult VerifyTDSPaymentGrid()
        {
            List<VendorTDSPayment> Itemslist = new List<VendorTDSPayment>();

            // The role goes through ToString before conversion, so a missing Roleid throws here
            // instead of becoming 0.
            int RoleId = Convert.ToInt32(Session["Roleid"].ToString());
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.VendorTDSPayment> Itemslists = _PurchaseBusiness.GetVerificationTDSPayment(RoleId);
            // An empty result keeps the empty list created above, so the partial view never
            // receives null from this path.
            if (Itemslists.Any())
            {
                Itemslist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.VendorTDSPayment>, List<VendorTDSPayment>>(Itemslists);
            }
            return PartialView(Itemslist);
        }

        public ActionResult VerifyTDSPaymentView(string transactionRefno)
        {
            LanroMex.Models.Purchase.VendorTDSPayment Itemslist = new LanroMex.Models.Purchase.VendorTDSPayment();

            // The TDS payment is fetched by its transaction reference. Its transaction remarks are
            // then turned into structured approval rows for the view.
            TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.TDSPayData Itemslists = _PurchaseBusiness.GetTDSPaymentbyNo(transactionRefno);
            Itemslist.tDSPay = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.TDSPayData, LanroMex.Models.Purchase.TDSPayData>(Itemslists);

            // Remarks must not be null, since calling Split on a null string throws.
            string Remarks = Itemslist.tDSPay.TransactionData.Remarks;
            List<LanroMex.Models.Purchase.ApprovedData> vadatalst = new List<ApprovedData>();
            // The remarks hold approval entries separated by "||", each shaped as
            // role:employee:remark. For example, "RoleA:EmpA:ok||RoleB:EmpB:fine" gives two rows,
            // and RemoveEmptyEntries drops the blanks left by doubled or trailing separators.
            string[] p = new string[] { "||" };
            String[] splitremarks = Remarks.Split(p, StringSplitOptions.RemoveEmptyEntries);
            foreach (string splits in splitremarks)
            {
                if(splits!="")
                {
                // Each entry needs at least two colons, because with fewer, ssp[1] or ssp[2] is
                // out of range and the action throws. A remark that contains a further colon keeps
                // only the text before it, since only the first three parts are read.
                string[]  ssp = splits.Split(':');
                LanroMex.Models.Purchase.ApprovedData vdata = new ApprovedData();
                vdata.Rolename = ssp[0];
                vdata.Empname = ssp[1];
                vdata.Remarks = ssp[2];
                vadatalst.Add(vdata);
                }
            }
            // The parsed rows are stored in ApprovalDatalst, so the view gets the approval history
            // as separate role, employee and remark values.
            Itemslist.tDSPay.TransactionData.ApprovalDatalst = vadatalst;
            return PartialView(Itemslist);
        }

        [HttpPost]
        public JsonResult ApproveTDSPayment(VendorTDSPayment apprTDS)
        {
            string OpMsg = null;
            try
            {
                // Role and creator are stamped from the session as in SaveTDSPayment, replacing
                // any posted values before the approval is mapped and sent.
                apprTDS.RoleId = Convert.ToInt32(Session["Roleid"]);
                apprTDS.Createdby = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.VendorTDSPayment Doamindata = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.VendorTDSPayment();
                {
                    // Model to Domain Conversion
                    Doamindata = Mapper.Map<VendorTDSPayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.VendorTDSPayment>(apprTDS);
                    OpMsg = _PurchaseBusiness.ApproveTDSPayment(Doamindata);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Message = OpMsg }, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public JsonResult SaveNewSPPOInvoiceBankPayment(string InvoiceNos, string PONumber, string TransactionDate, string BankName, 
            string ModeofPay, string BankId, string TransactionAmount, string Remarks, string Number, string Paytype,
            string VendorType, string BankorCash, string VendorCode)
        {
            string OpMsg = null;
            try
            {
                // Every field arrives as a separate string and is copied one by one into the
                // model. The amount stays a string, and only the date is reshaped before mapping.
                SPPOInvoicePayment Payment = new SPPOInvoicePayment();

                Payment.InvoiceNos = InvoiceNos;
                Payment.PONumber = PONumber;
                Payment.TransactionDate = TransactionDate;
                Payment.BankName = BankName;
                Payment.ModeofPay = ModeofPay;
                Payment.BankId = BankId;
                Payment.TransactionAmount = TransactionAmount;
                Payment.Remarks = Remarks;
                Payment.Number = Number;
                Payment.Paytype = Paytype;
                Payment.VendorType = VendorType;
                Payment.BankorCash = BankorCash;
                Payment.VendorCode = VendorCode;

                // The date must match dd-MMM-yyyy exactly, with invariant-culture month names: a
                // two-digit day, an English three-letter month and a four-digit year. It is
                // rewritten as yyyy-MM-dd, and a null or differently shaped date throws, which the
                // catch rethrows.
                DateTime dt = DateTime.ParseExact(Payment.TransactionDate, "dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                string dtt = dt.ToString("yyyy-MM-dd");
                Payment.TransactionDate = dtt;

                // Roleid is converted with Convert.ToInt32 on the session object, so an absent
                // value becomes 0, while a missing Createdby throws.
                Payment.Roleid = Convert.ToInt32(Session["Roleid"]);
                Payment.Createdby = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoicePayment querydata = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoicePayment();
                {
                    // Model to Domain Conversion
                    querydata = Mapper.Map<SPPOInvoicePayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoicePayment>(Payment);
                    // The business layer's text result from SaveNewSPPOInvoicePayment becomes the
                    // JSON Message.
                    OpMsg = _PurchaseBusiness.SaveNewSPPOInvoicePayment(querydata);
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Message = OpMsg }, JsonRequestBehavior.AllowGet);
        }

    }
}
