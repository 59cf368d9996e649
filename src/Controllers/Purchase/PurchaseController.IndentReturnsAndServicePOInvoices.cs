/*
 * Serves the purchasing screens for indent detail grids, for returning and re-editing indents, and
 * for entering, verifying, editing and paying SPPO invoices. Every action follows the same path:
 * it takes query parameters or a posted web model, maps that model to the matching domain entity
 * with AutoMapper, calls the _PurchaseBusiness service, then maps the result back and returns a
 * view, a partial view or JSON. Write actions that record who acted first copy the Roleid and
 * Createdby session values onto the posted model, then map it. Page-building actions fill their
 * dropdowns with a single "-Please Select-" entry, while separate POST actions return the real
 * option lists as JSON. Every write action wraps the business layer's string result as { success =
 * result }, and any exception is rethrown out of the action.
 */
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex.Models;
using LanroMex.Models.Purchase;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System;

namespace LanroMex.Controllers.Purchase
{
    public partial class PurchaseController : Controller
    {
        #region Indent Post Approve

        /// <summary>
        /// Builds an IndentData with three lists for one indent: the item rows filtered by item
        /// type "PUM", the subtotal rows and the remarks rows. Each list is mapped from domain
        /// Indent entities to web Indent models before it is stored, so the partial view only sees
        /// web models.
        /// </summary>
        public ActionResult ViewPUMIndentDetailsGrid(string Indentno)
        {
            IndentData objData = new IndentData();
            // The item type is a fixed string passed to the PUM-specific lookup; the "Others" grid
            // below passes "Others" to a different lookup method.
            string Itemtype = "PUM";
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> lstIndent = _PurchaseBusiness.GetItemCodesbyPUMDetails(Indentno, Itemtype);
            List<LanroMex.Models.Purchase.Indent> WebLstIndent = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(lstIndent);
            objData.Data = WebLstIndent;

            // The subtotal and remarks lookups take only the indent number, so these two lists are
            // the same in the PUM, Others and return grids; only the Data list differs between
            // them.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> lstTotal = _PurchaseBusiness.GetItemCodesSubtotalDetails(Indentno);
            List<LanroMex.Models.Purchase.Indent> WebLstTotal = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(lstTotal);
            objData.Total = WebLstTotal;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> lstRemarks = _PurchaseBusiness.GetRemarksbyCCDetails(Indentno);
            List<LanroMex.Models.Purchase.Indent> WebLstRemarks = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(lstRemarks);
            objData.Remarks = WebLstRemarks;

            return PartialView(objData);
        }

        /// <summary>
        /// Same three-list shape as the PUM grid, but the item rows come from
        /// GetItemCodesbyOtherDetails with item type "Others".
        /// </summary>
        public ActionResult ViewOthersIndentDetailsGridView(string Indentno)
        {
            IndentData objData = new IndentData();
            string Itemtype = "Others";
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> lstIndent = _PurchaseBusiness.GetItemCodesbyOtherDetails(Indentno, Itemtype);
            List<LanroMex.Models.Purchase.Indent> WebLstIndent = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(lstIndent);
            objData.Data = WebLstIndent;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> lstTotal = _PurchaseBusiness.GetItemCodesSubtotalDetails(Indentno);//for total and tax
            List<LanroMex.Models.Purchase.Indent> WebLstTotal = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(lstTotal);
            objData.Total = WebLstTotal;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> lstRemarks = _PurchaseBusiness.GetRemarksbyCCDetails(Indentno);
            List<LanroMex.Models.Purchase.Indent> WebLstRemarks = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(lstRemarks);
            objData.Remarks = WebLstRemarks;

            return PartialView(objData);
        }
        #endregion


        #region Indent Creation Return

        /// <summary>
        /// Prepares the full edit view for a returned indent: the item categories are looked up by
        /// the CC argument, the two search modes are fixed, and Indentno and CC are copied onto the
        /// model the view renders.
        /// </summary>
        public ActionResult UpdateIndentCreationView(string Rowid,string Indentno, string CC)
        {
            LanroMex.Models.Purchase.Indent Ind = new LanroMex.Models.Purchase.Indent();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCategoryTypeIndent> lstPurCateType = _PurchaseBusiness.GetIndentcategories(CC);
            List<LanroMex.Models.Purchase.ItemCategoryTypeIndent> WebLstPurCateType = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCategoryTypeIndent>, List<LanroMex.Models.Purchase.ItemCategoryTypeIndent>>(lstPurCateType);
            Ind.IndentItemCategoryList = WebLstPurCateType;

            // Two fixed search modes: Selectionid "1" searches by item code and "2" by
            // description; the ids are strings, not numbers.
            Ind.ItemSelectionTypeList = new List<LanroMex.Models.Purchase.ItemSelectionType>()
            {
                new LanroMex.Models.Purchase.ItemSelectionType()
                {
                    Selectionid="1",SelectionValue="Search By Item Code",
                },
                new LanroMex.Models.Purchase.ItemSelectionType()
                {
                    Selectionid="2",SelectionValue="Search By Description",
                },
            };

            Ind.Indentno = Indentno;
            Ind.Costcenter = CC;

            return View("UpdateIndentCreationView", Ind);
        }

        /// <summary>
        /// Unlike the PUM and Others grids, the item rows here come from GetItemCodesbyCCDetails,
        /// which takes no item-type filter, so every item row of the indent is returned.
        /// </summary>
        public ActionResult ViewIndentDetailsReturnGrid(string Indentno)
        {
            IndentData objData = new IndentData();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> lstIndent = _PurchaseBusiness.GetItemCodesbyCCDetails(Indentno);
            List<LanroMex.Models.Purchase.Indent> WebLstIndent = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(lstIndent);
            objData.Data = WebLstIndent;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> lstTotal = _PurchaseBusiness.GetItemCodesSubtotalDetails(Indentno);//for total and tax
            List<LanroMex.Models.Purchase.Indent> WebLstTotal = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(lstTotal);
            objData.Total = WebLstTotal;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> lstRemarks = _PurchaseBusiness.GetRemarksbyCCDetails(Indentno);
            List<LanroMex.Models.Purchase.Indent> WebLstRemarks = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(lstRemarks);
            objData.Remarks = WebLstRemarks;


            return PartialView(objData);
        }

        /// <summary>
        /// Maps the posted web Indent to the domain entity and passes it to SaveUpdateIndentItems;
        /// the client gets that method's string as success. If mapping or saving throws, no JSON is
        /// returned and the exception leaves the action.
        /// </summary>
        [HttpPost]
        public JsonResult SaveUpdateIndentItems(LanroMex.Models.Purchase.Indent Item)
        {
            string result = null;
            try
            {
                // The new instance is replaced at once by the mapping result, so only the mapped
                // object reaches the business layer.
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent varItem = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent();
                varItem = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.Indent, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>(Item);

                result = _PurchaseBusiness.SaveUpdateIndentItems(varItem);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { success = result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same map-then-call pattern as SaveUpdateIndentItems, sending the mapped entity to
        /// DeleteReturnIndentItem and returning its string as success.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteReturnIndentItem(LanroMex.Models.Purchase.Indent Ind)
        {
            string result = null;
            try
            {

                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent varInd = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent();
                varInd = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.Indent, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>(Ind);

                result = _PurchaseBusiness.DeleteReturnIndentItem(varInd);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { success = result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Resubmits a returned indent. Role and creator are taken from the session, not the
        /// request, so any values the client posts in RoleID or Createdby are overwritten before
        /// mapping.
        /// </summary>
        [HttpPost]
        public JsonResult ReturnUpdateIndent(LanroMex.Models.Purchase.Indent Ind)
        {
            string result = null;
            try
            {
                // Both session keys must be set: ToString on a missing key throws, and the catch
                // rethrows it. RoleID is kept as a string here, while the SPPO actions convert the
                // role to an int.
                Ind.RoleID = Session["Roleid"].ToString();
                Ind.Createdby = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent varInd = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent();

                varInd = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.Indent, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>(Ind);

                result = _PurchaseBusiness.ReturnUpdateIndent(varInd);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { success = result }, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Returns the domain Indent rows for the given CType, mapped to web models and serialized
        /// as JSON. The attribute limits it to POST, so the default JSON behaviour that blocks GET
        /// does not matter here.
        /// </summary>
        [HttpPost]
        public JsonResult GetCostCenterType(string CType)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> lstcostCenter = _PurchaseBusiness.GetCostCenterType(CType);
            List<LanroMex.Models.Purchase.Indent> newlist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(lstcostCenter);

            return Json(newlist);
        }


        /// <summary>
        /// Uses the same GetIndentcategories lookup that UpdateIndentCreationView uses for its
        /// first list, keyed here by CType instead of the CC parameter, and returns the mapped
        /// categories as JSON.
        /// </summary>
        [HttpPost]
        public JsonResult GetCategories(string CType)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCategoryTypeIndent> lstcostCenter = _PurchaseBusiness.GetIndentcategories(CType);
            List<LanroMex.Models.Purchase.ItemCategoryTypeIndent> newlist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCategoryTypeIndent>, List<LanroMex.Models.Purchase.ItemCategoryTypeIndent>>(lstcostCenter);

            return Json(newlist);
        }

        #endregion

        #region SPPO Invoice IT

        /// <summary>
        /// Builds the SPPO invoice entry page. Only the vendor list is loaded from the business
        /// layer. The PO, company GST and vendor tax lists each hold just a placeholder, and the
        /// tax confirmation list is fixed.
        /// </summary>
        public ActionResult SPPOInvoice()
        {
            LanroMex.Models.Purchase.SPPOInvoice objSPPOInv = new LanroMex.Models.Purchase.SPPOInvoice();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor> lstvendor = _PurchaseBusiness.GetVendorsForSPPO();
            List<LanroMex.Models.Purchase.Vendor> WebVendors = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor>, List<LanroMex.Models.Purchase.Vendor>>(lstvendor);
            objSPPOInv.VendorsList = WebVendors;

            objSPPOInv.POList = new List<LanroMex.Models.Purchase.PONumbers>()
            {
                new LanroMex.Models.Purchase.PONumbers()
                {
                    // The PO placeholder value here is an empty string, while the PO placeholder
                    // on the payments page uses "0". Code that tests for "nothing selected" must
                    // match the value used on its own page.
                    SPPONo="",
                    SPPONoDesc="-Please Select-"
                }
            };
            objSPPOInv.CompanyGSTlist = new List<LanroMex.Models.TaxNo>()
            {
                new LanroMex.Models.TaxNo()
                {
                    // Both tax-number placeholders use TaxNoID 0 as the "no selection" id.
                    TaxNoID=0,
                    TaxNoName="-Please Select-"
                }
            };

            objSPPOInv.vendorTaxlist = new List<LanroMex.Models.TaxNo>()
            {
                new LanroMex.Models.TaxNo()
                {
                    TaxNoID=0,
                    TaxNoName="-Please Select-"
                }
            };
            objSPPOInv.TaxConfirmationList = new List<LanroMex.Models.Purchase.SPPOTaxes>()
            {
                new LanroMex.Models.Purchase.SPPOTaxes()
                {
                    // The placeholder id is "0", and the two real options use the same string for
                    // id and text, so the posted value is "Yes" or "No".
                    ID="0",
                    Text="-Please Select-"
                    },
                    new LanroMex.Models.Purchase.SPPOTaxes()
                {
                    ID="Yes",
                    Text="Yes"
                    },
                    new LanroMex.Models.Purchase.SPPOTaxes()
                {
                    ID="No",
                    Text="No"
                    }
            };
            return View(objSPPOInv);
        }

        /// <summary>
        /// Returns the PO numbers for one vendor as a JSON list, in the same PONumbers shape as the
        /// page's POList placeholder.
        /// </summary>
        [HttpPost]
        public JsonResult GetPOForSPPOInvoice(string VendorCode)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.PONumbers> lstvendor = _PurchaseBusiness.GetPOForSPPOInvoice(VendorCode);
            List<LanroMex.Models.Purchase.PONumbers> lstPOs = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.PONumbers>, List<LanroMex.Models.Purchase.PONumbers>>(lstvendor);

            return Json(lstPOs);
        }

        /// <summary>
        /// Returns a single PODetails object for one PO number, not a list; it is mapped and
        /// serialized as it comes back.
        /// </summary>
        [HttpPost]
        public JsonResult GetPODetailsForSPPOInvoice(string PNo)
        {
            TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.PODetails objvendor = _PurchaseBusiness.GetPODetailsForSPPOInvoice(PNo);
            LanroMex.Models.Purchase.PODetails lstPOs = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.PODetails, LanroMex.Models.Purchase.PODetails>(objvendor);

            return Json(lstPOs);
        }

        /// <summary>
        /// Passes CCCode, TaxType and Invdate to the business layer unchanged as strings. Invdate
        /// is not parsed here, so its format is whatever GetSPPOInvTaxDCA accepts.
        /// </summary>
        [HttpPost]
        public JsonResult GetSPPOInvTaxDCA(string CCCode, string TaxType, string Invdate)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA> lstdca = _PurchaseBusiness.GetSPPOInvTaxDCA(CCCode, TaxType, Invdate);
            List<LanroMex.Models.DCA> lstWebdca = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<LanroMex.Models.DCA>>(lstdca);
            return Json(lstWebdca);
        }

        /// <summary>
        /// Same arguments and mapping as GetSPPOInvTaxDCA, but calls the other-deduction lookup, so
        /// the two actions return separate DCA lists for the same cost code, tax type and date.
        /// </summary>
        [HttpPost]
        public JsonResult GetSPPOInvOtherDeductionDCA(string CCCode, string TaxType, string Invdate)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA> lstdca = _PurchaseBusiness.GetSPPOInvOtherDeductionDCA(CCCode, TaxType, Invdate);
            List<LanroMex.Models.DCA> lstWebdca = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<LanroMex.Models.DCA>>(lstdca);
            return Json(lstWebdca);
        }

        /// <summary>
        /// Has no [HttpPost] attribute, so it answers both GET and POST; AllowGet lets the GET
        /// response carry the JSON. Unlike the save actions, it stamps no session values before
        /// mapping, so the budget check only uses what the client posted.
        /// </summary>
        public JsonResult CheckSPPOInvoiceBudget(LanroMex.Models.Purchase.SPPOInvoice sppoInvCheckData)
        {
            string result = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice sir = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice();

                sir = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.SPPOInvoice, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice>(sppoInvCheckData);

                result = _PurchaseBusiness.CheckSPPOInvoiceBudget(sir);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { success = result }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region SPPO Invoice New
        /// <summary>
        /// The role comes from Convert.ToInt32 on the session object, which gives 0 when Roleid is
        /// missing. Createdby uses ToString, which throws when missing, so a save needs at least
        /// the Createdby key.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewSPPOInvoice(LanroMex.Models.Purchase.SPPOInvoice InvData)
        {
            string result = null;
            try
            {
                InvData.RoleId = Convert.ToInt32(Session["Roleid"]);
                InvData.CreatedBy = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice sir = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice();
                sir = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.SPPOInvoice, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice>(InvData);

                result = _PurchaseBusiness.SaveNewSPPOInvoice(sir);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { success = result }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region verify SPPO Invoice

        /// <summary>
        /// Returns the verification page with no model; its grid is loaded separately by
        /// VerifySPPOInvoiceGrid.
        /// </summary>
        public ActionResult VerifySPPOInvoice()
        {
            return View();
        }

        /// <summary>
        /// Lists the SPPO invoices that GetVerificationSPPOInvoice returns for the current role and
        /// user id. WeblstData starts empty, so when no rows come back the partial view gets an
        /// empty list rather than a mapped one.
        /// </summary>
        public ActionResult VerifySPPOInvoiceGrid()
        {
            List<LanroMex.Models.Purchase.SPPOInvoice> WeblstData = new List<LanroMex.Models.Purchase.SPPOInvoice>();
            // Roleid goes through ToString first, so a missing key throws; UID goes straight to
            // Convert.ToInt32, so a missing key becomes 0.
            int Roleid = Convert.ToInt32(Session["Roleid"].ToString());
            int UID = Convert.ToInt32(Session["UID"]);

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice> lstsppoInvoice = _PurchaseBusiness.GetVerificationSPPOInvoice(Roleid, UID);

            if (lstsppoInvoice.Any()) { WeblstData = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice>, List<LanroMex.Models.Purchase.SPPOInvoice>>(lstsppoInvoice); }

            return PartialView(WeblstData);
        }

        /// <summary>
        /// Loads one invoice by number and maps it to the web model. It then turns the ApprovedUser
        /// string into ApprUserList and fills TaxTotal, ChargesTotal and DeductionTotal from the
        /// invoice's three amount lists.
        /// </summary>
        public ActionResult VerifySPPOInvoiceView(string InvoiceNo)
        {
            LanroMex.Models.Purchase.SPPOInvoice objapprovedusers = new LanroMex.Models.Purchase.SPPOInvoice();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice lstsppoInvoice = _PurchaseBusiness.GetSPPOInvoiceByNo(InvoiceNo);

            objapprovedusers = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice, LanroMex.Models.Purchase.SPPOInvoice>(lstsppoInvoice);

            string strCCc = objapprovedusers.ApprovedUser;
            List<LanroMex.Models.Purchase.ApprovedUserDetails> lstTaxDetails = new List<LanroMex.Models.Purchase.ApprovedUserDetails>();

            // ApprovedUser is read as entries split on "||", each being "role:name". For example
            // "R1:N1||R2:N2" gives two entries, (R1, N1) and (R2, N2). RemoveEmptyEntries drops
            // empty pieces such as one left by a trailing "||".
            string[] strarray1 = { "||" };
            string[] str = strCCc.Split(strarray1, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string item in str)
            {
                if (item != "")
                {
                    // Only the first two parts after splitting on ':' are read, so "R:N:X" yields
                    // Rolename "R" and Empname "N".
                    string[] wstr = item.Split(':');

                    LanroMex.Models.Purchase.ApprovedUserDetails us = new LanroMex.Models.Purchase.ApprovedUserDetails();
                    us.Rolename = wstr[0];
                    us.Empname = wstr[1];

                    lstTaxDetails.Add(us);
                }
            }
            objapprovedusers.ApprUserList = lstTaxDetails;

            // Each total is the plain sum of Amount over its list. For example, taxes of 100.50
            // and 18.09 give a TaxTotal of 118.59. For an empty list the matching total property
            // is not assigned here and keeps its mapped value. All three lists must be non-null,
            // because Count is read on each.
            decimal SumTaxTotal;
            decimal ChargeTotal, DeductionTotal;
            SumTaxTotal = 0;
            ChargeTotal = 0;
            DeductionTotal = 0;

            if (objapprovedusers.TaxList.Count > 0)
            {
                foreach (LanroMex.Models.Purchase.InvoiceTaxDetails nString in objapprovedusers.TaxList)
                {
                    SumTaxTotal = SumTaxTotal + nString.Amount;
                }
                // SumTaxTotal is already a decimal, so Convert.ToDecimal returns the same value.
                objapprovedusers.TaxTotal = Convert.ToDecimal(SumTaxTotal);
            }

            // Sums other charges into ChargesTotal; the loop variable uses the
            // OtherDeductionDetails type, the same type the deduction list uses.
            if (objapprovedusers.OtherChargeList.Count > 0)
            {
                foreach (LanroMex.Models.Purchase.OtherDeductionDetails nString in objapprovedusers.OtherChargeList)
                {
                    ChargeTotal = ChargeTotal + nString.Amount;
                }
                objapprovedusers.ChargesTotal = Convert.ToDecimal(ChargeTotal);
            }

            if (objapprovedusers.DeductionList.Count > 0)
            {
                foreach (LanroMex.Models.Purchase.OtherDeductionDetails nString in objapprovedusers.DeductionList)
                {
                    DeductionTotal = DeductionTotal + nString.Amount;
                }
                objapprovedusers.DeductionTotal = Convert.ToDecimal(DeductionTotal);
            }

            return PartialView(objapprovedusers);
        }

        /// <summary>
        /// Stamps the role (0 if the session lacks it) and the creator onto the posted invoice,
        /// maps it, and returns ApproveSPPOInvoice's string as success.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveSPPOInvoice(LanroMex.Models.Purchase.SPPOInvoice InvData)
        {
            string result = null;
            try
            {
                InvData.RoleId = Convert.ToInt32(Session["Roleid"]);
                InvData.CreatedBy = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice po = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice();
                po = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.SPPOInvoice, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice>(InvData);

                result = _PurchaseBusiness.ApproveSPPOInvoice(po);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { success = result }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Edit SPPO Invoice

        /// <summary>
        /// Loads the invoice and computes the same three totals as VerifySPPOInvoiceView, but does
        /// not parse ApprovedUser, so ApprUserList is whatever the mapping produced.
        /// </summary>
        public ActionResult EditSPPOInvoice(string InvoiceNo)
        {
            LanroMex.Models.Purchase.SPPOInvoice objapprovedusers = new LanroMex.Models.Purchase.SPPOInvoice();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice lstsppoInvoice = _PurchaseBusiness.GetSPPOInvoiceByNo(InvoiceNo);
            objapprovedusers = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice, LanroMex.Models.Purchase.SPPOInvoice>(lstsppoInvoice);

            decimal SumTaxTotal;
            decimal ChargeTotal, DeductionTotal;
            SumTaxTotal = 0;
            ChargeTotal = 0;
            DeductionTotal = 0;

            if (objapprovedusers.TaxList.Count > 0)
            {
                foreach (LanroMex.Models.Purchase.InvoiceTaxDetails nString in objapprovedusers.TaxList)
                {
                    SumTaxTotal = SumTaxTotal + nString.Amount;
                }
                objapprovedusers.TaxTotal = Convert.ToDecimal(SumTaxTotal);
            }

            if (objapprovedusers.OtherChargeList.Count > 0)
            {
                foreach (LanroMex.Models.Purchase.OtherDeductionDetails nString in objapprovedusers.OtherChargeList)
                {
                    ChargeTotal = ChargeTotal + nString.Amount;
                }
                objapprovedusers.ChargesTotal = Convert.ToDecimal(ChargeTotal);
            }

            if (objapprovedusers.DeductionList.Count > 0)
            {
                foreach (LanroMex.Models.Purchase.OtherDeductionDetails nString in objapprovedusers.DeductionList)
                {
                    DeductionTotal = DeductionTotal + nString.Amount;
                }
                objapprovedusers.DeductionTotal = Convert.ToDecimal(DeductionTotal);
            }
            return PartialView(objapprovedusers);
        }

        /// <summary>
        /// Same stamping and mapping as ApproveSPPOInvoice, but the entity goes to
        /// UpdateSPPOInvoice, and its string result is returned as success.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateSPPOInvoice(LanroMex.Models.Purchase.SPPOInvoice InvData)
        {
            string result = null;
            try
            {
                InvData.RoleId = Convert.ToInt32(Session["Roleid"]);
                InvData.CreatedBy = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice po = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice();
                po = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.SPPOInvoice, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOInvoice>(InvData);

                result = _PurchaseBusiness.UpdateSPPOInvoice(po);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { success = result }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region SPPO Payments

        /// <summary>
        /// Builds the SPPO payments page from the PaymentAccess record for the current role and
        /// user, then fills the dropdowns with placeholders or fixed options. The access flags
        /// decide TransactionType and whether cash modes are offered.
        /// </summary>
        public ActionResult SPPOPayments()
        {

            LanroMex.Models.Purchase.SPPOInvoicePayment objPayments = new LanroMex.Models.Purchase.SPPOInvoicePayment();

            int Roleid = Convert.ToInt32(Session["Roleid"]);
            int UID = Convert.ToInt32(Session["UID"]);
            TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.PaymentAccess PayaccessData = _PurchaseBusiness.GetVendorPaymentCC(Roleid, UID);
            LanroMex.Models.Purchase.PaymentAccess PayIntialData = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.PaymentAccess, LanroMex.Models.Purchase.PaymentAccess>(PayaccessData);

            // Only a placeholder here; the real payment types come from GetSPPOPaymentType once a
            // vendor type is known.
            objPayments.PaymentTypeList = new List<LanroMex.Models.Purchase.SPPOPaymentTypes>()
            {
                new LanroMex.Models.Purchase.SPPOPaymentTypes()
                {
                    Type="0",
                    TypeDesc="-Please Select-"
                }
            };

            objPayments.POList = new List<LanroMex.Models.Purchase.PONumbers>()
            {
                new LanroMex.Models.Purchase.PONumbers()
                {
                   SPPONo="0",
                   SPPONoDesc="-Please Select-"
                }
            };

            objPayments.VendorList = new List<LanroMex.Models.Purchase.Vendor>()
            {
                new LanroMex.Models.Purchase.Vendor()
                {
                    VendorCode="0",
                    VendorName="-Please Select-"
                }
            };

            // Two fixed vendor types whose Type and Name are the same string.
            objPayments.vendortypelist = new List<LanroMex.Models.Purchase.VendorType>()
            {
                new LanroMex.Models.Purchase.VendorType()
                {
                   Type="Service Provider",
                   Name="Service Provider"
                },
                 new LanroMex.Models.Purchase.VendorType()
                {
                   Type="Supplier",
                   Name="Supplier"
                }
            };

            objPayments.VendorList = new List<LanroMex.Models.Purchase.Vendor>()
            {
                new LanroMex.Models.Purchase.Vendor()
                {
                    VendorCode="0",
                    VendorName="-Please Select-"
                }
            };

            // The invoice-number dropdown reuses the SPPOInvoice model, filling only InvoiceNo "0"
            // and its description for the placeholder.
            objPayments.lstInvnos = new List<LanroMex.Models.Purchase.SPPOInvoice>()
            {
                new LanroMex.Models.Purchase.SPPOInvoice()
                {
                    InvoiceNo="0",
                    InvoiceNoDesc="-Please Select-"
                }
            };

            objPayments.payIntialData = PayIntialData;
            // BankAccess wins: when both flags are true the page is set to "Bank" and gets no cash
            // modes. Only CashAccess without BankAccess sets "Cash" and the cash modes. With
            // neither flag set, TransactionType and lstCashTransactionmode stay unassigned.
            if (objPayments.payIntialData.BankAccess)
            {
                objPayments.TransactionType = "Bank";
            }
            else if (objPayments.payIntialData.CashAccess)
            {
                objPayments.TransactionType = "Cash";
                // Two fixed cash modes, with id "1" for Self Debit and "2" for Debit From Other
                // CC; the ids are strings.
                objPayments.lstCashTransactionmode = new List<LanroMex.Models.Purchase.CashTransactionMode>() {
                new LanroMex.Models.Purchase.CashTransactionMode { GICashPaymentModeid = "1", GICashPaymentModeName = "Self Debit"},
                new LanroMex.Models.Purchase.CashTransactionMode {  GICashPaymentModeid = "2", GICashPaymentModeName = "Debit From Other CC"}
                };
            }

            return View(objPayments);
        }

        /// <summary>
        /// Returns the payment types for one vendor type as a JSON list, mapped from the domain
        /// SPPOPaymentTypes.
        /// </summary>
        [HttpPost]
        public JsonResult GetSPPOPaymentType(string VendorType)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOPaymentTypes> lstTypes = _PurchaseBusiness.GetSPPOPaymentTypes(VendorType);
            List<LanroMex.Models.Purchase.SPPOPaymentTypes> ValidatePONoData = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOPaymentTypes>, List<LanroMex.Models.Purchase.SPPOPaymentTypes>>(lstTypes);
            return Json(ValidatePONoData);
        }

        /// <summary>
        /// Returns vendors filtered by vendor type, cost code and payment type.
        /// GetSPPOPaymentVendor below is the same call without the cost code filter.
        /// </summary>
        [HttpPost]
        public JsonResult GetSPPOPaymentVendorbyCC(string VendorType, string CCCode, string PaymentType)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor> lstVendor = _PurchaseBusiness.GetSPPOPaymentVendorbyCC(VendorType, CCCode, PaymentType);
            List<LanroMex.Models.Purchase.Vendor> WeblstVendor = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor>, List<LanroMex.Models.Purchase.Vendor>>(lstVendor);
            return Json(WeblstVendor);
        }

        /// <summary>
        /// Same vendor lookup and mapping as GetSPPOPaymentVendorbyCC, with no cost code argument.
        /// </summary>
        [HttpPost]
        public JsonResult GetSPPOPaymentVendor(string VendorType, string PaymentType)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor> lstVendor = _PurchaseBusiness.GetSPPOPaymentVendor(VendorType, PaymentType);
            List<LanroMex.Models.Purchase.Vendor> WeblstVendor = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor>, List<LanroMex.Models.Purchase.Vendor>>(lstVendor);
            return Json(WeblstVendor);
        }

        /// <summary>
        /// Returns the PO numbers open to payment for one vendor, vendor type and payment type, in
        /// the same PONumbers shape as the page's POList placeholder.
        /// </summary>
        [HttpPost]
        public JsonResult GetPOForPayment(string VendorCode, string VendorType, string PaymentType)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.PONumbers> lstPO = _PurchaseBusiness.GetPOForPayment(VendorCode, VendorType, PaymentType);
            List<LanroMex.Models.Purchase.PONumbers> lstWebPO = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.PONumbers>, List<LanroMex.Models.Purchase.PONumbers>>(lstPO);
            return Json(lstWebPO);
        }


        #endregion SPPO Payments
    }
}
