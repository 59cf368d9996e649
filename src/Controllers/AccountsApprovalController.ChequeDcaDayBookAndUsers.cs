/*
 * Serves the accounts approval screens for cheques, DCAs, sub-DCAs, central day book entries,
 * users and unsecured loans, plus some update and budget-saving posts. The grid and detail actions
 * read records from _accountsBusiness, convert the business-layer domain entities into the
 * LanroMex view models with AutoMapper, and render a named view or partial view. Most POST actions
 * take a posted or assembled view model, stamp it with the current user and role from session, map
 * it back to the domain entity, and return the business layer's message wrapped in a
 * Response<string> as JSON. Many actions read Createdby and Roleid from session, so a user session
 * must already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AutoMapper;

using LanroMex.Models.Accounts;
using LanroMex.Models;
using TalvaroTestApplication.Utilities;
using TalvaroLocalApplication.BusinessLayer.Interfaces;

namespace LanroMex.Controllers
{
    public partial class AccountsApprovalController : Controller
    {
        /// <summary>
        /// Accepts the edited refund from the client and overwrites its Createdby and RoleID with
        /// the session values, so the record is attributed to the logged-in user whatever the
        /// client sent. Session["Createdby"] and Session["Roleid"] must both be present, because
        /// ToString on a missing entry throws. The role text must also parse as an integer. Any
        /// exception is rethrown rather than turned into a JSON error.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateRefund(Refund apprdeposit)
        {

            string errormessage = null;
            try
            {
                apprdeposit.Createdby = Session["Createdby"].ToString();
                apprdeposit.RoleID = Convert.ToInt32(Session["Roleid"].ToString());

                // The newly constructed entity is replaced by the object Mapper.Map returns, so
                // only the mapped copy of the posted model reaches updateRefund.
                var refundDetails = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Refund();
                refundDetails = Mapper.Map<Refund, TalvaroLocalApplication.BusinessLayer.DomainEntities.Refund>(apprdeposit);

                // Whatever string updateRefund returns, including null, is passed back unchanged
                // inside Response<string>.
                errormessage = _accountsBusiness.updateRefund(refundDetails);

            }
            catch (Exception exc)
            {
                throw exc;
            }
            return Json(new Response<string>(errormessage), JsonRequestBehavior.AllowGet);


        }

        
        /// <summary>
        /// Returns the default view with no model and makes no business-layer call.
        /// </summary>
        public ActionResult VerifyCheque()
        {
            return View();
        }



        /// <summary>
        /// Lists the cheques awaiting verification for the session role, which is passed as text
        /// rather than parsed to an integer.
        /// </summary>
        public ActionResult VerifyChequeGrid()
        {
            List<ChequeBook> checkbooks = new List<ChequeBook>();
            string Roleid = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ChequeBook> checkbookDetails = _accountsBusiness.GetVerificationchequeDetails(Roleid);

            // When the business layer returns no rows, mapping is skipped and the view still
            // receives the empty list created above, not null.
            if (checkbookDetails.Any())
            {
                checkbooks = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ChequeBook>, List<ChequeBook>>(checkbookDetails);

            }
            return View("VerifyChequeGrid", checkbooks);
        }
        /// <summary>
        /// Looks up cheque rows by chqid and renders them as a list even though one id is
        /// requested. An id with no rows yields an empty list model.
        /// </summary>
        public ActionResult VerifyChequeView(int chqid)
        {
            List<ChequeBook> checkbooks = new List<ChequeBook>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ChequeBook> checkbookDetails = _accountsBusiness.GetVerificationchequebyId(chqid);
            if (checkbookDetails.Any())
            {
                checkbooks = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ChequeBook>, List<ChequeBook>>(checkbookDetails);

            }
            return View("VerifyChequeView", checkbooks);

        }


        /// <summary>
        /// Builds the edit model for a returned cheque. The single cheque from
        /// GetReturnVerificationchequebyId is mapped first. Then every bank from Getbanks is mapped
        /// and attached, so the form has its bank choices.
        /// </summary>
        public ActionResult UpdateChequeView(int chqid)
        {
            ChequeBook checkbooks = new ChequeBook();
            var checkbookDetails = _accountsBusiness.GetReturnVerificationchequebyId(chqid);

            checkbooks = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.ChequeBook, ChequeBook>(checkbookDetails);

            // Bank list

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails> RefundBanks = _accountsBusiness.Getbanks();

            List<LanroMex.Models.BankDetails> RefundList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(RefundBanks);

            // Assigned after the cheque is mapped, so this bank list replaces anything AutoMapper
            // put into RefundBanksList.
            checkbooks.RefundBanksList = RefundList;

            return View("UpdateChequeView", checkbooks);
        }





        /// <summary>
        /// Assembles a ChequeBook from the separate posted fields: chqid, Appstatus and AppRemarks
        /// go into the model, and CreatedBy and RoleID are taken from session. The model is then
        /// mapped to the domain entity and handed to Verifycheque, whose message is returned as
        /// JSON.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveCheque(int chqid, string Appstatus, string AppRemarks, string Crtdby, int RId)
        {

            string errormessage = null;
            try
            {
                var checkbookDetails = new ChequeBook();
                checkbookDetails.chequeid = chqid;
                checkbookDetails.Apprstatus = Appstatus;
                checkbookDetails.ApprovalRemarks = AppRemarks;
                checkbookDetails.CreatedBy = Session["Createdby"].ToString();
                checkbookDetails.RoleID = Convert.ToInt32(Session["Roleid"].ToString());

                var checkbookDetail = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ChequeBook();
                checkbookDetail = Mapper.Map<ChequeBook, TalvaroLocalApplication.BusinessLayer.DomainEntities.ChequeBook>(checkbookDetails);

                errormessage = _accountsBusiness.Verifycheque(checkbookDetail);

            }
            catch (Exception exc)
            {
                throw exc;
            }
            return Json(new Response<string>(errormessage), JsonRequestBehavior.AllowGet);
        }



        /// <summary>
        /// Takes the whole edited cheque from the client and replaces its CreatedBy and RoleID with
        /// the session user and role. It then passes the mapped entity to updatecheque and returns
        /// that call's message in Response&lt;string&gt;.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateCheque(ChequeBook apprdeposit)
        {
          
            string errormessage = null;
            try
            {
                apprdeposit.CreatedBy = Session["Createdby"].ToString();
                apprdeposit.RoleID = Convert.ToInt32(Session["Roleid"].ToString());

                var checkbookDetail = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ChequeBook();
                checkbookDetail = Mapper.Map<ChequeBook, TalvaroLocalApplication.BusinessLayer.DomainEntities.ChequeBook>(apprdeposit);

                errormessage = _accountsBusiness.updatecheque(checkbookDetail);

            }
            catch (Exception exc)
            {
                throw exc;
            }
            return Json(new Response<string>(errormessage), JsonRequestBehavior.AllowGet);

        
        }


        /// <summary>
        /// Returns the approval status rows for the given Mid and Rid as a plain JSON array, not
        /// wrapped in Response&lt;string&gt;. AllowGet is not set, which is consistent with the
        /// HttpPost attribute.
        /// </summary>
        [HttpPost]
        public JsonResult GetApprovalstatus(int Mid,int Rid)
        {
            var Appstatusdetail = _accountsBusiness.Getapprstatus(Mid,Rid);
            var Approvelstatus = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Approvalstatus>, List<Approvalstatus>>(Appstatusdetail);
            return Json(Approvelstatus);
        }

        #region Verify DCA

        /// <summary>
        /// Returns the default view with no model.
        /// </summary>
        public ActionResult VerifyDCA()
        {
            return View();
        }

        /// <summary>
        /// Lists the DCAs awaiting verification for the session role. An empty result still gives
        /// the view an empty list.
        /// </summary>
        public ActionResult VerifyDcaGrid()
        {
            List<BasicDCADetails> dcas = new List<BasicDCADetails>();

            string Roleid = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BasicDCADetails> dcaDetails = _accountsBusiness.GetVerificationDCA(Roleid);

            if (dcaDetails.Any())
            {
                dcas = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BasicDCADetails>, List<BasicDCADetails>>(dcaDetails);

            }
            return View("VerifyDcaGrid", dcas);
        }
        /// <summary>
        /// Fetches one DCA by both its id and its type id and maps it to DCAdetails for the
        /// verification view.
        /// </summary>
        public ActionResult VerifyDcaView(int DcaId,int Dcatypeid)
        {
            
            DCAdetails dcaDetails = new DCAdetails();
            var DcaDetail = _accountsBusiness.GetDcabyId(DcaId, Dcatypeid);

            dcaDetails = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCAdetails, DCAdetails>(DcaDetail);

            return View("VerifyDcaView", dcaDetails);

        }

        /// <summary>
        /// Stamps the posted DCA with the session user and role, maps it, and returns the
        /// ApproveDCA message as JSON.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveDCA(AddEditDCA apprDca)
        {
            string errormessage = null;
            try
            {
                apprDca.Createdby = Session["Createdby"].ToString();
                // Convert.ToInt32 is applied to the session object directly here, so a missing
                // Roleid becomes 0 instead of throwing. Createdby on the line above still needs
                // its session entry.
                apprDca.RoleId = Convert.ToInt32(Session["Roleid"]);
                var appDCA = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddEditDCA();
                appDCA = Mapper.Map<AddEditDCA, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddEditDCA>(apprDca);
                errormessage = _accountsBusiness.ApproveDCA(appDCA);

            }
            catch (Exception exc)
            {
                throw exc;
            }
            return Json(new Response<string>(errormessage), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Prepares the tax DCA edit form. It loads the stored DCA, fetches and maps the four
        /// lookup lists (cost centre types, IT codes, types of tax, natures of tax), and fills an
        /// AddEditDCA from both, so the view gets the option lists together with the current
        /// values.
        /// </summary>
        public ActionResult EditTaxDCA(int DcaId, int Dcatypeid)
        {
            DCAdetails dcaDetails = new DCAdetails();
            var DcaDetail = _accountsBusiness.GetDcabyId(DcaId, Dcatypeid);

            dcaDetails = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCAdetails, DCAdetails>(DcaDetail);

            //select list binding for cctype,it code,typeoftax
            var ccType = _accountsBusiness.GetCCTypes();
            var itCodes = _accountsBusiness.GetITCodes();
            var typeofTaxes = _accountsBusiness.GetTypeOfTaxes();
            var natureofTaxes = _accountsBusiness.GetNatureOfTaxes();
            var viewModelList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<CCTypes>>(ccType);
            var viewITCodes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCodes>, List<ITCodes>>(itCodes);
            var viewTypeOfTax = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TypeOfTaxes>, List<TypeOfTaxes>>(typeofTaxes);
            var viewNatureOfTax = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.NatureOfTaxes>, List<NatureOfTaxes>>(natureofTaxes);

           
            // Only the model building is inside this try. A failure here, such as a null
            // BasicDCAInfo, is logged under the GetEditTaxDCA tag and then rethrown. Errors from
            // the business calls above propagate without this log entry.
            try {
                AddEditDCA DCADetail = new AddEditDCA();
                DCADetail.CCtypeList = viewModelList;
                DCADetail.ITCodesList = viewITCodes;
                DCADetail.TypeOfTaxList = viewTypeOfTax;
                DCADetail.NatureOfTaxList = viewNatureOfTax;

                // Identity, name and tax fields come from BasicDCAInfo, while the cost centre
                // types and tax numbers come from the separate CCTypes and TaxNos collections of
                // DCAdetails.
                DCADetail.DCACodeID = dcaDetails.BasicDCAInfo.DCAID;
                DCADetail.DCACode = dcaDetails.BasicDCAInfo.DCACode;
                DCADetail.DCAName = dcaDetails.BasicDCAInfo.DCAName;
                DCADetail.CCTypeIDs = dcaDetails.CCTypes;
                DCADetail.TaxNoIDs = dcaDetails.TaxNos;
                DCADetail.NatureOfTax = dcaDetails.BasicDCAInfo.NatureOfTaxID;
                DCADetail.TypeOfTax = dcaDetails.BasicDCAInfo.TypeOfTaxID;
                DCADetail.ITCodeID = dcaDetails.BasicDCAInfo.ITCodeID;

                return View("UpdateTaxDCA", DCADetail);
            }
            catch (Exception ex)
            {
                _logHelper.LogException(UserMessages.TalvaroUI, "", UserMessages.TalvaroUI, ex, "0", _controller + "GetEditTaxDCA");
                throw ex;
            }

        }


        /// <summary>
        /// Follows the same flow as EditTaxDCA for a general DCA. Only cost centre types and IT
        /// codes are loaded, no tax fields are copied, and Status is carried over. It renders
        /// UpdateGeneralDCA and logs failures under GetEditGeneralDCA.
        /// </summary>
        public ActionResult EditGeneralDCA(int DcaId, int Dcatypeid)
        {
           
             DCAdetails dcaDetails = new DCAdetails();
            var DcaDetail = _accountsBusiness.GetDcabyId(DcaId, Dcatypeid);

            dcaDetails = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCAdetails, DCAdetails>(DcaDetail);

            //select list binding for cctype,it code
            var ccType = _accountsBusiness.GetCCTypes();
            var itCodes = _accountsBusiness.GetITCodes();
            var viewModelList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCTypes>, List<CCTypes>>(ccType);
            var viewITCodes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCodes>, List<ITCodes>>(itCodes);
            try
            {
                AddEditDCA DCADetail = new AddEditDCA();
                DCADetail.CCtypeList = viewModelList;
                DCADetail.ITCodesList = viewITCodes;
                DCADetail.DCACodeID = dcaDetails.BasicDCAInfo.DCAID;
                DCADetail.DCACode = dcaDetails.BasicDCAInfo.DCACode;
                DCADetail.DCAName = dcaDetails.BasicDCAInfo.DCAName;
                DCADetail.CCTypeIDs = dcaDetails.CCTypes;
                DCADetail.ITCodeID = dcaDetails.BasicDCAInfo.ITCodeID;
                DCADetail.status = dcaDetails.BasicDCAInfo.Status;

               
                return View("UpdateGeneralDCA", DCADetail);
            }
            catch (Exception ex)
            {
                _logHelper.LogException(UserMessages.TalvaroUI, "", UserMessages.TalvaroUI, ex, "0", _controller + "GetEditGeneralDCA");
                throw ex;
            }
        }

        #endregion

        #region Verify Sub DCA

        /// <summary>
        /// Returns the default view with no model.
        /// </summary>
        public ActionResult VerifySubDCA()
        {
            return View();
        }

        /// <summary>
        /// Lists the sub-DCAs awaiting verification for the session role, which is passed as text.
        /// An empty result gives the view an empty list.
        /// </summary>
        public ActionResult VerifySubDcaGrid()
        {
            List<SubDCA> subDCAs = new List<SubDCA>();

            string Roleid = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA> subdcaDetails = _accountsBusiness.GetVerificationSubDCA(Roleid);

            if (subdcaDetails.Any())
            {
                subDCAs = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>, List<SubDCA>>(subdcaDetails);

            }
            return View("VerifySubDcaGrid", subDCAs);
        }

        /// <summary>
        /// Builds its view from the posted SubDCA instead of reading it again from the business
        /// layer, so the view shows whatever values the client sent.
        /// </summary>
        public ActionResult VerifySubDcaView(SubDCA sdcaDetails)
        {

            SubDCA subDcaDetails = new SubDCA();
            // After this assignment both variables refer to the same instance, so setting ITCodes
            // below also changes sdcaDetails, which is the model actually passed to the view.
            subDcaDetails = sdcaDetails;
            // The IT code list is loaded only when Status is exactly the string "0". Any other
            // status, including null, renders without it.
            if (subDcaDetails.Status == "0")
            {
                var ccType = _accountsBusiness.GetITCodes();
                var viewModelList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCodes>, List<ITCodes>>(ccType);
                subDcaDetails.ITCodes = viewModelList;
            }

            return View("VerifySubDcaView", sdcaDetails);

        }

        /// <summary>
        /// Stamps the sub-DCA with the session role and sets both Createdby and ModifiedBy to the
        /// session user before mapping it and calling ApproveSubDCA.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveSubDCA(SubDCA apprSubDca)
        {
            string errormessage = null;
            try
            {
                apprSubDca.RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                apprSubDca.Createdby = Session["Createdby"].ToString();
                apprSubDca.ModifiedBy = Session["Createdby"].ToString();

                var appsubDCA = new TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA();
                appsubDCA = Mapper.Map<SubDCA, TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>(apprSubDca);

                errormessage = _accountsBusiness.ApproveSubDCA(appsubDCA);

            }
            catch (Exception exc)
            {
                throw exc;
            }
            return Json(new Response<string>(errormessage), JsonRequestBehavior.AllowGet);
        }

        #endregion

        /// <summary>
        /// Maps the posted budget model straight to the domain entity and saves it. Nothing is
        /// taken from session here, so every field comes from the client.
        /// </summary>
        [HttpPost]
        public JsonResult SaveDCABudget(LanroMex.Models.Budget.DCABudgetDetails assignDCABudget)
        {
            string errormessage = null;
            try
            {
                var dcaBudgetAssigned = new TalvaroLocalApplication.BusinessLayer.DomainEntities.DCABudgetDetails();
                dcaBudgetAssigned = Mapper.Map<LanroMex.Models.Budget.DCABudgetDetails, TalvaroLocalApplication.BusinessLayer.DomainEntities.DCABudgetDetails>(assignDCABudget);

                errormessage = _accountsBusiness.SaveDCAAssignedBudget(dcaBudgetAssigned);

            }
            catch (Exception exc)
            {
                throw exc;
            }
            return Json(new Response<string>(errormessage), JsonRequestBehavior.AllowGet);
        }

        #region VerifyCentralDayBook
        /// <summary>
        /// Returns the default view with no model.
        /// </summary>
        public ActionResult VerifyCentralDayBook()
        {
            return View();
        }



        /// <summary>
        /// Lists central day book entries awaiting verification for the session role, passed as
        /// text. An empty result gives the view an empty list.
        /// </summary>
        public ActionResult VerifyCentralDayBookGrid()
        {
            List<CentralDayBook> cdbDetails = new List<CentralDayBook>();
            string Roleid = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CentralDayBook> cdbDetail = _accountsBusiness.GetVerificationcdbDetails(Roleid);

            if (cdbDetail.Any())
            {
                cdbDetails = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CentralDayBook>, List<CentralDayBook>>(cdbDetail);

            }
            return View("VerifyCentralDayBookGrid", cdbDetails);
        }

        /// <summary>
        /// Entries are looked up by the string rowid and rendered with VerifyCentralDayBookView, a
        /// view name that differs from this action's name.
        /// </summary>
        public ActionResult VerifycdbView(string rowid)
        {
            List<CentralDayBook> cdbDetails = new List<CentralDayBook>();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CentralDayBook> cdbDetail = _accountsBusiness.GetVerificationcdbbyId(rowid);
            if (cdbDetail.Any())
            {
                cdbDetails = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CentralDayBook>, List<CentralDayBook>>(cdbDetail);

            }
            return View("VerifyCentralDayBookView", cdbDetails);

        }
        /// <summary>
        /// Assembles a CentralDayBook from the posted row id, status and remarks, and takes the
        /// creator from session. The day book model holds RoleID as a string, so the session role
        /// is copied as text with no integer parse.
        /// </summary>
        [HttpPost]
        public JsonResult Approvecenrtaldaybook(string Rowid, string appstatus, string Remarks, string Crtdby)
        {
            string errormessage = null;
            try
            {
                var cdbdetails = new CentralDayBook();
                var Roleid = Session["Roleid"].ToString();
                cdbdetails.Rowid = Rowid;
                cdbdetails.Appstatus = appstatus;
                cdbdetails.Remarks = Remarks;
                cdbdetails.Createdby = Session["Createdby"].ToString();
                cdbdetails.RoleID = Session["Roleid"].ToString();
                var cdbdetail = new TalvaroLocalApplication.BusinessLayer.DomainEntities.CentralDayBook();
                cdbdetail = Mapper.Map<CentralDayBook, TalvaroLocalApplication.BusinessLayer.DomainEntities.CentralDayBook>(cdbdetails);

                errormessage = _accountsBusiness.Verifycdb(cdbdetail);

            }
            catch (Exception exc)
            {
                throw exc;
            }
            return Json(new Response<string>(errormessage), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Loads a single returned day book entry by row id and renders it in the
        /// UpdateCentralDayBookView form.
        /// </summary>
        public ActionResult UpdatecdbView(string Rowid)
        {
            CentralDayBook cdbdetails = new CentralDayBook();
            var cdbdetail = _accountsBusiness.GetReturnVerificationcdbId(Rowid);

            cdbdetails = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.CentralDayBook, CentralDayBook>(cdbdetail);

            return View("UpdateCentralDayBookView", cdbdetails);
        }


        /// <summary>
        /// Overwrites the posted Createdby and RoleID with the session values, keeping RoleID as
        /// text. It then maps the entry and saves it through UpdateCentralDaybookData.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateCentralDaybookData(CentralDayBook apprdetails)
        {
            string errormessage = null;
            try
            {
                apprdetails.Createdby = Session["Createdby"].ToString();
                apprdetails.RoleID = Session["Roleid"].ToString();

                var cdbdetail = new TalvaroLocalApplication.BusinessLayer.DomainEntities.CentralDayBook();
                cdbdetail = Mapper.Map<CentralDayBook, TalvaroLocalApplication.BusinessLayer.DomainEntities.CentralDayBook>(apprdetails);

                errormessage = _accountsBusiness.UpdateCentralDaybookData(cdbdetail);

            }
            catch (Exception exc)
            {
                throw exc;
            }
            return Json(new Response<string>(errormessage), JsonRequestBehavior.AllowGet);


        }

        #endregion

        #region Verify Users
        /// <summary>
        /// Returns the default view with no model.
        /// </summary>
        public ActionResult VerifyUsers()
        {
            return View();
        }

        /// <summary>
        /// Unlike the other grids, this one converts the role to an int before the call, so a
        /// missing Roleid becomes 0. It returns a partial view rather than a full view.
        /// </summary>
        public ActionResult VerifyUsersGrid()
        {
            List<Users> userDetails = new List<Users>();

            int Roleid = Convert.ToInt32(Session["Roleid"]);
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Users> userDetail = _accountsBusiness.GetVerificationUsers(Roleid);

            if (userDetail.Any())
            {
                userDetails = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Users>, List<Users>>(userDetail);

            }
            return PartialView("VerifyUsersGrid", userDetails);
        }

        /// <summary>
        /// Loads the user by userid and the Roleid argument. When Status is "0", it adds the role
        /// list and the cost centres for the user's role so the view can offer choices. For any
        /// other status the view gets only the user's stored data.
        /// </summary>
        public ActionResult ViewApproveUserbyid(int userid, int Roleid)
        {
            Users userDetails = new Users();
            var userDetail = _accountsBusiness.ViewApproveUserbyid(userid, Roleid);

            userDetails = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Users, Users>(userDetail);

            if (userDetails.Status == "0")
            {
                var userrole = _accountsBusiness.GetUserRoles();
                var userroless = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRole>, List<UserRole>>(userrole);
                userDetails.UserRoleList = userroless;
                // Picks the cost centres by the role of the user being verified
                // (userDetails.RoleID), not by the session role.
                var costcenter = _accountsBusiness.GetUserCC(userDetails.RoleID);
                var viewModelList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<CostCenter>>(costcenter);
                userDetails.UserCCList = viewModelList;
                // Appends each cost centre already selected for the user, copying only its code
                // and name. This puts it in UserCCList alongside the centres returned for the
                // role.
                foreach (var c in userDetails.SelectedCCDetails)
                {
                    userDetails.UserCCList.Add(new CostCenter { CC_Code = c.CC_Code, CC_Name = c.CC_Name });
                }
            }

            return View("ViewApproveUserbyid", userDetails);

        }

        /// <summary>
        /// Sets Createdby from session and puts the session role into VerificationRoleID, leaving
        /// the user's posted RoleID untouched. It then maps the user and returns the ApproveUser
        /// message as JSON.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveUser(Users apprUsers)
        {
            string errormessage = null;
            try
            {
                apprUsers.Createdby = Session["Createdby"].ToString();
                apprUsers.VerificationRoleID = Convert.ToInt32(Session["Roleid"]);
                var appUser = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Users();
                appUser = Mapper.Map<Users, TalvaroLocalApplication.BusinessLayer.DomainEntities.Users>(apprUsers);
                errormessage = _accountsBusiness.ApproveUser(appUser);

            }
            catch (Exception exc)
            {
                throw exc;
            }
            return Json(new Response<string>(errormessage), JsonRequestBehavior.AllowGet);
        }
        #endregion


        #region Unsecured Loan Verification



        /// <summary>
        /// Returns the default view with no model.
        /// </summary>
        public ActionResult VerifyUnsecuredLoanExisting()
        {
            return View();
        }

        /// <summary>
        /// Lists unsecured loans for the session role with the fixed kind "Existing". This is the
        /// same business call as the return grid, differing only in that literal.
        /// </summary>
        public ActionResult VerifyUnsecuredLoanExistingGrid()
        {
            List<UnSecuredLoan> usecuredLoan = new List<UnSecuredLoan>();

            string Roleid = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan> usecuredloanDetails = _accountsBusiness.GetVerificationUnsecuredLoans(Roleid, "Existing");

            if (usecuredloanDetails.Any())
            {
                usecuredLoan = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan>, List<UnSecuredLoan>>(usecuredloanDetails);

            }
            return View("VerifyUnsecuredLoanExistingGrid", usecuredLoan);
        }

        /// <summary>
        /// Returns the default view with no model.
        /// </summary>
        public ActionResult VerifyUnsecuredLoanReturn()
        {
            return View();
        }

        /// <summary>
        /// Same as the existing-loan grid, but passes "Return" so the business layer lists the
        /// other kind of loan, and renders VerifyUnsecuredLoanReturnGrid.
        /// </summary>
        public ActionResult VerifyUnsecuredLoanReturnGrid()
        {
            List<UnSecuredLoan> usecuredLoan = new List<UnSecuredLoan>();

            string Roleid = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan> usecuredloanDetails = _accountsBusiness.GetVerificationUnsecuredLoans(Roleid, "Return");

            if (usecuredloanDetails.Any())
            {
                usecuredLoan = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan>, List<UnSecuredLoan>>(usecuredloanDetails);

            }
            return View("VerifyUnsecuredLoanReturnGrid",usecuredLoan);
        }

        #endregion


        #region Verify Journal Voucher

        /// <summary>
        /// Returns the default view with no model and makes no business-layer call.
        /// </summary>
        public ActionResult VerifyJournalVoucher()
        {
            return View();
        }
        #endregion


    }
}
