/*
 * Serves the firm-information pages and a JSON endpoint that saves basic firm details, using
 * AutoMapper to convert between view models and business-layer entities. BasicBusinessInfo loads
 * the functional areas for the form. SaveFirmInfo stamps the posted model with the session's
 * creator, maps it and hands it to the accounts business layer. Any failure is logged before being
 * rethrown.
 */
using TalvaroLocalApplication.BusinessLayer;
using TalvaroLocalApplication.BusinessLayer.Interfaces;

using LanroMex.Models;
using TalvaroTestApplication.Utilities;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using AutoMapper;

namespace LanroMex.Controllers.BusinessInfo
{
    public class BusinessInfoController : Controller
    {
        private static readonly string _controller = "BusinessInfor Controller ";

        #region Reference

        private INLogHelper _logHelper;
        private IAccountsBusinessLayer _accountsBusiness;
        /// <summary>
        /// Each controller instance creates its own logger and gives that same logger to the
        /// accounts business layer, so both write through one helper.
        /// </summary>
        public BusinessInfoController()
        {
            _logHelper = new NLogHelper();
            _accountsBusiness = new AccountsBusinessLayer(_logHelper);

        }
        // GET: BusinessInfo
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult BasicBusinessInfo()
        {
            BasicFirmInfo basicFirmInfo = new BasicFirmInfo();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.firmFunctionalAreas> firmAreaList = _accountsBusiness.GetFirmFunctionalAreas();
            // The static Mapper needs a map for the element type pair already registered, or this
            // call throws.
            List<Models.firmFunctionalAreas> firmAreaListModel = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.firmFunctionalAreas>, List<Models.firmFunctionalAreas>>(firmAreaList);
            basicFirmInfo.firmFunctionalAreasList = firmAreaListModel;
            return View(basicFirmInfo);
        }


        [Authorize]
        [HttpPost]
        public JsonResult SaveFirmInfo(BasicFirmInfo basicFirmInfo)
        {
            string result = null;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.BasicFirmInfo basicFirmInfoBL = new TalvaroLocalApplication.BusinessLayer.DomainEntities.BasicFirmInfo();
                // CreatedBy is set on the view model before mapping so that it carries into the
                // entity. If Session["Createdby"] is absent, ToString throws and the catch below
                // logs and rethrows the error.
                basicFirmInfo.CreatedBy = Session["Createdby"].ToString();
                basicFirmInfoBL = Mapper.Map<BasicFirmInfo, TalvaroLocalApplication.BusinessLayer.DomainEntities.BasicFirmInfo>(basicFirmInfo);
                result = _accountsBusiness.SaveFirmInfo(basicFirmInfoBL);
            }
            catch (Exception ex)
            {
                _logHelper.LogException(UserMessages.TalvaroUI, "", UserMessages.TalvaroUI, ex, "0", _controller + "SaveFirmInfo");
                throw ex;
            }
            return Json(new { data = result }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        
        

        public ActionResult SampleView()
        {
            return View();
        }

        public ActionResult Accordion()
        {
            return View();
        }

        public ActionResult Accordion1()
        {
            return View();
        }

        
    }
}
