/*
 * Serves the accounts screens for page configuration codes, cost-center day limits, company and
 * asset depreciation settings, TDS setup, general payment invoices and general invoices with their
 * verification and approval. Each action calls _accountsBusiness and converts between
 * business-layer entities and view models with the static AutoMapper.Mapper, so the needed maps
 * must be registered before any action runs. Read actions return a View, a PartialView or a JSON
 * list. Save actions map the posted model to an entity and return the business layer's reply as
 * JSON under "respid". Invoice and depreciation saves first stamp the caller's identity from
 * Session.
 */
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace LanroMex.Controllers.Accounts
{
    public partial class AccountsController : Controller
    {
        /// <summary>
        /// Looks up configuration rows matching the three posted strings and returns them as a JSON
        /// array. The strings go to the business layer unchecked. Because the method is POST-only,
        /// the default JSON behaviour that refuses GET requests does not get in the way.
        /// </summary>
        [HttpPost]
        public JsonResult GetCheckconfigtype(string code, string codetext, string codefor)
        {
            var pcList = _accountsBusiness.GetCheckconfigtype(code, codetext, codefor);
            // The map turns each business-layer PageConfiguration1 into the model type with the
            // same name, keeping the order of the list.
            var mappedpc = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.PageConfiguration1>, List<Models.Accounts.PageConfiguration1>>(pcList);
            return Json(mappedpc);
        }

        /// <summary>
        /// Renders the configuration rows for one code as the ViewConfiginfo partial. The business
        /// layer must return a list, not null, because Any() is called on it.
        /// </summary>
        public ActionResult ViewConfiginfo(string code)
        {
            List<Models.Accounts.PageConfiguration1> configlist = new List<Models.Accounts.PageConfiguration1>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.PageConfiguration1> configData = _accountsBusiness.GetConfigdetails(code);
            // When no rows come back, the partial gets the empty list created above rather than a
            // mapped result.
            if (configData.Any())
            {
                configlist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.PageConfiguration1>, List<Models.Accounts.PageConfiguration1>>(configData);
            }
            return PartialView("ViewConfiginfo", configlist);
        }

        /// <summary>
        /// Same pattern as ViewConfiginfo, but for cost-center day-limit settings and with no
        /// filter argument: the partial always receives a list, empty when nothing is configured.
        /// </summary>
        public ActionResult ViewCCWithDayLimit()
        {
            List<Models.Accounts.CostCenterDayLimitConfig> configlist = new List<Models.Accounts.CostCenterDayLimitConfig>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenterDayLimitConfig> configData = _accountsBusiness.GetConfigCCdetails();
            if (configData.Any())
            {
                configlist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenterDayLimitConfig>, List<Models.Accounts.CostCenterDayLimitConfig>>(configData);
            }
            return PartialView("ViewCCWithDayLimit", configlist);
        }

        /// <summary>
        /// Saves one page-configuration entry posted from the client. The model-bound object is
        /// mapped to the business entity, and whatever string Saveplcdetails returns is sent back
        /// unchanged.
        /// </summary>
        [HttpPost]
        public JsonResult SavePLCDetails(Models.Accounts.PageConfiguration1 newplcDetails)
        {
            string pagemsg = "";
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.PageConfiguration1 ratenote = new TalvaroLocalApplication.BusinessLayer.DomainEntities.PageConfiguration1();
                ratenote = AutoMapper.Mapper.Map<Models.Accounts.PageConfiguration1, TalvaroLocalApplication.BusinessLayer.DomainEntities.PageConfiguration1>(newplcDetails);
                pagemsg = _accountsBusiness.Saveplcdetails(ratenote);
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so a failed mapping or save reaches the
                // MVC error handling and no "respid" response is produced.
                throw;
            }
            // Clients read the outcome from "respid". AllowGet lets the same JSON be returned to a
            // GET request, although the [HttpPost] attribute only routes POSTs here.
            return Json(new { respid = pagemsg }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Works like SavePLCDetails, but for a cost-center day-limit entry, whose status string
        /// comes from SaveCCDayLimitDetails.
        /// </summary>
        [HttpPost]
        public JsonResult SaveCCDayLimitDetails(Models.Accounts.CostCenterDayLimitConfig newplcDetails)
        {
            string pagemsg = "";
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenterDayLimitConfig ratenote = new TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenterDayLimitConfig();
                ratenote = AutoMapper.Mapper.Map<Models.Accounts.CostCenterDayLimitConfig, TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenterDayLimitConfig>(newplcDetails);
                pagemsg = _accountsBusiness.SaveCCDayLimitDetails(ratenote);
            }
            catch (Exception)
            {
                throw;
            }
            return Json(new { respid = pagemsg }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Has no [HttpPost], so both GET and POST can reach it. The posted fields bind into a
        /// PageConfiguration1, and the business layer reports whether a matching entry is already
        /// pending.
        /// </summary>
        public JsonResult Checkexistpending(Models.Accounts.PageConfiguration1 code)
        {
            bool plcmsg = false;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.PageConfiguration1 codetype = new TalvaroLocalApplication.BusinessLayer.DomainEntities.PageConfiguration1();
                codetype = AutoMapper.Mapper.Map<Models.Accounts.PageConfiguration1, TalvaroLocalApplication.BusinessLayer.DomainEntities.PageConfiguration1>(code);
                plcmsg = _accountsBusiness.Checkexistpending(codetype);
            }
            catch (Exception)
            {
                throw;
            }
            // respid here is a bool, not the status string used by the save actions. It stays
            // false only if the try block throws, and in that case the exception propagates
            // anyway.
            return Json(new { respid = plcmsg }, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Builds the depreciation configuration page. Only the financial-year list is filled here,
        /// and the grid itself is loaded separately through CompanyDepreciationConfigureGrid.
        /// </summary>
        public ActionResult CompanyDepreciationConfigure()
        {
            Models.Accounts.CompanyDepreciationConfigure CDCFModel = new Models.Accounts.CompanyDepreciationConfigure();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Years> cdColList = _accountsBusiness.GetAllFinancialYears();
            List<Models.Years> columnList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Years>, List<Models.Years>>(cdColList);
            CDCFModel.CDFnyearsList = columnList;
            return View("CompanyDepreciationConfigure", CDCFModel);
        }

        /// <summary>
        /// Gets the depreciation configuration for the chosen financial year, previous year and
        /// type, and wraps the mapped rows in a CompanyDepData model. All three strings are passed
        /// through as given.
        /// </summary>
        public ActionResult CompanyDepreciationConfigureGrid(string FYear, string PrevYear, string Type)
        {
            Models.CompanyDepData DepModel = new Models.CompanyDepData();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CompanyDepreciationConfigure> cdConfigList = _accountsBusiness.GetCDConfigview(FYear, PrevYear, Type);
            List<Models.Accounts.CompanyDepreciationConfigure> cdColList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CompanyDepreciationConfigure>, List<Models.Accounts.CompanyDepreciationConfigure>>(cdConfigList);
            DepModel.Data = cdColList;
            // With no view name given, MVC renders the partial named after the action,
            // CompanyDepreciationConfigureGrid.
            return PartialView(DepModel);
        }

        /// <summary>
        /// Saves a company depreciation configuration and returns the business layer's status under
        /// "respid".
        /// </summary>
        [HttpPost]
        public JsonResult SaveCompanyDepreciationConfig(Models.Accounts.CompanyDepreciationConfigure Dep)
        {
            string pagemsg = null;
            try
            {
                // Needs a "Createdby" session value: if it is missing, ToString on null throws
                // before anything is saved. Whatever the client posted for Createdby is
                // overwritten.
                Dep.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.CompanyDepreciationConfigure plc = new TalvaroLocalApplication.BusinessLayer.DomainEntities.CompanyDepreciationConfigure();
                plc = AutoMapper.Mapper.Map<Models.Accounts.CompanyDepreciationConfigure, TalvaroLocalApplication.BusinessLayer.DomainEntities.CompanyDepreciationConfigure>(Dep);
                pagemsg = _accountsBusiness.SaveCompanyDepreciationConfig(plc);
            }
            catch (Exception)
            {
                throw;
            }
            return Json(new { respid = pagemsg }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the page with an empty model. The percentages are fetched afterwards through
        /// GetDepPercentage.
        /// </summary>
        public ActionResult AssetDepPercentageConfigure()
        {
            Models.Accounts.AssetDepPercentageConfigure AssetDepModel = new Models.Accounts.AssetDepPercentageConfigure();
            return View(AssetDepModel);
        }

        /// <summary>
        /// Returns every stored asset depreciation percentage row as a JSON array, with no filter.
        /// </summary>
        [HttpPost]
        public JsonResult GetDepPercentage()
        {
            var pcList = _accountsBusiness.GetDepPercentage();
            var mappedpc = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AssetDepPercentageConfigure>, List<Models.Accounts.AssetDepPercentageConfigure>>(pcList);
            return Json(mappedpc);
        }

        /// <summary>
        /// Saves one asset depreciation percentage entry and passes back the business layer's
        /// status string under "respid".
        /// </summary>
        [HttpPost]
        public JsonResult SaveCCAssetDepDetails(Models.Accounts.AssetDepPercentageConfigure newcdbDetails)
        {
            string costCentermsg = "";
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AssetDepPercentageConfigure creditdebitbalance = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AssetDepPercentageConfigure();
                creditdebitbalance = AutoMapper.Mapper.Map<Models.Accounts.AssetDepPercentageConfigure, TalvaroLocalApplication.BusinessLayer.DomainEntities.AssetDepPercentageConfigure>(newcdbDetails);
                costCentermsg = _accountsBusiness.SaveCCAssetDepDetails(creditdebitbalance);
            }
            catch (Exception)
            {
                throw;
            }
            return Json(new { respid = costCentermsg }, JsonRequestBehavior.AllowGet);
        }


        //General Payment Invoice
        public ActionResult GeneralPaymentInvoice()
        {
            // The general payment invoice form starts from a new model. Cost-center types and
            // subtypes are loaded in full here.
            LanroMex.Models.Accounts.GeneralPaymentInvoice gpInvModel = new Models.Accounts.GeneralPaymentInvoice();
            //Bind CC Types
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes> cctypeList = _accountsBusiness.GetCostCenterTypes();
            List<Models.CCTypes> mappedCctypeList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<Models.CCTypes>>(cctypeList);
            gpInvModel.CCTypesList = mappedCctypeList;
            //Bind SubType
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_SubTypes> ccSubTypesList = _accountsBusiness.GetCostCenterSubTypes();
            List<Models.CC_SubTypes> mappedCCSubTypesList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_SubTypes>, List<Models.CC_SubTypes>>(ccSubTypesList);
            gpInvModel.CCSubTypesList = mappedCCSubTypesList;
            //Bind Default CCCodesList
            gpInvModel.CCCodesList = new List<Models.CostCenter> { new Models.CostCenter { CC_Code = "0", CC_Name = "-Please Select-" } };
            //Bind Default DCAs
            gpInvModel.DcaList = new List<Models.DCA> { new Models.DCA { DCACode = "0", DCAIDSTR = "-Please Select-" } };
            //Bind Default CreditSubDcaList
            gpInvModel.CreditSubDcaList = new List<Models.SubDCA> { new Models.SubDCA { SubDCACode = "0", SubDCAIDSTR = "-Please Select-" } };
            //Bind Default DebitSubDcaList
            gpInvModel.DebitSubDcaList = gpInvModel.CreditSubDcaList;
            //Bind GSTList
            gpInvModel.GSTList = new List<Models.TaxNo> { new Models.TaxNo { TaxNoID = 0, TaxNoName = "-Please Select-" } };

            // All other dropdown lists hold only a placeholder entry whose code or id is "0" and
            // whose text is "-Please Select-". The debit sub-DCA list is assigned the same
            // placeholder list as the credit one, so the page opens with nothing chosen.
            return View(gpInvModel);
        }

        /// <summary>
        /// Returns, as JSON, the cost centers that the business layer links to the given subtype
        /// for general payment invoices.
        /// </summary>
        [HttpPost]
        public JsonResult GetCostCenterbySubTypeForGPInvoice(string SubType)
        {
            var pcList = _accountsBusiness.GetCostCenterbySubTypeForGPInvoice(SubType);
            var mappedpc = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<Models.CostCenter>>(pcList);
            return Json(mappedpc);
        }

        /// <summary>
        /// Creates or updates a general payment invoice. The business layer decides which one
        /// happens and returns its status string.
        /// </summary>
        [HttpPost]
        public JsonResult InsertUpdateGenPayInvoice(Models.Accounts.GeneralPaymentInvoice gpInv)
        {
            string result = null;
            try
            {

                // Convert.ToInt32 turns a missing "Roleid" into 0 instead of throwing, but a
                // missing "Createdby" makes the next line throw. So a session without a creator
                // cannot save.
                gpInv.RoleId = Convert.ToInt32(Session["Roleid"]);
                gpInv.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPaymentInvoice ints_upload = new TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPaymentInvoice();
                ints_upload = AutoMapper.Mapper.Map<Models.Accounts.GeneralPaymentInvoice, TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPaymentInvoice>(gpInv);
                // The mapped entity carries the role id and creator taken from the session, not
                // from the posted values.
                result = _accountsBusiness.InsertUpdateGenPayInvoice(ints_upload);
            }
            catch (Exception)
            {
                throw;
            }
            return Json(new { respid = result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Looks up the cash voucher for the given voucher id and renders it with the
        /// PrintCashVouchers partial view.
        /// </summary>
        public ActionResult ViewCashVoucherPrint(string Vid)
        {
            var prvouchermodel = new Models.PrintCashVoucher();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.PrintCashVoucher prvouchermodelBL = _accountsBusiness.Getprintcashvoucher(Vid);
            prvouchermodel = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.PrintCashVoucher, Models.PrintCashVoucher>(prvouchermodelBL);
            return PartialView("PrintCashVouchers", prvouchermodel);
        }

        /// <summary>
        /// Prepares the TDS setup page, filling the TDS name and DCA lists from the business layer.
        /// </summary>
        public ActionResult TDSConfigure()
        {
            Models.Accounts.TDSConfigure TDCFModel = new Models.Accounts.TDSConfigure();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TDSNames> cdTDSNamesList = _accountsBusiness.GetTDSNames();
            List<Models.Accounts.TDSNames> TDSNamesList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TDSNames>, List<Models.Accounts.TDSNames>>(cdTDSNamesList);
            TDCFModel.TDSNamelist = TDSNamesList;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TDSDCAs> cdTDSDcaList = _accountsBusiness.GetTDSDCANames();
            List<Models.Accounts.TDSDCAs> TDSDCAList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TDSDCAs>, List<Models.Accounts.TDSDCAs>>(cdTDSDcaList);
            TDCFModel.TDSDCalist = TDSDCAList;
            // The sub-DCA list starts with only the "0" placeholder. GetSDCA supplies the real
            // entries for a chosen code.
            TDCFModel.TDSSDCalist = new List<Models.Accounts.TDSSDCAs> { new Models.Accounts.TDSSDCAs { TDSsdcaid = "0", TDSsdcaname = "-Please Select-" } };
            return View("TDSConfigure", TDCFModel);
        }

        /// <summary>
        /// Returns, as JSON, the TDS sub-DCA names for the given code.
        /// </summary>
        [HttpPost]
        public JsonResult GetSDCA(string code)
        {
            var pcList = _accountsBusiness.GetTDSSDCANames(code);
            var mappedpc = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TDSSDCAs>, List<Models.Accounts.TDSSDCAs>>(pcList);
            return Json(mappedpc);
        }

        /// <summary>
        /// Saves a TDS name from the posted TDSConfigure model and returns the business layer's
        /// status under "respid".
        /// </summary>
        [HttpPost]
        public JsonResult SaveTDSName(Models.Accounts.TDSConfigure Cat)
        {
            string pagemsg = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.TDSConfigure plc = new TalvaroLocalApplication.BusinessLayer.DomainEntities.TDSConfigure();
                plc = AutoMapper.Mapper.Map<Models.Accounts.TDSConfigure, TalvaroLocalApplication.BusinessLayer.DomainEntities.TDSConfigure>(Cat);
                pagemsg = _accountsBusiness.SaveTDSName(plc);
            }
            catch (Exception)
            {
                throw;
            }
            return Json(new { respid = pagemsg }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the same TDS name list that TDSConfigure puts into its model, here as JSON, so
        /// the list can be reloaded without a full page load.
        /// </summary>
        [HttpPost]
        public JsonResult GetTDSNames()
        {
            var pcList = _accountsBusiness.GetTDSNames();
            var mappedpc = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TDSNames>, List<Models.Accounts.TDSNames>>(pcList);
            return Json(mappedpc);
        }

        /// <summary>
        /// Renders the TDS configuration rows for one code. An empty result gives the partial an
        /// empty list, and a null result makes Any() throw.
        /// </summary>
        public ActionResult ViewTDSConfigGrid(string code)
        {
            List<Models.Accounts.TDSConfigure> configlist = new List<Models.Accounts.TDSConfigure>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TDSConfigure> configData = _accountsBusiness.GetTDSConfigdetails(code);
            if (configData.Any())
            {
                configlist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TDSConfigure>, List<Models.Accounts.TDSConfigure>>(configData);
            }
            return PartialView("ViewTDSConfigGrid", configlist);
        }

        /// <summary>
        /// Saves a TDS configuration entry and returns the status string from SaveTDSConfigDetails
        /// under "respid".
        /// </summary>
        [HttpPost]
        public JsonResult SaveTDSConfigDetails(Models.Accounts.TDSConfigure newtcsDetails)
        {
            string costCentermsg = "";
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.TDSConfigure creditdebitbalance = new TalvaroLocalApplication.BusinessLayer.DomainEntities.TDSConfigure();
                creditdebitbalance = AutoMapper.Mapper.Map<Models.Accounts.TDSConfigure, TalvaroLocalApplication.BusinessLayer.DomainEntities.TDSConfigure>(newtcsDetails);
                costCentermsg = _accountsBusiness.SaveTDSConfigDetails(creditdebitbalance);
            }
            catch (Exception)
            {
                throw;
            }
            return Json(new { respid = costCentermsg }, JsonRequestBehavior.AllowGet);
        }

    //------------------------------GeneralInvoiceCreation--------------------------   

        public ActionResult GeneralInvoiceCreation()
        {
            // The general invoice form gets the full cost-center type and subtype lists. The cost
            // center, DCA and both sub-DCA lists start with only a "0" placeholder.
            LanroMex.Models.Accounts.GeneralInvoiceCreation memomodel = new Models.Accounts.GeneralInvoiceCreation();
            //Bind cctypes
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes> cctypelist = _accountsBusiness.GetCostCenterTypes();
            List<Models.CCTypes> mappedalert = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<Models.CCTypes>>(cctypelist);
            memomodel.CCtypelist = mappedalert;

            //Bind SubType
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_SubTypes> cctypeslst = _accountsBusiness.GetCostCenterSubTypes();
            List<Models.CC_SubTypes> mappedccsubtypes = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CC_SubTypes>, List<Models.CC_SubTypes>>(cctypeslst);
            memomodel.CCSubtypeList = mappedccsubtypes;
            //Bind CC             
            memomodel.CCCodesList = new List<Models.CostCenter> { new Models.CostCenter { CC_Code = "0", CC_Name = "-Please Select-" }, };
         
            //Bind DCA             
            memomodel.DCAList = new List<Models.DCA> { new Models.DCA { DCACode = "0", DCAIDSTR = "-Please Select-" }, };
           
             //Bind SUBDCA          
            memomodel.FromSUBDCAList = new List<Models.SubDCA> { new Models.SubDCA { SubDCACode = "0", SubDCAIDSTR = "-Please Select-" }, };
            // Unlike the payment invoice form, the "to" list here is built as its own new
            // placeholder list, not assigned from the "from" list.
            memomodel.ToSUBDCAList = new List<Models.SubDCA> { new Models.SubDCA { SubDCACode = "0", SubDCAIDSTR = "-Please Select-" }, };
            
            return View(memomodel);
        }
        
        /// <summary>
        /// Returns, as JSON, the cost centers the business layer finds for the given type and
        /// subtype pair.
        /// </summary>
        [HttpPost]
        public JsonResult GetCostCentersbyType(string CCType,string SubType)
        {
            var pcList = _accountsBusiness.GetCostCentersbyType(CCType, SubType);
            var mappedpc = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<Models.CostCenter>>(pcList);
            return Json(mappedpc);
        }


        /// <summary>
        /// Creates a general invoice. As in InsertUpdateGenPayInvoice, the role and creator come
        /// from the session, and the business layer's status string is returned.
        /// </summary>
        [HttpPost]
        public JsonResult InsertGeneralInvoice(Models.Accounts.GeneralInvoiceCreation InvData)
        {
            string result = null;
            try
            {

                // Both session reads happen before mapping: a missing "Roleid" becomes 0, and a
                // missing "Createdby" throws.
                InvData.RoleId = Convert.ToInt32(Session["Roleid"]);
                InvData.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralInvoiceCreation ints_upload = new TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralInvoiceCreation();
                ints_upload = AutoMapper.Mapper.Map<Models.Accounts.GeneralInvoiceCreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralInvoiceCreation>(InvData);
                result = _accountsBusiness.InsertGeneralInvoice(ints_upload);
            }
            catch (Exception)
            {
                throw;
            }
            return Json(new { respid = result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns only the page layout. The pending invoices come from VerifyGeneralInvoiceGrid.
        /// </summary>
        public ActionResult VerifyGeneralInvoice()
        {
            return View();
        }

        /// <summary>
        /// Lists the general invoices that the business layer returns for the caller's role,
        /// rendered as the partial named after this action.
        /// </summary>
        public ActionResult VerifyGeneralInvoiceGrid()
        {
            List<LanroMex.Models.Accounts.GeneralInvoiceCreation> genlist = new List<Models.Accounts.GeneralInvoiceCreation>();
            // Unlike the save actions, this calls ToString on the session value first, so a
            // missing "Roleid" throws here instead of becoming 0.
            int roleid = Convert.ToInt32(Session["Roleid"].ToString());
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralInvoiceCreation> genInvlist = _accountsBusiness.GetVerificationGeneralInvoice(roleid);
            if (genInvlist.Any())
            {
                genlist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralInvoiceCreation>, List<Models.Accounts.GeneralInvoiceCreation>>(genInvlist);
            }
            return PartialView(genlist);
        }

        /// <summary>
        /// Loads one general invoice by number and turns its ApprovalNote text into structured
        /// approval entries for the detail partial.
        /// </summary>
        public ActionResult VerifyGeneralInvoiceView(long Invno)
        {
            LanroMex.Models.Accounts.GeneralInvoiceCreation genInvoicemodel = new Models.Accounts.GeneralInvoiceCreation();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralInvoiceCreation genInvoicemodelBL = _accountsBusiness.GetGeneralInvoicebyNo(Invno);
            genInvoicemodel = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralInvoiceCreation, Models.Accounts.GeneralInvoiceCreation>(genInvoicemodelBL);

            // ApprovalNote must not be null, because Split is called on it directly.
            string str = genInvoicemodel.ApprovalNote;
            List<LanroMex.Models.Accounts.ApprovedData> goaldata = new List<Models.Accounts.ApprovedData>();
            string[] stringSeparators = new string[] { "||" };
            // Entries are separated by "||", and empty pieces are dropped. For example,
            // "Accountant:EmpA:Checked||Manager:EmpB:Approved" gives two entries.
            string[] lines = str.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries); 
            foreach (string item in lines)
            {
                if (item != "")
                {
                    // Each entry must have at least three ':'-separated parts (role, employee,
                    // remarks), or the index lookups throw. Any text after a third ':' is not
                    // copied, so "Manager:EmpB:ok:later" keeps only "ok" as the remarks.
                    string[] itemdata = item.Split(':');
                    LanroMex.Models.Accounts.ApprovedData d1 = new Models.Accounts.ApprovedData();
                    d1.Rolename = itemdata[0];
                    d1.Empname = itemdata[1];
                    d1.Remarks = itemdata[2];
                    goaldata.Add(d1);
                }
            }
            genInvoicemodel.ApprovalDatalst = goaldata;
            return PartialView(genInvoicemodel);
        }

        /// <summary>
        /// Records an approval action on a general invoice. The session role and creator are
        /// stamped onto the posted data, so the business layer sees who is approving.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveGeneralInvoice(Models.Accounts.GeneralInvoiceCreation InvData)
        {
            string result = null;
            try
            {

                InvData.RoleId = Convert.ToInt32(Session["Roleid"]);
                InvData.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralInvoiceCreation ints_upload = new TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralInvoiceCreation();
                ints_upload = AutoMapper.Mapper.Map<Models.Accounts.GeneralInvoiceCreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralInvoiceCreation>(InvData);
                result = _accountsBusiness.ApproveGeneralInvoice(ints_upload);
            }
            catch (Exception)
            {
                throw;
            }
            // The client gets the approval result in "respid", the same response shape as the
            // other save actions.
            return Json(new { respid = result }, JsonRequestBehavior.AllowGet);
        }
    }
}
