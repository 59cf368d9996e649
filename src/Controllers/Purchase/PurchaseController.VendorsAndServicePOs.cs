/*
 * Serves the purchase screens for vendor records and service purchase orders (SPPOs): creating,
 * listing, editing, verifying and approving vendors, then creating, verifying, approving, editing
 * and amending SPPOs. Every action follows one path: read the role and creator from the session,
 * convert between the web models and the business-layer entities with AutoMapper, and delegate the
 * work to _PurchaseBusiness. Page actions return views with dropdown lists already filled.
 * Cascading dropdowns start with a "-Please Select-" placeholder and are refilled by the POST JSON
 * endpoints in a fixed order, such as nature to master group to subgroup, or cost center to DCA to
 * SubDCA.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using LanroMex.Models;
using TalvaroLocalApplication.BusinessLayer;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex.Models.Purchase;
using AutoMapper;


namespace LanroMex.Controllers.Purchase
{
    public partial class PurchaseController : Controller
    {
        #region Vendor

        //To Create New Vendor
        public ActionResult AddNewVendor()
        {
          
            // Builds the blank vendor form. Only the independent lists (types, natures, states,
            // TDS codes) are loaded from data here; the dependent master group and subgroup lists
            // get a single placeholder until the user picks a nature.
            Vendor vendor = new Vendor();
            // The three vendor types are fixed in code, and Type and Name carry the same text, so
            // the value posted is the visible label.
            vendor.VendorTypeList = new List<VendorType>
            {
                new VendorType{Type = "Service Provider", Name = "Service Provider"}, 
                new VendorType{Type = "Supplier", Name = "Supplier"}, 
                new VendorType{Type = "Trading Supply", Name = "Trading Supply"}
            };

            // Natures of group start the master group to subgroup cascade; choosing one triggers
            // GetMasterGroupbsbyNature below.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NaturOfGroups> NatureGroupsBusinessList = _PurchaseBusiness.GetNatureofGroups();
            List<NaturOfGroups> NatureTempRoleViewModelList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NaturOfGroups>, List<NaturOfGroups>>(NatureGroupsBusinessList);
            vendor.VendorNatureOfGroups = NatureTempRoleViewModelList;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State> StaeBusinessList = _PurchaseBusiness.GetStatesList();
            List<Models.State> StateTempRoleViewModelList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<Models.State>>(StaeBusinessList);
            vendor.StatesList = StateTempRoleViewModelList;

            // The placeholder GroupId is the string "0", while the subgroup placeholder below uses
            // the integer 0, because the two models type their ids differently.
            vendor.VendorMasterGroups = new List<MasterGroup>
            {
                new MasterGroup{GroupId = "0", GroupName="-Please Select-"}
            };

             vendor.VendorSubGroups = new List<SubGroup>
            {
                new SubGroup{Id =0, Name = "-Please Select-"}
            
            };

             // The TDS choice posts "0" when left on the placeholder, otherwise the literal "Yes"
             // or "No".
             vendor.TDSApplicablelist = new List<TdsApplicable>
            {
                new TdsApplicable{Id = "0", Name = "-Please Select-"}, 
                new TdsApplicable{Id = "Yes", Name = "Yes"}, 
                new TdsApplicable{Id = "No", Name = "No"}
            };

            // All TDS codes are loaded whatever the Yes/No choice; the list is not filtered by it.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.TdsCodes> tdsBusinessList = _PurchaseBusiness.GetAllTdsCodes();
            List<TdsCodes> tdsTempRoleViewModelList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.TdsCodes>, List<TdsCodes>>(tdsBusinessList);
            vendor.TDSCodelist = tdsTempRoleViewModelList;

            return View(vendor);
        }
        /// <summary>
        /// Creates a vendor from the posted form and returns the business layer's message as JSON
        /// under the key "success".
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewVendor(Vendor vendor)
        {
            string msg = null;

            try
            {
                // Role and creator come from the session, not from the client, and overwrite any
                // values bound from the post. Convert.ToInt32 turns a missing Roleid into 0, but a
                // missing Createdby makes ToString throw.
                vendor.RoleId = Convert.ToInt32(Session["Roleid"]);
                vendor.CreatedBy = (Session["Createdby"]).ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor vendorBusinessdataForAdd = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor();
                // The Map result replaces the instance created on the line above, so every field
                // the business layer sees comes from the mapping.
                vendorBusinessdataForAdd = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.Vendor, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor>(vendor);
                msg = _PurchaseBusiness.SaveNewVendor(vendorBusinessdataForAdd);
            }
            catch (Exception ex)
            {
                // Any failure from the session, the mapping or the save is rethrown, so the client
                // gets an error response instead of a JSON message.
                throw ex;
            }

            return Json(new { success = msg }, JsonRequestBehavior.AllowGet);

        }


        //To View Grid of Vendor 

        public ActionResult ViewVendorGrid()
        {
            // Starts empty so the partial view still gets a list when no vendors exist; mapping
            // runs only when at least one vendor was returned.
            List<Vendor> tempVendorViewModelList = new List<Vendor>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor> VendorBusinessList = _PurchaseBusiness.GetAllVendors();
            if (VendorBusinessList.Any())
            {
                tempVendorViewModelList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor>, List<LanroMex.Models.Purchase.Vendor>>(VendorBusinessList);
            }

            return PartialView("ViewVendorGrid", tempVendorViewModelList);
        }
        /// <summary>
        /// Loads an existing vendor for editing through the same role-aware lookup that
        /// verification uses, then rebuilds every dropdown, prefilling the dependent lists from the
        /// vendor's saved nature and group.
        /// </summary>
        public ActionResult EditVendor(string VendorCode)
        {
            Vendor vendor = new Vendor();
            // Unlike the save actions, this calls ToString on the session value directly, so a
            // missing Roleid throws here instead of becoming 0.
            int Role = Convert.ToInt32(Session["Roleid"].ToString());
            var objData = _PurchaseBusiness.GetVerificationVendorbyCode(VendorCode, Role);
            vendor = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor, LanroMex.Models.Purchase.Vendor>(objData);

            // The master groups are those of the vendor's stored NatureGroupId, so the saved group
            // can show as selected without the AJAX cascade.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup> MasterGroupBusinessList = _PurchaseBusiness.GetMasterGroupbsbyNature(vendor.NatureGroupId);
            List<MasterGroup> MyTempRoleViewModelList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup>, List<MasterGroup>>(MasterGroupBusinessList);
            vendor.VendorMasterGroups = MyTempRoleViewModelList;

            // Subgroups are fetched only when the nature yielded at least one master group.
            // Otherwise VendorSubGroups keeps whatever the mapping of the vendor record put there.
            if (MyTempRoleViewModelList.Count > 0)
            {
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup> SubGroupBusinessList = _PurchaseBusiness.GetAllSubGroupsbyGroupid(vendor.GroupId);
                List<SubGroup> SubTempRoleViewModelList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup>, List<LanroMex.Models.SubGroup>>(SubGroupBusinessList);
                vendor.VendorSubGroups = SubTempRoleViewModelList;
            }

            // The static lists below repeat those in AddNewVendor, so a change to one form's
            // options has to be made in both.
            vendor.VendorTypeList = new List<VendorType>
            {
                new VendorType{Type = "Service Provider", Name = "Service Provider"}, 
                new VendorType{Type = "Supplier", Name = "Supplier"}, 
                new VendorType{Type = "Trading Supply", Name = "Trading Supply"}
            };

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NaturOfGroups> NatureGroupsBusinessList = _PurchaseBusiness.GetNatureofGroups();
            List<NaturOfGroups> NatureTempRoleViewModelList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NaturOfGroups>, List<NaturOfGroups>>(NatureGroupsBusinessList);
            vendor.VendorNatureOfGroups = NatureTempRoleViewModelList;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State> StaeBusinessList = _PurchaseBusiness.GetStatesList();
            List<Models.State> StateTempRoleViewModelList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<Models.State>>(StaeBusinessList);
            vendor.StatesList = StateTempRoleViewModelList;

            vendor.TDSApplicablelist = new List<TdsApplicable>
            {
                new TdsApplicable{Id = "0", Name = "-Please Select-"}, 
                new TdsApplicable{Id = "Yes", Name = "Yes"}, 
                new TdsApplicable{Id = "No", Name = "No"}
            };

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.TdsCodes> tdsBusinessList = _PurchaseBusiness.GetAllTdsCodes();
            List<TdsCodes> tdsTempRoleViewModelList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.TdsCodes>, List<TdsCodes>>(tdsBusinessList);
            vendor.TDSCodelist = tdsTempRoleViewModelList;

            return View(vendor);
        }
        #endregion


        #region Verify Vendor
        /// <summary>
        /// Returns the empty verification shell; its grid is loaded separately through
        /// ViewApproveVendorGrid.
        /// </summary>
        public ActionResult VerifyVendor()
        {
            return View();
        }

        //To View Grid of Vendor to be Verified
        public ActionResult ViewApproveVendorGrid()
        {
            // The vendors awaiting verification depend on the role passed as a string, so each
            // role sees its own queue; an empty result still renders the grid with an empty list.
            List<Vendor> tempVendorViewModelList = new List<Vendor>();
            string Role = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor> VendorBusinessList = _PurchaseBusiness.GetVerificationVendor(Role);
            if (VendorBusinessList.Any())
            {
                tempVendorViewModelList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor>, List<LanroMex.Models.Purchase.Vendor>>(VendorBusinessList);
            }

            return PartialView("VerifyVendorGrid", tempVendorViewModelList);
        }


        //To View single Vendor to be Varified
        public ActionResult VerifyVendorView(string VendorCode)
        {
            // Loads one vendor for the read-only verification view with the same role-aware lookup
            // used by EditVendor and GetVendorbyCode.
            Vendor vendor = new Vendor();
            int Roleid =Convert.ToInt32( Session["Roleid"].ToString());
            var objData = _PurchaseBusiness.GetVerificationVendorbyCode(VendorCode,Roleid);
            vendor = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor, LanroMex.Models.Purchase.Vendor>(objData);
            return View("VerifyVendorView",vendor);
        }

        //To Approve the Vendor
        [HttpPost]
        public JsonResult ApproveVendor(Vendor apprVendor)
        {
            // Approves a vendor with the same stamping and mapping steps as SaveNewVendor; only
            // the business call differs.
            string msg = null;
           
            try
            {
                // The approver's role is taken from the session, so the approval level is set
                // server side, not by the posted form.
                apprVendor.RoleId = Convert.ToInt32(Session["Roleid"]);
                apprVendor.CreatedBy = (Session["Createdby"]).ToString();
             // The new entity is discarded at once, because the next line assigns the mapped one.
             TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor vendorBusinessdataForAdd = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor();
                vendorBusinessdataForAdd = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.Vendor, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor>(apprVendor);
                msg = _PurchaseBusiness.ApproveVendor(vendorBusinessdataForAdd);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { success = msg }, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// First step of the vendor group cascade: returns the master groups for the chosen nature
        /// as JSON to refill the group dropdown.
        /// </summary>
        [HttpPost]
        public JsonResult GetMasterGroupbsbyNature(string NatureGroupId)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup> MasterGroupBusinessList = _PurchaseBusiness.GetMasterGroupbsbyNature(NatureGroupId);
            List<Models.MasterGroup> MasterGroupTempRoleViewModelList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterGroup>, List<LanroMex.Models.MasterGroup>>(MasterGroupBusinessList);
            // Json without AllowGet answers only POST requests, which matches the HttpPost
            // attribute.
            return Json(MasterGroupTempRoleViewModelList);
        }


        /// <summary>
        /// Second step of the cascade: returns the subgroups of the chosen master group. The
        /// parameter name GropupId must match the field name the client posts for model binding to
        /// fill it.
        /// </summary>
        [HttpPost]
        public JsonResult GetAllSubGroupsbyGroupid(string GropupId)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup> SubGroupBusinessList = _PurchaseBusiness.GetAllSubGroupsbyGroupid(GropupId);
            List<Models.SubGroup> SubGroupTempRoleViewModelList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubGroup>, List<LanroMex.Models.SubGroup>>(SubGroupBusinessList);
            return Json(SubGroupTempRoleViewModelList);
        }

        //To Update Vendor 
        [HttpPost]
        public JsonResult UpdateVendor(Vendor saveVendor)
        {
            // Saves edits to a vendor through the same session stamping and mapping path used for
            // create and approve.
            string msg = null;
            try
            {
                saveVendor.RoleId = Convert.ToInt32(Session["Roleid"]);
                saveVendor.CreatedBy = (Session["Createdby"]).ToString();
             TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor vendorBusinessdataForAdd = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor();
                vendorBusinessdataForAdd = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.Vendor, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor>(saveVendor);
                msg = _PurchaseBusiness.UpdateVendor(vendorBusinessdataForAdd);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { success = msg }, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// JSON version of the vendor lookup, letting client script read one vendor's details under
        /// the current session role without loading a page.
        /// </summary>
        [HttpPost]
        public JsonResult GetVendorbyCode(string VendorCode)
        {
            Vendor vendor = new Vendor();
            int Role = Convert.ToInt32(Session["Roleid"].ToString());
            var objData = _PurchaseBusiness.GetVerificationVendorbyCode(VendorCode, Role);
            vendor = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor, LanroMex.Models.Purchase.Vendor>(objData);
            return Json(vendor);
        }


        #endregion

        #region SPPOCreation

        /// <summary>
        /// Builds the blank SPPO form: vendors and budget cost centers are loaded at once, while
        /// DCA and SubDCA get an empty-code placeholder until a cost center and then a DCA are
        /// chosen.
        /// </summary>
        public ActionResult SPPOCreation()
        {
            SPPO sPPO = new SPPO();
            //Vendors
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor> ven = _PurchaseBusiness.GetVendorsForSPPO();
            List<Vendor> vlist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor>, List<Vendor>>(ven);

            //CostCenters
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> ccdata = _PurchaseBusiness.GetBudgetCCForSPPO();
            List<Models.CostCenter> ccValues = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<CostCenter>>(ccdata);

            //DCA
            sPPO.VendorsList = vlist;
            sPPO.CCList = ccValues;
            // The placeholder code is the empty string, so a form posted without a DCA choice
            // sends "" instead of a real code.
            sPPO.DCAList = new List<DCA>
            { 
               new DCA{DCACode="", DCAIDSTR = "-Please Select-"}
            };

            sPPO.SubDCAList = new List<SubDCA>
            {
                new SubDCA{SubDCACode = "", SubDCAIDSTR= "-Please Select-"}
            };

            return View(sPPO);
        }


        /// <summary>
        /// Returns the billing date for the chosen vendor as a string under the key BillingDate, in
        /// whatever format the business layer produces.
        /// </summary>
        [HttpPost]
        public JsonResult GetDatebyVendorCode(string VendorCode)
        {

            string BillDate = _PurchaseBusiness.GetDatebyVendorCode(VendorCode);

            return Json(new { BillingDate = BillDate }, JsonRequestBehavior.AllowGet);

        }


        /// <summary>
        /// Cost center step of the SPPO cascade: returns the DCAs under the chosen cost center;
        /// GetSubDCAbyDCA then narrows to SubDCAs.
        /// </summary>
        [HttpPost]
        public JsonResult GetDCAByCCForSPPO(string CCCode)
        {
            //DCA
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA> dca = _PurchaseBusiness.GetDCAByCCForSPPO(CCCode);
            List<Models.DCA> Dcavalues = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<DCA>>(dca);
            return Json(Dcavalues);
        }

      
        /// <summary>
        /// Creates a service purchase order from the posted form, stamped with the session role and
        /// creator, and returns the business message as JSON.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewServiceProvider(SPPO sppoData)
        {
            string msg = null;
            try
            {
                sppoData.RoleId = Convert.ToInt32(Session["Roleid"]);
                sppoData.CreatedBy = (Session["Createdby"]).ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO SPPOForAdd = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO();
                SPPOForAdd = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.SPPO, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO>(sppoData);
                msg = _PurchaseBusiness.SaveNewServiceProvider(SPPOForAdd);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { success = msg }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Verify SPPO

        /// <summary>
        /// Returns the SPPO verification shell; its grid comes from VerifySPPOGrid.
        /// </summary>
        public ActionResult VerifySPPO()
        {
            return View();
        }

        //To View Grid of SPPO to be Verified
        public ActionResult VerifySPPOGrid()
        {
            // Pending SPPOs are filtered by both the session role and the employee id in UID, so
            // two users sharing a role can see different lists.
            List<SPPO> SppoModelList = new List<SPPO>();
            string Role = Session["Roleid"].ToString();
            // UID must be present and numeric; a missing value makes ToString throw and a
            // non-numeric one makes Convert.ToInt32 throw.
            int EmployeeId = Convert.ToInt32(Session["UID"].ToString());
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO> SPPOBusinessList = _PurchaseBusiness.GetVerificationSPPO(Role, EmployeeId);
            if (SPPOBusinessList.Any())
            {
                SppoModelList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO>, List<LanroMex.Models.Purchase.SPPO>>(SPPOBusinessList);
            }
            return PartialView(SppoModelList);
        }


        //To View single SPPO to be Varified
        public ActionResult VerifySPPOView(string ServicePONo, string CCCode,string VendorCode)
        {
            SPPO Getsppo = new SPPO();
            var objData = _PurchaseBusiness.GetSPPObyNo(ServicePONo, CCCode, VendorCode);
            Getsppo = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO, LanroMex.Models.Purchase.SPPO>(objData);

            // Remarks holds the terms as one string separated by single pipes. Remarks must not be
            // null, since Split is called on it directly.
            string Terms = Getsppo.Remarks;
            List<ItemTerms> tList = new List<ItemTerms>();
            // Empty pieces are skipped in the loop below, so "Term A||Term B|" yields the two
            // terms "Term A" and "Term B".
            string[] tvList = Terms.Split('|');

            foreach (string item in tvList)
            {
                if (item != "")
                {
                    ItemTerms tMaster = new ItemTerms();
                    tMaster.Term = item;
                    tList.Add(tMaster);
                }
            }
            Getsppo.TermsList = tList;


            // ApprovedUser lists the approvals made so far, each written as role:employee and
            // separated by double pipes.
            string ApprovedUsers = Getsppo.ApprovedUser;
            List<ApprovedUserDetails> ApprUserList = new List<ApprovedUserDetails>();

            string[] useritems;
            string[] delimiter1 = { "||" };
            
             // RemoveEmptyEntries already drops empty pieces, so the empty check inside the loop
             // never skips anything. For example, "RoleA:EmpA||RoleB:EmpB" gives two entries.
             useritems = ApprovedUsers.Split(delimiter1, StringSplitOptions.RemoveEmptyEntries);

            foreach (string item in useritems)
            {
                if (item != "")
                { 

                    string[] users;
                    // Only the first two colon-separated parts are used: "RoleA:EmpA:x" still
                    // gives role RoleA and employee EmpA. An entry without a colon has no
                    // users[1], so reading it throws IndexOutOfRangeException.
                    users = item.Split(':');
                    ApprovedUserDetails UserMaster = new ApprovedUserDetails();                    
                    UserMaster.Rolename = users[0];
                    UserMaster.Empname = users[1];             


                    ApprUserList.Add(UserMaster);
                }
            }
            Getsppo.ApprUserList = ApprUserList;
            return PartialView(Getsppo);
        }


        //To Approve the SPPO
        [HttpPost]
        public JsonResult ApproveSPPO(SPPO apprSPPO)
        {
            // Approves an SPPO at the approver's session role; the message from the business layer
            // is returned under "success".
            string msg = null;

            try
            {
                apprSPPO.RoleId = Convert.ToInt32(Session["Roleid"]);
                apprSPPO.CreatedBy = (Session["Createdby"]).ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO SPPOForAppr = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO();
                SPPOForAppr = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.SPPO, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO>(apprSPPO);
                msg = _PurchaseBusiness.ApproveSPPO(SPPOForAppr);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { success = msg }, JsonRequestBehavior.AllowGet);

        }

        #endregion

        #region EditSPPO

        /// <summary>
        /// Loads a saved SPPO for editing and refills every dropdown from its stored values, so the
        /// view can preselect the saved choices without running the client cascade.
        /// </summary>
        public ActionResult EditSPPO(string ServicePONo, string CCCode,string VendorCode)
        {
            SPPO Getsppo = new SPPO();
         // The SPPO must be mapped before the list loading below, because the DCA and SubDCA
         // queries read its CCCode and DCACode.
         var objData = _PurchaseBusiness.GetSPPObyNo(ServicePONo, CCCode,VendorCode);
         Getsppo = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO, LanroMex.Models.Purchase.SPPO>(objData);

            //Vendors
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor> ven = _PurchaseBusiness.GetVendorsForSPPO();
            List<Vendor> vlist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor>, List<Vendor>>(ven);

            //CostCenters
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> ccdata = _PurchaseBusiness.GetBudgetCCForSPPO();
            List<Models.CostCenter> ccValues = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<CostCenter>>(ccdata);

            // DCA
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA> dca = _PurchaseBusiness.GetDCAByCCForSPPO(Getsppo.CCCode);
            List<Models.DCA> Dcavalues = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<DCA>>(dca);

            //SubDCA
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA> subdca = _PurchaseBusiness.GetSubDCAbyDCA(Getsppo.DCACode);

            List<Models.SubDCA> subDcavalues = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>, List<SubDCA>>(subdca);


            Getsppo.VendorsList = vlist;
            Getsppo.CCList = ccValues;
            Getsppo.DCAList = Dcavalues;
            Getsppo.SubDCAList = subDcavalues;
            // End of Fill Lists

            //TermsList
            string Terms = Getsppo.Remarks;
            List<ItemTerms> tList = new List<ItemTerms>();
            string[] tvList = Terms.Split('|');

            foreach (string item in tvList)
            {
                if (item != "")
                {
                    ItemTerms tMaster = new ItemTerms();
                    tMaster.Term = item;
                    tList.Add(tMaster);
                }
            }
            Getsppo.TermsList = tList;

            return PartialView(Getsppo);
        }


        /// <summary>
        /// DCA step of the SPPO cascade: returns the SubDCAs under the chosen DCA. EditSPPO uses
        /// the same business call to prefill its list.
        /// </summary>
        [HttpPost]
        public JsonResult GetSubDCAbyDCA(string DCACode)
        {
            //SubDCA
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA> subdca = _PurchaseBusiness.GetSubDCAbyDCA(DCACode);
            List<Models.SubDCA> subDcavalues = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>, List<SubDCA>>(subdca);
            return Json(subDcavalues);
        }

        /// <summary>
        /// Saves edits to an SPPO through the same stamping and mapping path as
        /// SaveNewServiceProvider, but calls the update method instead.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateServiceProvider(SPPO sppoData)
        {
            string msg = null;
            try
            {
                sppoData.RoleId = Convert.ToInt32(Session["Roleid"]);
                sppoData.CreatedBy = (Session["Createdby"]).ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO SPPOForUpdt = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO();
                SPPOForUpdt = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.SPPO, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SPPO>(sppoData);
                msg = _PurchaseBusiness.UpdateServiceProvider(SPPOForUpdt);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { success = msg }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region SPPOAmend

        /// <summary>
        /// Builds the amendment selector. Vendors come from their own query for amendable orders,
        /// and the cost center and PO lists hold only placeholders until a vendor, then a cost
        /// center, is chosen.
        /// </summary>
        public ActionResult SPPOAmend()
        {
            SPPOAmend samend = new SPPOAmend();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor> vdrList = _PurchaseBusiness.GetVendorsForSPPOAmend();
            List<Vendor> vendorslist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Vendor>, List<Vendor>>(vdrList);


            // The cost center placeholder code is "0", while the PO placeholder below uses "", so
            // client checks for "nothing selected" differ per dropdown.
            List<CostCenter> ccadata = new List<CostCenter>
                {
                    new CostCenter{CC_Code = "0", CC_Name= "-Please Select-"}
                };

            List<PONumbers> PDetails = new List<PONumbers>
                {
                    new PONumbers{SPPONo = "", SPPONoDesc= "-Please Select-"}

                };
              
            samend.CCList = ccadata;
            samend.POList = PDetails;
            samend.VendorsList = vendorslist;

            return View(samend);
        }

        /// <summary>
        /// First step of the amendment cascade: returns only the cost centers that the chosen
        /// vendor has amendable orders under.
        /// </summary>
        [HttpPost]
        public JsonResult GetCCForSPPOAmendbyVendor(string VendorCode)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> ccList = _PurchaseBusiness.GetCCForSPPOAmendbyVendor(VendorCode);
            List<CostCenter> ccAmendList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<CostCenter>>(ccList);

            return Json(ccAmendList);

        }

        /// <summary>
        /// Second step: returns the SPPO numbers for the vendor and cost center pair. Both values
        /// are needed, so the client calls this only after GetCCForSPPOAmendbyVendor has filled the
        /// cost center list and one is chosen.
        /// </summary>
        [HttpPost]
        public JsonResult GetPOForSPPOAmend(string VendorCode, string CCCode)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.PONumbers> pdata = _PurchaseBusiness.GetPOForSPPOAmend(VendorCode, CCCode);
            List<Models.Purchase.PONumbers> PValues = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.PONumbers>, List<PONumbers>>(pdata);

            return Json(PValues);
        }

        #endregion

        }
    }
