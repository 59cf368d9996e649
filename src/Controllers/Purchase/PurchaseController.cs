/*
 * Serves the purchase master-data screens for HSN codes and item codes, each of which goes through
 * a create, verify/approve and update cycle. Every action converts between the web models in
 * LanroMex.Models.Purchase and the business-layer domain entities with AutoMapper's static Mapper,
 * so maps for each pair must be configured before these actions run. Each action then hands the
 * data to the single business-layer field and either renders a view or returns JSON. Session keys
 * "Createdby" and "Roleid" are shared state. They are stamped onto saves, updates and approvals,
 * and the role also filters the verification grids. The form actions fill dropdowns with fixed
 * entries or placeholders, and the POST lookup actions return the dependent option lists by id.
 */
using TalvaroLocalApplication.BusinessLayer;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex.Models.Purchase;
using TalvaroTestApplication.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AutoMapper;
using System.Web.UI.WebControls;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.html.simpleparser;
using Newtonsoft.Json;

namespace LanroMex.Controllers.Purchase
{
    public partial class PurchaseController : Controller
    {
        /// <summary>
        /// Logger created for each controller instance; the same instance is passed into the
        /// business layer, so both log through one helper.
        /// </summary>
        private INLogHelper _logHelperPurchase;
        /// <summary>
        /// Gateway that every data action delegates to. It takes domain entities and returns either
        /// domain entities or a string result that the save actions pass back to the client.
        /// </summary>
        IPurchaseBusinessLayer _PurchaseBusiness;

        /// <summary>
        /// The dependencies are built here, so MVC's default controller factory can use this
        /// parameterless constructor, and each new controller instance gets its own logger and
        /// business layer.
        /// </summary>
        public PurchaseController()
        {
            _logHelperPurchase = new NLogHelper();
            // The logger must be assigned before this line because the business layer is
            // constructed with it.
            _PurchaseBusiness = new PurchaseBusinessLayer(_logHelperPurchase);
        }
        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// Builds the HSN form model. It combines two fixed update types, two fixed categories, the
        /// HSN categories from the business layer and a code list that holds only a placeholder.
        /// </summary>
        public ActionResult HSNCreation()
        {
            HSN ohsn = new HSN();

            // The form posts back type id "1" or "2"; TypeValue is only the visible label.
            ohsn.UPTypeList = new List<HSNUpdType>
            {
                new LanroMex.Models.Purchase.HSNUpdType{Typeid="1",TypeValue="Creation"},
                new LanroMex.Models.Purchase.HSNUpdType{Typeid="2",TypeValue="Updation"},
            };
            // Id and value are the same string, so the posted category is literally "Goods" or
            // "Service".
            ohsn.HsnTypeCategoryList = new List<HSNTypeCategory>
            {
                new LanroMex.Models.Purchase.HSNTypeCategory{Typecategoryid="Goods",Typecategoryvalue="Goods"},
                new LanroMex.Models.Purchase.HSNTypeCategory{Typecategoryid="Service",Typecategoryvalue="Service"},

            };

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSNCategory> HSNCategoriesDetails = _PurchaseBusiness.GetHSNCategory();
            List<LanroMex.Models.Purchase.HSNCategory> ohsndetails = new List<LanroMex.Models.Purchase.HSNCategory>();
            // The mapped list replaces the empty list created just above; the static Mapper throws
            // if no map is configured for this list pair.
            ohsndetails = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSNCategory>, List<LanroMex.Models.Purchase.HSNCategory>>(HSNCategoriesDetails);
            ohsn.HsnCategoryList = ohsndetails;
            // Only the placeholder with id "0" is sent here; the GetHSNCodes and GetHSNDetails
            // actions below return real codes and details as JSON.
            ohsn.HSNCodeList = new List<HSNcodes>
            {
                new LanroMex.Models.Purchase.HSNcodes{hsnid="0",hsnvalue="-Please Select-"},
            };
       
            return View(ohsn);
        }
        /// <summary>
        /// Copies the session user and role into the posted model before mapping, so the domain
        /// entity carries the session values and not whatever the client sent in those fields. If
        /// either session key is absent, ToString on null throws a NullReferenceException, the
        /// catch rethrows it, and no JSON is returned.
        /// </summary>
        [HttpPost]
        public JsonResult SaveHSNDetails(LanroMex.Models.Purchase.HSN newhsnDetails)
        {
            // This initial value never reaches the client, because every path either assigns the
            // business result or throws.
            string flag = ""; 
            try
            {
                newhsnDetails.Createdby = Session["Createdby"].ToString();
                newhsnDetails.RoleID = Session["Roleid"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSN saveItemDetails = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSN();
                saveItemDetails = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.HSN, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSN>(newhsnDetails);
                flag = _PurchaseBusiness.SaveHSNdetails(saveItemDetails);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            // The client reads the business layer's string under the key Result. AllowGet only
            // relaxes the GET check that JsonResult applies; the attribute already limits this
            // action to POST.
            return Json(new { Result = flag }, JsonRequestBehavior.AllowGet);

        }

        public ActionResult VerifyHSNCreation()
        {
            return View();
        }
       /// <summary>
       /// Lists HSN records awaiting verification. The business layer is given the session role, so
       /// each role sees only what GetVerificationhsnDetails returns for it.
       /// </summary>
       public ActionResult VerifyHSNCreationGrid()
        {
            List<LanroMex.Models.Purchase.HSN> sharesVerifyList = new List<LanroMex.Models.Purchase.HSN>();
            string Role = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSN> sharesVerifyListDomain = _PurchaseBusiness.GetVerificationhsnDetails(Role);
            // When nothing is pending, the mapping is skipped and the view receives the empty list
            // created above, so the model is an empty list and not a missing one.
            if (sharesVerifyListDomain.Any())
            {
                sharesVerifyList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSN>, List<LanroMex.Models.Purchase.HSN>>(sharesVerifyListDomain);
            }
            return View("VerifyHSNCreationGrid", sharesVerifyList);
        }
        /// <summary>
        /// Follows the same pattern for a single rowid. The business layer still returns a list,
        /// and an empty result gives the VerifyHSNCreationView view an empty model list.
        /// </summary>
        public ActionResult VerifyhsnView(string rowid)
        {
            List<LanroMex.Models.Purchase.HSN> sharesVerifyView = new List<LanroMex.Models.Purchase.HSN>();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSN> sharesVerifyViewDomain = _PurchaseBusiness.GetVerificationhsnbyId(rowid);
            if (sharesVerifyViewDomain.Any())
            {
                sharesVerifyView = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSN>, List<LanroMex.Models.Purchase.HSN>>(sharesVerifyViewDomain);
            }
            return View("VerifyHSNCreationView", sharesVerifyView);
        }
       /// <summary>
       /// Builds the model from separate posted values instead of binding a whole HSN object. Rowid
       /// selects the record, and Appstatus with Remarks records the decision. Creator and role are
       /// taken from the session, not from the request, and the mapped entity goes to Verifyhsn.
       /// </summary>
       [HttpPost]
       public JsonResult ApproveHSNCode(string Rowid, string appstatus, string Remarks, string Crtdby)
        {
            string flag = null;
            try
            {
                LanroMex.Models.Purchase.HSN infomodel = new LanroMex.Models.Purchase.HSN();
                var Role = Session["Roleid"].ToString();
                infomodel.Rowid = Rowid;
                infomodel.Appstatus = appstatus;
                infomodel.Remarks = Remarks;
                infomodel.Createdby = Session["Createdby"].ToString();
                infomodel.RoleID = Session["Roleid"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSN approverequest = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSN();
                approverequest = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.HSN, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSN>(infomodel);
                flag = _PurchaseBusiness.Verifyhsn(approverequest);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Result = flag }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Loads one HSN record, not a list, by Rowid and renders it in the update view so it can
        /// be edited and posted to UpdateHSNData.
        /// </summary>
        public ActionResult UpdateHSNCreationView(string Rowid)
        {
            LanroMex.Models.Purchase.HSN upd = new LanroMex.Models.Purchase.HSN();

            TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSN HSNDomain = _PurchaseBusiness.GetReturnVerificationHSNId(Rowid);
            upd = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSN, LanroMex.Models.Purchase.HSN>(HSNDomain);
            return View("UpdateHSNCreationView", upd);
        }
        /// <summary>
        /// Works like SaveHSNDetails for edits. The session user and role are stamped onto the
        /// posted model, the model is mapped, and UpdateHSNData's string result is returned under
        /// Result.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateHSNData(LanroMex.Models.Purchase.HSN apprdetails)
        {
            string flag = null;
            try
            {
                apprdetails.Createdby = Session["Createdby"].ToString();
                apprdetails.RoleID = Session["Roleid"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSN svdetails = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSN();
                svdetails = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.HSN, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSN>(apprdetails);
                flag = _PurchaseBusiness.UpdateHSNData(svdetails);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Result = flag }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns every HSN code as JSON. Without AllowGet, JsonResult would refuse a GET, and the
        /// attribute already accepts only POST.
        /// </summary>
        [HttpPost]
        public JsonResult GetHSNCodes()
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSNcodes> GetHSNCodes = _PurchaseBusiness.GetHSNCodes();
            List<LanroMex.Models.Purchase.HSNcodes> Getallcodes = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSNcodes>, List<LanroMex.Models.Purchase.HSNcodes>>(GetHSNCodes);
            return Json(Getallcodes);

        }
        /// <summary>
        /// Returns the HSN details for one id as a list, mapped element by element into web models.
        /// </summary>
        [HttpPost]
        public JsonResult GetHSNDetails(string id)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSN> HSNDetails = _PurchaseBusiness.GetHSNDetails(id);
            List<LanroMex.Models.Purchase.HSN> HSNDetailsinfo = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSN>, List<LanroMex.Models.Purchase.HSN>>(HSNDetails);
            return Json(HSNDetailsinfo);
        }
        /// <summary>
        /// Builds the item-code form model. Categories, major groups and units come from the
        /// business layer; category codes and code types are fixed; DCA, sub-DCA and HSN lists hold
        /// placeholders that the POST lookup actions fill by id.
        /// </summary>
        public ActionResult ItemCodeCreation()
        {
            ItemCodeCreation oItemCodeCreation = new ItemCodeCreation();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCategoryType> ItemCategoryDetails = _PurchaseBusiness.Getcategories();
            List<LanroMex.Models.Purchase.ItemCategoryType> oitemcodecreation = new List<LanroMex.Models.Purchase.ItemCategoryType>();
            oitemcodecreation = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCategoryType>, List<LanroMex.Models.Purchase.ItemCategoryType>>(ItemCategoryDetails);
            oItemCodeCreation.ItemCategoryList = oitemcodecreation;

            // Category codes are fixed at 1 to 5, with id and text identical, so the posted value
            // is the digit itself.
            oItemCodeCreation.ItemCategoryCodeList = new List<ItemCategorycode>
            {
                new LanroMex.Models.Purchase.ItemCategorycode{Categorycodeid="1",CategorycodeValue="1"},
                new LanroMex.Models.Purchase.ItemCategorycode{Categorycodeid="2",CategorycodeValue="2"},new LanroMex.Models.Purchase.ItemCategorycode{Categorycodeid="3",CategorycodeValue="3"},
                new LanroMex.Models.Purchase.ItemCategorycode{Categorycodeid="4",CategorycodeValue="4"},
                new LanroMex.Models.Purchase.ItemCategorycode{Categorycodeid="5",CategorycodeValue="5"}
            };

            // The DCA, sub-DCA and HSN dropdowns each start with one "-Please Select-" entry. Its
            // code is the string "0", or HSNID 0 for HSN, which marks that nothing is chosen;
            // GetDcas, GetSDcas and GetHsn return the real options.
            oItemCodeCreation.ItemDcaList = new List<DCAS>
            {
                new LanroMex.Models.Purchase.DCAS{DCACode="0",DCAIDSTR="-Please Select-"},
                
            };
            oItemCodeCreation.ItemSdcaList = new List<SubDCAS>
            {
                new LanroMex.Models.Purchase.SubDCAS{SubDCACode="0",SubDCAIDSTR="-Please Select-"},
                
            };

            oItemCodeCreation.HsnCodesList = new List<HSNCodes>
            {
                new LanroMex.Models.Purchase.HSNCodes{HSNID=0,HSNCode="-Please Select-"},
                
            };
            // Unlike the lists above, subgroups start empty with no placeholder; GetMajorsubgroups
            // returns them once a category and major group are known.
            oItemCodeCreation.SubgroupcodeList = new List<Subgroupcode>();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Majorgroupcode> MajorgroupcodeDetails = _PurchaseBusiness.GetAllMajorgruops();
            List<LanroMex.Models.Purchase.Majorgroupcode> oMajorgroupcode = new List<LanroMex.Models.Purchase.Majorgroupcode>();
            oMajorgroupcode = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Majorgroupcode>, List<LanroMex.Models.Purchase.Majorgroupcode>>(MajorgroupcodeDetails);
            oItemCodeCreation.MajorgroupcodeList = oMajorgroupcode;
            // Uses the same GetAllUnits business call as the GetAllUnits action and
            // UpdateItemCodeView, so all three show the same unit list.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Units> UnitsDetails = _PurchaseBusiness.GetAllUnits();
            List<LanroMex.Models.Purchase.Units> ounitsdetails = new List<LanroMex.Models.Purchase.Units>();
            ounitsdetails = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Units>, List<LanroMex.Models.Purchase.Units>>(UnitsDetails);
            oItemCodeCreation.UnitsList = ounitsdetails;

            // The form posts Typeval ("Client" or "Vendor"); Typetext is only the label.
            oItemCodeCreation.ItemCodeTypeList = new List<ItemcodeType>
            {
                new LanroMex.Models.Purchase.ItemcodeType{Typeval="Client",Typetext="Client Item Code"},
                new LanroMex.Models.Purchase.ItemcodeType{Typeval="Vendor",Typetext="Vendor Item Code"}
               
            };


            return View(oItemCodeCreation);
        }
        /// <summary>
        /// Unlike SaveHSNDetails and SaveItemCodeDetails, this maps the posted model as received
        /// and adds no session user or role before SaveItemCategory.
        /// </summary>
        [HttpPost]
        public JsonResult SaveItemCategory(LanroMex.Models.Purchase.ItemCodeCreation Cat)
        {
            string flag = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation CatDomain = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation();
                CatDomain = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.ItemCodeCreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation>(Cat);
                flag = _PurchaseBusiness.SaveItemCategory(CatDomain);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Result = flag }, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Calls Getcategoriesfill, a different business method from the Getcategories call used to
        /// build the form, and returns its result as JSON.
        /// </summary>
        [HttpPost]
        public JsonResult GetAllItemCatogories()
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCategoryType> GetItemCatogories = _PurchaseBusiness.Getcategoriesfill();
            List<LanroMex.Models.Purchase.ItemCategoryType> Getallunits = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCategoryType>, List<LanroMex.Models.Purchase.ItemCategoryType>>(GetItemCatogories);
            return Json(Getallunits);

        }

        /// <summary>
        /// Dependent lookup that returns the DCAs for the given id, mapped into web models with
        /// DCACode and DCAIDSTR.
        /// </summary>
        [HttpPost]
        public JsonResult GetDcas(string id)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DCAS> DCAS = _PurchaseBusiness.GetDcas(id);
            List<LanroMex.Models.Purchase.DCAS> GetDCas = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.DCAS>, List<LanroMex.Models.Purchase.DCAS>>(DCAS);
            return Json(GetDCas);

        }
        /// <summary>
        /// Returns the sub-DCAs for the given id. UpdateItemCodeView calls the same business method
        /// with a stored record's Itemdca.
        /// </summary>
        [HttpPost]
        public JsonResult GetSDcas(string id)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SubDCAS> DCAS = _PurchaseBusiness.GetSDcas(id);
            List<LanroMex.Models.Purchase.SubDCAS> GetDCas = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SubDCAS>, List<LanroMex.Models.Purchase.SubDCAS>>(DCAS);
            return Json(GetDCas);

        }
        /// <summary>
        /// Returns the HSN codes for the given id as HSNCodes entries, the same shape as the
        /// placeholder used on the item-code form.
        /// </summary>
        [HttpPost]
        public JsonResult GetHsn(string id)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSNCodes> Hsn = _PurchaseBusiness.GetHsn(id);
            List<LanroMex.Models.Purchase.HSNCodes> HSN = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.HSNCodes>, List<LanroMex.Models.Purchase.HSNCodes>>(Hsn);
            return Json(HSN);

        }
        /// <summary>
        /// Returns ItemCodeCreation entities, not HSN entities, for the given id; the client reads
        /// the description fields from that shape.
        /// </summary>
        [HttpPost]
        public JsonResult HsnDesc(string id)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation> Hsnd = _PurchaseBusiness.HsnDesc(id);
            List<LanroMex.Models.Purchase.ItemCodeCreation> HSND = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation>, List<LanroMex.Models.Purchase.ItemCodeCreation>>(Hsnd);
            return Json(HSND);

        }
        /// <summary>
        /// Both posted values are passed unchanged to the business layer, and the resulting
        /// major-group list is returned as JSON.
        /// </summary>
        [HttpPost]
        public JsonResult GetMajougroupcode(string val, string txt)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Majorgroupcode> MajotMinor = _PurchaseBusiness.GetMajougroupcode(val, txt);
            List<LanroMex.Models.Purchase.Majorgroupcode> GetallMajorMinorCodes = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Majorgroupcode>, List<LanroMex.Models.Purchase.Majorgroupcode>>(MajotMinor);
            return Json(GetallMajorMinorCodes);

        }
        /// <summary>
        /// Like SaveItemCategory, this maps the posted model without adding session fields and
        /// returns SaveMajorGroup's string under Result.
        /// </summary>
        [HttpPost]
        public JsonResult SaveMajorGroup(LanroMex.Models.Purchase.ItemCodeCreation Cat)
        {
            string flag = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation CatDomain = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation();
                CatDomain = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.ItemCodeCreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation>(Cat);
                flag = _PurchaseBusiness.SaveMajorGroup(CatDomain);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Result = flag }, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Returns every major group, using the same business call that fills MajorgroupcodeList
        /// when the item-code form is built.
        /// </summary>
        [HttpPost]
        public JsonResult GetAllMajorgruops()
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Majorgroupcode> GetAllMajorgruops = _PurchaseBusiness.GetAllMajorgruops();
            List<LanroMex.Models.Purchase.Majorgroupcode> Getmajorminorcodes = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Majorgroupcode>, List<LanroMex.Models.Purchase.Majorgroupcode>>(GetAllMajorgruops);
            return Json(Getmajorminorcodes);

        }
        /// <summary>
        /// Returns the subgroups for a category and major group pair; this is the source for the
        /// form's initially empty subgroup list.
        /// </summary>
        [HttpPost]
        public JsonResult GetMajorsubgroups(string Cat, string Grp)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Subgroupcode> GetMajorSubGroup = _PurchaseBusiness.GetMajorsubgroups(Cat, Grp);
            List<LanroMex.Models.Purchase.Subgroupcode> MajorSubgroup = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Subgroupcode>, List<LanroMex.Models.Purchase.Subgroupcode>>(GetMajorSubGroup);
            return Json(MajorSubgroup);

        }
        /// <summary>
        /// Takes three keys that narrow from category to major group to subgroup, and returns the
        /// matching specification data as ItemCodeCreation entries.
        /// </summary>
        [HttpPost]
        public JsonResult GetSpecificationcode(string Cat, string MGrp, string SGrp)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation> GetSpecificationcodes = _PurchaseBusiness.GetSpecificationcode(Cat, MGrp, SGrp);
            List<LanroMex.Models.Purchase.ItemCodeCreation> GetSpecificationcode = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation>, List<LanroMex.Models.Purchase.ItemCodeCreation>>(GetSpecificationcodes);
            return Json(GetSpecificationcode);

        }
        /// <summary>
        /// Saves a unit without adding session fields, then returns SaveUnits' string under Result.
        /// </summary>
        [HttpPost]
        public JsonResult SaveUnits(LanroMex.Models.Purchase.ItemCodeCreation Cat)
        {
            string flag = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation CatDomain = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation();
                CatDomain = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.ItemCodeCreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation>(Cat);
                flag = _PurchaseBusiness.SaveUnits(CatDomain);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Result = flag }, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Returns the full unit list as JSON, mapped from the business layer's Units entities.
        /// </summary>
        [HttpPost]
        public JsonResult GetAllUnits()
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Units> GetUnits = _PurchaseBusiness.GetAllUnits();
            List<LanroMex.Models.Purchase.Units> Getallunits = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Units>, List<LanroMex.Models.Purchase.Units>>(GetUnits);
            return Json(Getallunits);

        }

        /// <summary>
        /// Stamps the session creator and role onto the posted item-code model before mapping, like
        /// SaveHSNDetails. A missing session key throws and is rethrown, so no Result is sent.
        /// </summary>
        [HttpPost]
        public JsonResult SaveItemCodeDetails(LanroMex.Models.Purchase.ItemCodeCreation newitemcodeDetails)
        {

            // This initial value is never returned; the business result replaces it or an
            // exception leaves the method.
            string flag = "";
            try
            {
                newitemcodeDetails.Createdby = Session["Createdby"].ToString();
                newitemcodeDetails.RoleID = Session["Roleid"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation saveItemDetails = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation();
                saveItemDetails = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.ItemCodeCreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation>(newitemcodeDetails);
                flag = _PurchaseBusiness.SaveItemCodeDetails(saveItemDetails);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Result = flag }, JsonRequestBehavior.AllowGet);

        }

        public ActionResult VerifyItemCodeCreation()
        {
            return View();
        }
        /// <summary>
        /// Grid of item codes awaiting verification, filtered by the session role passed to
        /// VerifyItemCodeCreationGrid.
        /// </summary>
        public ActionResult VerifyItemCodeCreationGrid()
        {
            List<LanroMex.Models.Purchase.ItemCodeCreation> sharesVerifyList = new List<LanroMex.Models.Purchase.ItemCodeCreation>();
            string Role = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation> sharesVerifyListDomain = _PurchaseBusiness.VerifyItemCodeCreationGrid(Role);
            // With no pending records, mapping is skipped and the view receives the empty list
            // created above.
            if (sharesVerifyListDomain.Any())
            {
                sharesVerifyList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation>, List<LanroMex.Models.Purchase.ItemCodeCreation>>(sharesVerifyListDomain);
            }
            return View("VerifyItemCodeCreationGrid", sharesVerifyList);
        }
        /// <summary>
        /// Loads the item-code record for rowid as a list. An empty result leaves the
        /// VerifyItemCodeCreationView model as an empty list.
        /// </summary>
        public ActionResult VerifyitemcodeView(string rowid)
        {
            List<LanroMex.Models.Purchase.ItemCodeCreation> sharesVerifyView = new List<LanroMex.Models.Purchase.ItemCodeCreation>();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation> sharesVerifyViewDomain = _PurchaseBusiness.GetVerificationitemcodebyId(rowid);
            if (sharesVerifyViewDomain.Any())
            {
                sharesVerifyView = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation>, List<LanroMex.Models.Purchase.ItemCodeCreation>>(sharesVerifyViewDomain);
            }
            return View("VerifyItemCodeCreationView", sharesVerifyView);
        }

        /// <summary>
        /// Builds the approval from scalar posted values: Rowid selects the item code, and
        /// Appstatus and Remarks carry the decision. Creator and role come from the session, and
        /// VerifyItemcode returns the string sent back under Result.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveItemCode(string Rowid, string appstatus, string Remarks, string Crtdby)
        {
            string flag = null;
            try
            {
                LanroMex.Models.Purchase.ItemCodeCreation infomodel = new LanroMex.Models.Purchase.ItemCodeCreation();
                var Role = Session["Roleid"].ToString();
                infomodel.Rowid = Rowid;
                infomodel.Appstatus = appstatus;
                infomodel.Remarks = Remarks;
                infomodel.Createdby = Session["Createdby"].ToString();
                infomodel.RoleID = Session["Roleid"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation approverequest = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation();
                approverequest = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.ItemCodeCreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation>(infomodel);
                flag = _PurchaseBusiness.VerifyItemcode(approverequest);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Result = flag }, JsonRequestBehavior.AllowGet);
        }



        /// <summary>
        /// Prepares an item code for editing. It loads the stored record, then adds the full unit
        /// list and the sub-DCAs for that record's DCA, so the update view shows dropdowns
        /// consistent with the saved values.
        /// </summary>
        public ActionResult UpdateItemCodeView(string Rowid)
        {
            LanroMex.Models.Purchase.ItemCodeCreation infomodel = new LanroMex.Models.Purchase.ItemCodeCreation();

            TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation infoDomain = _PurchaseBusiness.GetReturnVerificationICId(Rowid);
            infomodel = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation, LanroMex.Models.Purchase.ItemCodeCreation>(infoDomain);
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Units> UnitsDetails = _PurchaseBusiness.GetAllUnits();
            List<LanroMex.Models.Purchase.Units> ounitsdetails = new List<LanroMex.Models.Purchase.Units>();
            ounitsdetails = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.Units>, List<LanroMex.Models.Purchase.Units>>(UnitsDetails);
            infomodel.UnitsList = ounitsdetails;
            // This must follow the mapping of the loaded record, because the sub-DCA lookup uses
            // that record's Itemdca; moving it earlier would query with the blank model's value.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SubDCAS> DCAS = _PurchaseBusiness.GetSDcas(infomodel.Itemdca);
            List<LanroMex.Models.Purchase.SubDCAS> GetDCas = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.SubDCAS>, List<LanroMex.Models.Purchase.SubDCAS>>(DCAS);
            infomodel.ItemSdcaList = GetDCas;

            return View("UpdateItemCodeCreation", infomodel);
        }
        /// <summary>
        /// Stamps the session user and role onto the edited item code, maps it, and returns
        /// UpdateICData's string under Result.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateItemCodeData(LanroMex.Models.Purchase.ItemCodeCreation apprdetails)
        {
            string flag = null;
            try
            {
                apprdetails.Createdby = Session["Createdby"].ToString();
                apprdetails.RoleID = Session["Roleid"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation svdetails = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation();
                svdetails = AutoMapper.Mapper.Map<LanroMex.Models.Purchase.ItemCodeCreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase.ItemCodeCreation>(apprdetails);
                flag = _PurchaseBusiness.UpdateICData(svdetails);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Result = flag }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Renders the view for this action with no model object.
        /// </summary>
        public ActionResult VendorCreation()
        {
            return View();
        }
    }
   
}
