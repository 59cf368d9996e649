/*
 * Serves the purchase screens that amend service purchase orders (SPPOs) and that create and
 * verify indents, using the business layer held in _PurchaseBusiness. Most actions follow one
 * pattern: read the role, user and creator from Session, map the web model to the business-layer
 * domain entity with AutoMapper, call one _PurchaseBusiness method, and return its string result
 * as JSON or the mapped data to a view. The read actions also split pipe-delimited strings (terms,
 * approvers) into lists for the views, and derive old and new PO values from the stored amounts.
 * Amendments are loaded, verified or edited, then approved or updated; indents are created item by
 * item, saved, and then verified level by level.
 */
using ClosedXML.Excel;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using TalvaroTestApplication.Utilities;
using LanroMex.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AutoMapper;
using System.Web.UI;
using LanroMex.Models.Purchase;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Data;

namespace LanroMex.Controllers.Purchase
{
    public partial class PurchaseController : Controller
    {
        #region

        /// <summary>
        /// Loads one SPPO by number, cost center and vendor for the amendment form, and turns its
        /// pipe-delimited Remarks into a list of terms for the client to show.
        /// </summary>
        [HttpPost]
        public JsonResult GetSPPObyNoForAmend(string ServicePONo, string CCCode, string VendorCode)
        {
            SPPO dList = new SPPO();
            
            TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO SPPOList = _PurchaseBusiness.GetSPPObyNo(ServicePONo, CCCode, VendorCode);
            dList = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO, LanroMex.Models.Purchase.SPPO>(SPPOList);
            // Remarks must not be null here, or the Split below throws.
            string term = dList.Remarks;
            List<ItemTerms> TermList = new List<ItemTerms>();
            // Empty pieces from leading, trailing or doubled pipes are skipped, so "A||B|" yields
            // two terms, "A" and "B".
            string[] split = term.Split('|');
            foreach (var item in split)
            {
                if (item != "")
                {
                    ItemTerms terms = new ItemTerms();
                    terms.Term = item;
                    TermList.Add(terms);
                }
            }
            // TermsList is only filled here; the business layer returns the terms as the single
            // Remarks string.
            dList.TermsList = TermList;
            return Json(dList);
        }

        /// <summary>
        /// Asks the business layer to check an amendment's descriptions and returns its string
        /// verdict unchanged as { data }. Without an HttpPost attribute this action answers any
        /// verb, and AllowGet lets the JSON go back on GET.
        /// </summary>
        public JsonResult CheckSPPOAmendDescriptions(SPPOAmend sppoData)
        {
            string data = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend newSPPO = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend();
                // The mapped domain entity replaces the empty one built on the line above; only
                // the mapped object reaches the business call.
                newSPPO = Mapper.Map<LanroMex.Models.Purchase.SPPOAmend, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend>(sppoData);
                data = _PurchaseBusiness.CheckSPPOAmendDescriptions(newSPPO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = data }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves a new amendment and returns the business layer's string result as { data }.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewSPPOAmend(SPPOAmend sppoData)
        {
            string data = null;

            try
            {
                // The role and creator are stamped onto the web model before mapping, so the
                // mapped entity carries them. Convert.ToInt32 gives 0 if Roleid is missing from
                // the session, while the ToString on Createdby throws instead.
                sppoData.RoleId = Convert.ToInt32(Session["Roleid"]);
                sppoData.CreatedBy = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend newSPPO = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend();
                newSPPO = Mapper.Map<LanroMex.Models.Purchase.SPPOAmend, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend>(sppoData);
                data = _PurchaseBusiness.SaveNewSPPOAmend(newSPPO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = data }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult VerifySPPOAmend()
        {
            return View();
        }

        /// <summary>
        /// Fills the grid of amendments waiting for this role and user to verify.
        /// </summary>
        public ActionResult VerifySPPOAmendGrid()
        {
            List<SPPOAmend> tableData = new List<SPPOAmend>();
            int RoleId = Convert.ToInt32(Session["Roleid"].ToString());
            int UserId = Convert.ToInt32(Session["UID"].ToString());

            List <TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend> sppoamendList = _PurchaseBusiness.GetVerificationSPPOAmend(RoleId, UserId);
            // When nothing is pending, the empty list built above goes to the view, so the partial
            // always gets a list.
            if (sppoamendList.Any())
            {
                tableData = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend>, List<SPPOAmend>>(sppoamendList);
            }
            return PartialView(tableData);
        }

        /// <summary>
        /// Builds the read-only verification view of one amendment: old and new terms tagged by
        /// type, the approvers so far, and the derived PO values.
        /// </summary>
        public ActionResult VerifySPPOAmendView(int AmendId)
        {
            SPPOAmend sppoamendList = new SPPOAmend();
            int RoleId = Convert.ToInt32(Session["Roleid"].ToString());
            int UserId = Convert.ToInt32(Session["UID"].ToString());
            // The amendment is fetched by role and user as well as by id, so the business layer
            // decides what this user may see.
            TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend sList = _PurchaseBusiness.GetSPPOAmendbyId(RoleId, AmendId, UserId);
            sppoamendList = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend, LanroMex.Models.Purchase.SPPOAmend>(sList);

            string ViewTerm = sppoamendList.Terms;
            List<AmendItemTerms> ViewTermList = new List<AmendItemTerms>();
            // OldTerms and Terms must both be non-null. Old terms are added first, then new ones,
            // so the view receives the list in that order with Type "Old" or "New" on each entry.
            string[] oldTerms = sppoamendList.OldTerms.Split('|');
            foreach (var item in oldTerms)
            {
                if (item != "")
                {
                    AmendItemTerms terms = new AmendItemTerms();
                    terms.Term = item;
                    terms.Type = "Old";
                    ViewTermList.Add(terms);
                }
            }
            string[] newTerms = ViewTerm.Split('|');
            foreach (var item in newTerms)
            {
                if (item != "")
                {
                    AmendItemTerms terms = new AmendItemTerms();
                    terms.Term = item;
                    terms.Type = "New";
                    ViewTermList.Add(terms);
                }
            }
            sppoamendList.AmendTermsList = ViewTermList;

            // ApprovedUser must also be non-null for the Split below.
            string ViewUsers = sppoamendList.ApprovedUser;
            List<ApprovedUserDetails> ViewUserList = new List<ApprovedUserDetails>();
            // Approver entries are separated by "||"; RemoveEmptyEntries drops empty pieces, so
            // the item check inside the loop never filters anything.
            string[] AppUsers = ViewUsers.Split(new[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in AppUsers)
            {
                if (item != "")
                {
                    // Each entry must have the form "role:name". An entry with no colon makes
                    // nameRoles[1] throw, and anything after a second colon is ignored.
                    string[] nameRoles = item.Split(':');
                    ApprovedUserDetails appItem = new ApprovedUserDetails();
                    appItem.Rolename = nameRoles[0];
                    appItem.Empname = nameRoles[1];
                    ViewUserList.Add(appItem);
                }
            }
            sppoamendList.ApprUserList = ViewUserList;

            // Worked example with POValue 10000, SubstractAmount 1500 and AmendAmount 2500:
            // TotalPOValue 8500, OldPOValue 7500, ItemSubTotal 1000. POValue is taken to already
            // include the amendment, so the old value is recovered by taking the amendment back
            // out.
            sppoamendList.TotalPOValue = sppoamendList.POValue - sppoamendList.SubstractAmount;
            sppoamendList.OldPOValue = sppoamendList.POValue - sppoamendList.AmendAmount;
            // Here the subtotal is the net amendment, as in EditSppoAmend, so both screens show
            // the same subtotal for the same record.
            sppoamendList.ItemSubTotal = sppoamendList.AmendAmount - sppoamendList.SubstractAmount;

            return PartialView(sppoamendList);
        }

        /// <summary>
        /// Records a verifier's approval of an amendment. The business method name is spelled
        /// ApproveSPPOAmemd and must be called as it stands.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveSPPOAmend(SPPOAmend apprSPPOAmend)
        {
            string data = null;

            try
            {
                // As on save, role and creator come from the session and are stamped before
                // mapping, so the client cannot choose them.
                apprSPPOAmend.RoleId = Convert.ToInt32(Session["Roleid"]);
                apprSPPOAmend.CreatedBy = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend newSPPO = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend();
                newSPPO = Mapper.Map<LanroMex.Models.Purchase.SPPOAmend, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend>(apprSPPOAmend);
                data = _PurchaseBusiness.ApproveSPPOAmemd(newSPPO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = data }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Loads one amendment for editing. It builds the same old and new term list and the same
        /// value figures as VerifySPPOAmendView, plus the balance before the amendment; it leaves
        /// out the approver list.
        /// </summary>
        public ActionResult EditSppoAmend(int AmendId)
        {
            SPPOAmend sppoamendList = new SPPOAmend();
            int RoleId = Convert.ToInt32(Session["Roleid"].ToString());
            int UserId = Convert.ToInt32(Session["UID"].ToString());
            TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend sList = _PurchaseBusiness.GetSPPOAmendbyId(RoleId, AmendId, UserId);
            sppoamendList = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend, LanroMex.Models.Purchase.SPPOAmend>(sList);

            string ViewTerm = sppoamendList.Terms;
            List<AmendItemTerms> ViewTermList = new List<AmendItemTerms>();
            string[] oldTerms = sppoamendList.OldTerms.Split('|');
            foreach (var item in oldTerms)
            {
                if (item != "")
                {
                    AmendItemTerms terms = new AmendItemTerms();
                    terms.Term = item;
                    terms.Type = "Old";
                    ViewTermList.Add(terms);
                }
            }
            string[] newTerms = ViewTerm.Split('|');
            foreach (var item in newTerms)
            {
                if (item != "")
                {
                    AmendItemTerms terms = new AmendItemTerms();
                    terms.Term = item;
                    terms.Type = "New";
                    ViewTermList.Add(terms);
                }
            }
            sppoamendList.AmendTermsList = ViewTermList;

            sppoamendList.TotalPOValue = sppoamendList.POValue - sppoamendList.SubstractAmount;
            sppoamendList.OldPOValue = sppoamendList.POValue - sppoamendList.AmendAmount;
            sppoamendList.ItemSubTotal = sppoamendList.AmendAmount - sppoamendList.SubstractAmount;
            // Takes the net amendment back out of the current balance. With POBalance 4000,
            // SubstractAmount 1500 and AmendAmount 2500 this gives 4000 + 1500 - 2500 = 3000,
            // because the amendment had raised the balance by a net 1000.
            sppoamendList.OldBalance = sppoamendList.POBalance + sppoamendList.SubstractAmount - sppoamendList.AmendAmount;

            return PartialView(sppoamendList);
        }

        /// <summary>
        /// Saves edits to an existing amendment and returns the business result as { data }. The
        /// misspelt action name UpdateSPPOAmemd is the route the client calls.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateSPPOAmemd(SPPOAmend upSPPOAmend)
        {
            string data = null;

            try
            {
                upSPPOAmend.RoleId = Convert.ToInt32(Session["Roleid"]);
                upSPPOAmend.CreatedBy = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend newSPPO = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend();
                newSPPO = Mapper.Map<LanroMex.Models.Purchase.SPPOAmend, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPOAmend>(upSPPOAmend);
                data = _PurchaseBusiness.UpdateSPPOAmemd(newSPPO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = data }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Indent-Creation

        /// <summary>
        /// Prepares the indent creation page: the central cost centers open to this user and role,
        /// placeholder dropdown lists, and the approval levels for the chosen menu id.
        /// </summary>
        public ActionResult IndentCreation()
        {
            Indent indents = new Indent();
            Indent indentlevels = new Indent();
            string UserId = Session["UID"].ToString();
            string RoleID = Session["Roleid"].ToString();
            string MoID = "";
            // The cost center list depends on both the user id and the role id from the session.
            List <TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.CentralCC> cclist = _PurchaseBusiness.GetCentralCostCenterCodes(UserId, RoleID);
            List<CentralCC> CCList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.CentralCC>, List<CentralCC>>(cclist);
            indents.CentralCCTypeList = CCList;

            // The category and indent cost center dropdowns are seeded with a single "Select"
            // entry whose id is "0". The item selection list offers two search modes, with ids "1"
            // and "2".
            indents.IndentItemCategoryList = new List<ItemCategoryTypeIndent>()
                    {
                        new ItemCategoryTypeIndent{Categoryid = "0", CategoryValue = "Select"},
                    };
            indents.ItemSelectionTypeList = new List<ItemSelectionType>()
                    {
                        new ItemSelectionType{Selectionid = "1", SelectionValue = "Search By Item Code"},
                        new ItemSelectionType{Selectionid = "2", SelectionValue = "Search By Item Name"},
                    };

            //IndentCostCenter List
            indents.lstIndentCostCenterCSK = new List<IndentCostCenter>()
                    {
                        new IndentCostCenter{CC_Code = "0", CC_Name = "Select"},
                    };

            // The role id is compared as a string, so only the exact text "112" takes the first
            // branch; every other role, including a missing one, would already have thrown on the
            // ToString above.
            if (RoleID == "112")
            {
                MoID = "280"; //view from local
            }
            else
            {
                MoID = "278"; //Purchase from HO
            }

            // The level entity is mapped into a separate model, and only its three level fields
            // are copied onto the page model, so the lists set above are kept.
            TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent indent = _PurchaseBusiness.GetIndentLevels(MoID, RoleID);
            indentlevels = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent, LanroMex.Models.Purchase.Indent>(indent);
            indents.IndentPresentLevel = indentlevels.IndentPresentLevel;
            indents.IndentDefineLevel = indentlevels.IndentDefineLevel;
            indents.NewItemDefineLevel = indentlevels.NewItemDefineLevel;

            return View(indents);
        }

        /// <summary>
        /// Returns item suggestions for the typed prefix, filtered by the search type and category,
        /// as a JSON array of indent models.
        /// </summary>
        [HttpPost]
        public JsonResult AutoComplete(string prefix, string Type, string Cat)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> IndentList = _PurchaseBusiness.GetAutoComplete(prefix, Type, Cat);
            List<Indent> Indents = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(IndentList);
            return Json(Indents);
        }

        /// <summary>
        /// Saves one item line of an indent in progress. Unlike SaveIndent it stamps no role or
        /// creator, so the mapped entity carries only what the client posted.
        /// </summary>
        [HttpPost]
        public JsonResult SaveIndentItems(Indent Item)
        {
            string data = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent newItem = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent();
                newItem = Mapper.Map<LanroMex.Models.Purchase.Indent, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>(Item);
                data = _PurchaseBusiness.SaveIndentItems(newItem);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { data = data }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the items already added for a cost center as a partial view.
        /// </summary>
        public ActionResult ViewIndentDetails(string cccode)
        {
            IndentData IndentItems = new IndentData();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> ItemsList = _PurchaseBusiness.GetItemCodesbyCC(cccode);
            List<Indent> ConvertList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(ItemsList);
            IndentItems.Data = ConvertList;
            return PartialView(IndentItems);
        }
        /// <summary>
        /// Same data and call as ViewIndentDetails; only the partial view rendered differs, because
        /// it is chosen by action name.
        /// </summary>
        public ActionResult ViewIndentCSKDetails(string cccode)
        {
            IndentData IndentItems = new IndentData();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> ItemsList = _PurchaseBusiness.GetItemCodesbyCC(cccode);
            List<Indent> ConvertList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(ItemsList);
            IndentItems.Data = ConvertList;
            return PartialView(IndentItems);
        }

        /// <summary>
        /// Removes one item line, identified by whatever the posted indent model carries, and
        /// returns the business result as { data }.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteIndentItem(Indent Ind)
        {
            string data = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent newInd = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent();
                newInd = Mapper.Map<LanroMex.Models.Purchase.Indent, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>(Ind);
                data = _PurchaseBusiness.DeleteIndentItem(newInd);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { data = data }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Submits the whole indent after stamping role and creator from the session; both must be
        /// present or ToString throws before anything is saved.
        /// </summary>
        [HttpPost]
        public JsonResult SaveIndent(Indent Ind)
        {
            string data = null;
            try
            {
                Ind.RoleID = Session["Roleid"].ToString();
                Ind.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent newInd = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent();
                newInd = Mapper.Map<LanroMex.Models.Purchase.Indent, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>(Ind);
                data = _PurchaseBusiness.SaveIndent(newInd);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { data = data }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same stamping and mapping as SaveIndent, but hands off to the separate SaveIndentCSK
        /// business method.
        /// </summary>
        [HttpPost]
        public JsonResult SaveIndentCSK(Indent Ind)
        {
            string data = null;
            try
            {
                Ind.RoleID = Session["Roleid"].ToString();
                Ind.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent newInd = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent();
                newInd = Mapper.Map<LanroMex.Models.Purchase.Indent, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>(Ind);
                data = _PurchaseBusiness.SaveIndentCSK(newInd);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { data = data }, JsonRequestBehavior.AllowGet);
        }
        #endregion


        #region Verify-Indent-Creation
        public ActionResult VerifyIndentCreation()
        {
            return View();
        }

        /// <summary>
        /// Lists the indents waiting for this role, creator and user to verify. An empty result
        /// leaves the new empty list for the view.
        /// </summary>
        public ActionResult VerifyIndentCreationGrid()
        {
            List<Indent> tableData = new List<Indent>();
            Indent indentlevels = new Indent();
            string RoleID = Session["Roleid"].ToString();
            string Createdby = Session["Createdby"].ToString();
            string UserId = Session["UID"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> Indentlist = _PurchaseBusiness.VerifyIndentCreationGrid(RoleID, Createdby, UserId);
            if (Indentlist.Any())
            {
            tableData = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List< Indent >>(Indentlist);
            }
            // The view is named explicitly and rendered as a full view rather than a partial,
            // unlike the amendment grid.
            return View("VerifyIndentCreationGrid", tableData);
        }
        /// <summary>
        /// Builds the verification page for one indent: its header by indent number, the approval
        /// levels for the given menu id, and the define types for its cost center.
        /// </summary>
        public ActionResult VerifyIndentCreationView(string Indentno, string MOID)
        {
            Indent indents = new Indent();
            Indent indentlevels = new Indent();
            string RoleID = Session["Roleid"].ToString();         
            // Here the menu id comes from the request instead of being chosen by role as in
            // IndentCreation, so the caller decides which level set applies.
            TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent indent = _PurchaseBusiness.GetIndentLevels(MOID, RoleID);
            indentlevels = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent, LanroMex.Models.Purchase.Indent>(indent);

           //Role Code for viewing levels
            int RoleId = Convert.ToInt32(Session["Roleid"].ToString());
            TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent objIndent = _PurchaseBusiness.GetVerificationIndentbyCode(Indentno, RoleId);
            // Mapping replaces the whole indents object, so the level fields must be copied after
            // this line; copied earlier they would be lost.
            indents = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent, LanroMex.Models.Purchase.Indent>(objIndent);
            indents.IndentPresentLevel = indentlevels.IndentPresentLevel;
            indents.IndentDefineLevel = indentlevels.IndentDefineLevel;
            indents.NewItemDefineLevel = indentlevels.NewItemDefineLevel;

            string CCCode = indents.Costcenter;
            // The define types are looked up by the cost center of the fetched indent, so this
            // call has to follow the header fetch.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.IndentDefineType> indentDefineType = _PurchaseBusiness.GetIndentDefineType(CCCode);
            List<IndentDefineType> IndentDefineTypes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.IndentDefineType>, List<IndentDefineType>>(indentDefineType);

            indents.IndentDefineTypeList = IndentDefineTypes;
            return View("VerifyIndentCreationView", indents);
        }
        /// <summary>
        /// Assembles the verification detail partial from three separate business calls for one
        /// indent number: the item lines, the cost subtotals and the remarks.
        /// </summary>
        public ActionResult ViewIndentDetailsGrid(string Indentno)
        {
            IndentData IndentItems = new IndentData();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> ItemsList = _PurchaseBusiness.GetItemCodesbyCCDetails(Indentno);
            List<Indent> ConvertList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(ItemsList);
            IndentItems.Data = ConvertList;

            //Indent Cost Subtotal
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> IndentCostList = _PurchaseBusiness.GetItemCodesSubtotalDetails(Indentno);
            List<Indent> IndentCosts = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(IndentCostList);
            IndentItems.Total = IndentCosts;

            //Indent Remarks
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> IndentRemarksList = _PurchaseBusiness.GetRemarksbyCCDetails(Indentno);
            List<Indent> IndentRemarks = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(IndentRemarksList);
            IndentItems.Remarks = IndentRemarks;

            return PartialView(IndentItems);
        }
        /// <summary>
        /// Records one verifier's decision on an indent. Status, remarks, row id and indent number
        /// come from the request; the creator and role come from the session.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveIndent(string Rowid, string appstatus, string Remarks, string Crtdby, string Indent)
        {
            string data = null;
            try
            {
                LanroMex.Models.Purchase.Indent ind = new LanroMex.Models.Purchase.Indent();
                string RoleId = Session["Roleid"].ToString();
                ind.Rowid = Rowid;
                ind.Appstatus = appstatus;
                ind.Remarks = Remarks;
                ind.Createdby = Session["Createdby"].ToString(); //taken from session
                ind.RoleID = RoleId;
                ind.Indentno = Indent;
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent ind1 = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent();
                // The model is built field by field from the request values and then mapped; the
                // business layer's VerifyIndent result is passed back as { data }.
                ind1 = Mapper.Map<LanroMex.Models.Purchase.Indent, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>(ind);
                data = _PurchaseBusiness.VerifyIndent(ind1);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = data }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Like ViewIndentDetailsGrid, but the item lines come from the CSK query; the subtotal and
        /// remarks calls are the same ones.
        /// </summary>
        public ActionResult ViewCSKIndentDetailsGrid(string Indentno)
        {
            IndentData IndentItems = new IndentData();
            // The literal "CSK" is passed to the item query as its central argument.
            string Central = "CSK";
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> ItemsList = _PurchaseBusiness.GetItemCodesbyCSKDetails(Indentno, Central);
            List<Indent> ConvertList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(ItemsList);
            IndentItems.Data = ConvertList;

            //Indent Cost Subtotal
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> IndentCostList = _PurchaseBusiness.GetItemCodesSubtotalDetails(Indentno);
            List<Indent> IndentCosts = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(IndentCostList);
            IndentItems.Total = IndentCosts;

            //Indent Remarks
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent> IndentRemarksList = _PurchaseBusiness.GetRemarksbyCCDetails(Indentno);
            List<Indent> IndentRemarks = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>, List<LanroMex.Models.Purchase.Indent>>(IndentRemarksList);
            IndentItems.Remarks = IndentRemarks;

            //IndentCostCenter List
            IndentItems.lstIndentCostCenter = new List<IndentCostCenter>()
                    {
                        new IndentCostCenter{CC_Code = "0", CC_Name = "Select"},
                    };

            // The partial also receives a cost center list seeded with one "Select" entry whose
            // code is "0".
            return PartialView(IndentItems);
        }

        /// <summary>
        /// Returns the cost centers for an indent and cost center code as a JSON array, for the
        /// client to fill its dropdown.
        /// </summary>
        [HttpPost]
        public JsonResult GETIndentCCCodes(string Indentno, string CCCode)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.IndentCostCenter> IndentCCCodesList = _PurchaseBusiness.GETIndentCCCodes(Indentno, CCCode);
            List<IndentCostCenter> Indents = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.IndentCostCenter>, List<LanroMex.Models.IndentCostCenter>>(IndentCCCodesList);
            return Json(Indents);
        }

        /// <summary>
        /// Asks the business layer whether a transfer workflow applies to this indent and cost
        /// center, and returns its string answer under the key CCcodeval.
        /// </summary>
        [HttpPost]
        public JsonResult CheckTransferWorkflow(string Indentno, string ccodeval)
        {
            string CCcodeval = _PurchaseBusiness.CheckTransferWorkflow(Indentno, ccodeval);
            return Json(new { CCcodeval = CCcodeval }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders the cost center grid from rows whose shape is not known at compile time.
        /// </summary>
        public ActionResult ViewIndentCCGridView(string SelectedCC,string Indentno, string CCCode)
        {
            List<object> IndentCCList = _PurchaseBusiness.GetIndentCCGridview( SelectedCC, Indentno, CCCode);
            string ccJSONString = Newtonsoft.Json.JsonConvert.SerializeObject(IndentCCList);
            // Round-tripping through JSON lets Newtonsoft's DataTable converter build columns from
            // the row properties, so the view can render whatever columns the business layer
            // returns.
            DataTable tbl = (DataTable)JsonConvert.DeserializeObject(ccJSONString, (typeof(DataTable)));
            return PartialView(tbl);
        }

        /// <summary>
        /// The CSK form of indent approval: besides status and remarks it carries per-row
        /// quantities, basic rates, amounts and totals, plus the item codes, cost centers and
        /// quantities to transfer, all as strings passed on unchanged.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveIndentCSK(string Rowid, string Qtys, string Basics, string Amts, string TotalQtys, string appstatus, string Remarks, string Crtdby, string Indent, string TItemcodes, string TCCCodes, string TQtys)
        {
            string data = null;
            try
            {
                LanroMex.Models.Purchase.Indent ind = new LanroMex.Models.Purchase.Indent();
                string RoleId = Session["Roleid"].ToString();
                ind.Rowid = Rowid;
                ind.Qtys = Qtys;
                ind.Basics = Basics;
                ind.Amts = Amts;
                ind.TotalQtys = TotalQtys;
                ind.Appstatus = appstatus;
                ind.Remarks = Remarks;
                ind.Createdby = Session["Createdby"].ToString(); //taken from session
                ind.RoleID = RoleId;
                ind.Indentno = Indent;

                // The three transfer strings are copied as received; any pairing of item codes,
                // cost centers and quantities is left to the business layer.
                ind.TItemCodes = TItemcodes;
                ind.TCCCodes = TCCCodes;
                ind.TQtys = TQtys;

                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent ind1 = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent();
                ind1 = Mapper.Map<LanroMex.Models.Purchase.Indent, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Indent>(ind);
                // It calls the same VerifyIndent as ApproveIndent; only the extra fields filled
                // above set the two requests apart.
                data = _PurchaseBusiness.VerifyIndent(ind1);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = data }, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
