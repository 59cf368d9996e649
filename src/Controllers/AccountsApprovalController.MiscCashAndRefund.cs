/*
 * Serves the approval screens for miscellaneous receipts, general payables by cash, cost-centre
 * cash transfers and refunds, and every section follows the same pattern. A grid action reads the
 * role id from session, asks _accountsBusiness for the pending records and maps them with
 * AutoMapper into view models. A view action loads the rows for one reference. An update view maps
 * one record and fills its dropdown lists, some from the business layer and some fixed in code.
 * POST actions copy session identity onto the posted model, map it back to a domain entity, and
 * return the business layer's string result as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using LanroMex.Models;
using LanroMex.Models.Accounts;
using AutoMapper;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace LanroMex.Controllers
{
    public partial class AccountsApprovalController : Controller
    {
        #region VerifyMiscrecipt
        /// <summary>
        /// Lists the pending miscellaneous receipts for the current user's role. The role id string
        /// is passed unchanged to GetVerificationMiscDetails, which decides which rows that role
        /// may verify.
        /// </summary>
        public ActionResult VerifyMiscGrid()
        {


            // Starts empty so that the view gets an empty list, not null, when the business layer
            // returns no rows.
            List<MiscDetails> gegrliststor = new List<MiscDetails>();


            string roleid;
            // The Session indexer gives null for a missing key, so ToString throws here if Roleid
            // was never stored, before any lookup runs.
            roleid = this.Session["Roleid"].ToString();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MiscDetails> GeneralEntryList = _accountsBusiness.GetVerificationMiscDetails(roleid);
            // Mapping runs only when rows exist. Otherwise the empty list from above goes to the
            // view.
            if (GeneralEntryList.Any())
            {
                gegrliststor = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MiscDetails>, List<LanroMex.Models.Accounts.MiscDetails>>(GeneralEntryList);

            }


            return View("VerifyMiscGrid", gegrliststor);
        }

        /// <summary>
        /// Shows every detail row for one miscellaneous receipt, looked up by its transaction
        /// reference. It uses the same empty-list fallback as the grid.
        /// </summary>
        public ActionResult VerifyMiscView(string TranRefno)
        {
            List<MiscDetails> gegrliststor = new List<MiscDetails>();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MiscDetails> GeneralEntryList = _accountsBusiness.GetVerificationmiscbyId(TranRefno);

            if (GeneralEntryList.Any())
            {
                gegrliststor = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MiscDetails>, List<LanroMex.Models.Accounts.MiscDetails>>(GeneralEntryList);

            }

            return View("VerifyMiscView", gegrliststor);
        }

        #region UPDATE Vmiscreceipt
        /// <summary>
        /// Builds the edit form for one receipt. It maps the domain entity, then fills each
        /// dropdown list on the mapped model before the view renders it. Lists that depend on an
        /// earlier choice, such as DCA, sub-DCA, sub-client and deduction cost centre, start with
        /// only a "Please Select" entry whose id is 0 or "0".
        /// </summary>
        public ActionResult UpdateMiscView(string TranRefno)
        {
            Miscellaneous gege = new Miscellaneous();

            // Unlike the verify view, this lookup returns a single Miscellaneous entity, not a
            // list. The mapped result replaces the empty model created above.
            TalvaroLocalApplication.BusinessLayer.DomainEntities.Miscellaneous GeneralEntry = _accountsBusiness.GetReturnVerificationmiscbyId(TranRefno);


            gege = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Miscellaneous, LanroMex.Models.Accounts.Miscellaneous>(GeneralEntry);

            //Misc_IntrestTypes
            gege.MiscIntrestTypesList = new List<Misc_IntrestTypes>()
            {
                new Misc_IntrestTypes{Type="Intrest From Clients",Type_Desc="Intrest From Clients"},
                new Misc_IntrestTypes {Type="Intrest From Others",Type_Desc="Intrest From Others"}
            };



            // Cost centres come from the same cash-payment lookup that UpdateRefundView uses.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CashpaymentCostCenter> CostCenterList = _accountsBusiness.GetCashCostCenter();
            List<LanroMex.Models.CashpaymentCostCenter>
            CostCenters = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CashpaymentCostCenter>, List<LanroMex.Models.CashpaymentCostCenter>>(CostCenterList);

            gege.MiscCcCodesList = CostCenters;

            // A single placeholder, so nothing can be picked until the view loads real DCAs.
            gege.MiscDcaCodesList = new List<DCA>()
            {
                new DCA{DCAID=0,DCACode="Please Select"}
            };


            gege.MiscSdcaCodesList = new List<SubDCA>()
            {
                new SubDCA{SubDCAID=0,SubDCACode="Please Select"}
            };


            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MiscClient> ClientList = _accountsBusiness.GetAllMiscClient();
            List<LanroMex.Models.MiscClient>
            clientlist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MiscClient>, List<LanroMex.Models.MiscClient>>(ClientList);

            gege.Clientlist = clientlist;


            gege.Subclientlist = new List<MiscSubClient>()
            {
                new MiscSubClient{SubClientCode="0",SubClientName="Please Select"}
            };


            // This assignment replaces the sub-DCA list set a few lines above. The view therefore
            // receives the placeholder with SubDCAIDSTR filled and SubDCACode left unset.
            gege.MiscSdcaCodesList = new List<SubDCA>()
            {
                new SubDCA{SubDCAID=0,SubDCAIDSTR="Please Select"}
            };


            gege.MiscDedCcCodesList = new List<MiscDedCC>()
            {
                new MiscDedCC{CC_Id="0",CC_Code="Please Select"}
            };

            // The bank list is loaded in full from Getbanks and mapped straight onto the model.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails> Banks = _accountsBusiness.Getbanks();
            List<LanroMex.Models.BankDetails>
            banklist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(Banks);
            gege.MiscBanksList = banklist;



            // Payment modes are fixed here. Each Mode equals its Mode_Desc, so the value posted
            // back is the same text the user sees.
            gege.MiscPayModeList = new List<Pay_Mode>()
            { 
                new Pay_Mode {Mode="Cheque",Mode_Desc="Cheque"},
                new Pay_Mode{Mode="RTGS/E-Trans",Mode_Desc="RTGS/E-Trans"},
                new Pay_Mode{Mode="DD",Mode_Desc="DD"}
            };




            return View("UpdateMiscView", gege);

        }

        #endregion

        /// <summary>
        /// Records the verification decision for a miscellaneous receipt. The identity fields are
        /// overwritten from session, so whatever the client posts for Createdby or RoleID is
        /// ignored.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveMisc(MiscDetails apprmisc)
        {
            string save = null;
            try
            {
                apprmisc.Createdby= this.Session["Createdby"].ToString();
                // Convert.ToInt32 throws a FormatException if the stored role id is not numeric,
                // and that error reaches the catch below.
                apprmisc.RoleID = Convert.ToInt32(this.Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.MiscDetails nt = new TalvaroLocalApplication.BusinessLayer.DomainEntities.MiscDetails();
                nt = Mapper.Map<LanroMex.Models.Accounts.MiscDetails, TalvaroLocalApplication.BusinessLayer.DomainEntities.MiscDetails>(apprmisc);

                // The string VerifyMisc returns is sent to the client unchanged as the Message
                // field.
                save = _accountsBusiness.VerifyMisc(nt);
            }
            catch (Exception ex)
            {
                // Any failure in the session reads, the mapping or the business call is thrown
                // again, so the client gets an error response instead of a JSON message.
                throw ex;
            }
            return Json(new { Message = save }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves edits to a miscellaneous receipt. It sets CreatedBy and RoleID from session in the
        /// same way as ApproveMisc, then hands the mapped entity to updatemisc.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateMisc(Miscellaneous apprdeposit)
        {
            string Save = null;


            try
            {
                apprdeposit.CreatedBy = this.Session["Createdby"].ToString();
        apprdeposit.RoleID = Convert.ToInt32(this.Session["Roleid"].ToString());

                TalvaroLocalApplication.BusinessLayer.DomainEntities.Miscellaneous newdeposit = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Miscellaneous();
                newdeposit = Mapper.Map<LanroMex.Models.Accounts.Miscellaneous, TalvaroLocalApplication.BusinessLayer.DomainEntities.Miscellaneous>(apprdeposit);

                Save = _accountsBusiness.updatemisc(newdeposit);
            }
            catch (Exception ex)
            {

                throw ex;

            }

            return Json(new { Message = Save }, JsonRequestBehavior.AllowGet);
    
        }
        #endregion

        #region GeneralPayablebyCash

        /// <summary>
        /// Prepares the filter page for general payables by cash: year and month pickers, the cost
        /// centres the role may verify, and an empty account-head list.
        /// </summary>
        public ActionResult VerifyGeneralPayablebyCash()
        {
            GeneralPayablebyCash gege = new GeneralPayablebyCash();
          
            string roleid = this.Session["Roleid"].ToString();


          


            List<Years> YearsList = new List<Years>();

            int CurrentYear = (DateTime.Now).Year;
            // The loop adds 1 through 5 to this base, so for a current year N the list holds N-4,
            // N-3, N-2, N-1 and N, in ascending order, and never a future year.
            int PreviousYear = (DateTime.Now).Year - 5;

            for (int i = 1; i <= 5; i++)
            {
                int YearNo = PreviousYear + i;
                Years YearList = new Years();
                YearList.Year = YearNo.ToString();
                YearList.YearValue = YearNo.ToString();
                YearsList.Add(YearList);
            }

            int Currentmonth = (DateTime.Now).Month;

            gege.yearlst = YearsList;

            List<Month> Monthslist = new List<Month>();

            // MonthNames follows the current thread culture and has thirteen entries. For
            // twelve-month calendars the last one is an empty string.
            var monthArray = System.Globalization.DateTimeFormatInfo.CurrentInfo.MonthNames;
            for (int i = 0; i < monthArray.Length; i++)
            {
                Month mnthlist = new Month();
                int monthnum = i + 1;
                // This check drops the empty thirteenth name, leaving twelve Month items that
                // carry only the name, with no number.
                if (monthArray[i] != "" && monthArray[i] != null)
                {

                    mnthlist.name = monthArray[i].ToString();
                    Monthslist.Add(mnthlist);
                }
            }
            gege.monthlst = Monthslist;


            // Cost centres are filtered by role, unlike the unfiltered cash cost-centre list used
            // in UpdateMiscView and UpdateRefundView.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.VerifyCostCenter> CostCenterList = _accountsBusiness.GetVerifyCostCenter(roleid);
            List<LanroMex.Models.Accounts.VerifyCostCenter>
            VerifyCostCenter = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.VerifyCostCenter>, List<LanroMex.Models.Accounts.VerifyCostCenter>>(CostCenterList);

            gege.VerifyCostCenter = VerifyCostCenter;
            // Starts with only a placeholder. Real account heads are fetched through
            // GetAllCashDCAs once a cost centre is chosen.
            gege.VerifyAccountHead = new List<VerifyAccountHead>()
            {
                new VerifyAccountHead{DCACode="0",DCAName="Please Select"}
            };

            


            return View(gege);


        }

          /// <summary>
          /// Returns the account heads (DCAs) for the chosen cost centre, filtered by the session
          /// role. The view calls it by POST and uses the result to refill the account-head list.
          /// </summary>
          [HttpPost]
        public JsonResult GetAllCashDCAs(String cc)
        {
            string roleid = this.Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.VerifyAccountHead> verifydcalist = _accountsBusiness.GetAllCashDCAs(cc,roleid);
            List<LanroMex.Models.Accounts.VerifyAccountHead> verifydcas = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.VerifyAccountHead>, List<LanroMex.Models.Accounts.VerifyAccountHead>>(verifydcalist);
            return Json(verifydcas);
        }


        /// <summary>
        /// Loads the first grid of pending cash payables for the role without any cc, dca, month or
        /// year filter, and renders the same grid view as the filtered action below.
        /// </summary>
        public ActionResult GetVerificationGeneralpayablebycashDetailsFirst()
        {
            List<GeneralPayablebyCashDetails> gegrliststor = new List<GeneralPayablebyCashDetails>();
            string roleid;
            roleid = this.Session["Roleid"].ToString();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCashDetails> GeneralEntryList = _accountsBusiness.GetVerificationGeneralpayablebycashDetailsFirst(roleid);
            if (GeneralEntryList.Any())
            {
                gegrliststor = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCashDetails>, List<LanroMex.Models.Accounts.GeneralPayablebyCashDetails>>(GeneralEntryList);

            }
            return View("VerifyGeneralpayablebycashGrid", gegrliststor);




        }

        /// <summary>
        /// Filtered version of the grid. It passes the role plus the cost centre, DCA, month name
        /// and year text from the filter page to the business layer, in that order.
        /// </summary>
        public ActionResult VerifyGeneralpayablebycashGrid(string cc,string dca, string month, string year)
        {


            List<GeneralPayablebyCashDetails> gegrliststor = new List<GeneralPayablebyCashDetails>();


            string roleid;
            roleid = this.Session["Roleid"].ToString();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCashDetails> GeneralEntryList = _accountsBusiness.GetVerificationGeneralpayablebycashDetails(roleid,cc,dca, month, year);
            if (GeneralEntryList.Any())
            {
                gegrliststor = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCashDetails>, List<LanroMex.Models.Accounts.GeneralPayablebyCashDetails>>(GeneralEntryList);

            }


            return View("VerifyGeneralpayablebycashGrid", gegrliststor);
        }
        /// <summary>
        /// Shows the detail rows for one cash payable, keyed by its bank transaction id.
        /// </summary>
        public ActionResult VerifyGeneralpayablebycashView(string BankTranid)
        {
            List<GeneralPayablebyCashDetails> gegrliststor = new List<GeneralPayablebyCashDetails>();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCashDetails> GeneralEntryList = _accountsBusiness.GetVerificationgeneralpayablebycashbyId(BankTranid);

            if (GeneralEntryList.Any())
            {
                gegrliststor = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCashDetails>, List<LanroMex.Models.Accounts.GeneralPayablebyCashDetails>>(GeneralEntryList);

            }

            return View("VerifyGeneralpayablebycashView", gegrliststor);
        }


        #region UPDATE General Payable by Cash
        /// <summary>
        /// Loads one cash payable by voucher id for editing. It adds a fixed two-entry
        /// transaction-mode list: id "1" is Self Debit and id "2" is Debit From Other CC.
        /// </summary>
        public ActionResult UpdateGeneralpayablebycashView(String VoucherID)
        {
            GeneralPayablebyCash gege = new GeneralPayablebyCash();

            TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCash GeneralEntry = _accountsBusiness.GetUpdategeneralpayablebycashbyId(VoucherID);

             // The mapped entity replaces the empty model created above, and the transaction-mode
             // list is then set on that mapped object.
             gege = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCash, LanroMex.Models.Accounts.GeneralPayablebyCash>(GeneralEntry);



//GICash_TransactionMode
            gege.GICashTransactionmode = new List<GICash_TransactionMode>()
            {
               new GICash_TransactionMode{GICashPaymentModeid="1",GICashPaymentModeName="Self Debit"},
                new GICash_TransactionMode {GICashPaymentModeid="2",GICashPaymentModeName="Debit From Other CC"}
            };

          
            return View("UpdateGeneralpayablebycashView", gege);

        }
    #endregion

        /// <summary>
        /// Records the verification decision for a cash payable. UID, Createdby and RoleID all come
        /// from session, so each of these three keys must be present.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveGeneralpayablebycash(GeneralPayablebyCashDetails apprgeneral)
        {
            string save = null;
            try
            {
                apprgeneral.UID = Convert.ToInt32(this.Session["UID"].ToString());
                apprgeneral.Createdby = this.Session["Createdby"].ToString();
                apprgeneral.RoleID = Convert.ToInt32(this.Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCashDetails nt = new TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCashDetails();
                nt = Mapper.Map<LanroMex.Models.Accounts.GeneralPayablebyCashDetails, TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCashDetails>(apprgeneral);

                save = _accountsBusiness.VerifyGeneralPayablebycash(nt);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Message = save }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves edits to a cash payable. Only UID is taken from session here; every other field
        /// keeps the value that was posted.
        /// </summary>
        [HttpPost]
        public JsonResult NewUpdateGeneralCashPaymentDetails(GeneralPayablebyCash apprdeposit)
        {
            // Starts as an empty string rather than null, so the JSON Message field holds an empty
            // string if the business call never assigns it.
            string Save = "";
            try
            {
                apprdeposit.UID = Convert.ToInt32(this.Session["UID"].ToString());


                TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCash newdeposit = new TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCash();
                newdeposit = Mapper.Map<LanroMex.Models.Accounts.GeneralPayablebyCash, TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCash>(apprdeposit);
                Save = _accountsBusiness.SaveUpdateGeneralCashPaymentDetails(newdeposit);
            }
            catch (Exception ex)
            {

                throw ex;

            }

            return Json(new { Message = Save }, JsonRequestBehavior.AllowGet);





        }
        #endregion


        #region CCCASH TRANSFER
        /// <summary>
        /// Renders the cash-transfer verification page with no model; the grid is loaded
        /// separately.
        /// </summary>
        public ActionResult VerifyCCCashTransfer()
        {
            return View();
        }

        /// <summary>
        /// Lists the pending cost-centre cash transfers that the session role may verify.
        /// </summary>
        public ActionResult VerifyCCCashTransferGrid()
        {


            List<CCCashTransferDetails> gegrliststor = new List<CCCashTransferDetails>();


            string roleid;
            roleid = this.Session["Roleid"].ToString();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCCashTransferDetails> GeneralEntryList = _accountsBusiness.GetVerificationCCcashtransferDetails(roleid);
            if (GeneralEntryList.Any())
            {
                gegrliststor = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCCashTransferDetails>, List<LanroMex.Models.Accounts.CCCashTransferDetails>>(GeneralEntryList);

            }


            return View("VerifyCCCashTransferGrid", gegrliststor);
        }

        /// <summary>
        /// Shows the rows for one cash transfer, looked up by voucher id.
        /// </summary>
        public ActionResult VerifycccashtransferView(string voucherid)
        {
            List<CCCashTransferDetails> gegrliststor = new List<CCCashTransferDetails>();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCCashTransferDetails> GeneralEntryList = _accountsBusiness.GetVerificationcccashtransferbyId(voucherid);

            if (GeneralEntryList.Any())
            {
                gegrliststor = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCCashTransferDetails>, List<LanroMex.Models.Accounts.CCCashTransferDetails>>(GeneralEntryList);

            }

            return View("VerifycccashtransferView", gegrliststor);
        }
        #region UPDATE Vcccashtransfer
        /// <summary>
        /// Loads one cash transfer for editing. The target cost-centre list is built from the
        /// session's own cost centre, so that key must be set as well as the role keys.
        /// </summary>
        public ActionResult UpdatecccashtransferView(string VoucherID)
        {
            CCCashTransfer gege = new CCCashTransfer();

            TalvaroLocalApplication.BusinessLayer.DomainEntities.CCCashTransfer GeneralEntry = _accountsBusiness.GetUpdationcccashtransferbyId(VoucherID);


            gege = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCCashTransfer, LanroMex.Models.Accounts.CCCashTransfer>(GeneralEntry);

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CashtransferCostCenter> CostCenterList = _accountsBusiness.GetCashtransferCostCenter(this.Session["SessionCostCenter"].ToString());
            List<LanroMex.Models.CashtransferCostCenter>
            CostCenters = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CashtransferCostCenter>, List<LanroMex.Models.CashtransferCostCenter>>(CostCenterList);
            gege.CashtransferCostCenter = CostCenters;


                     // The view gets the mapped transfer with its CashtransferCostCenter list
                     // attached.
                     return View("UpdatecccashtransferView", gege);

        }
        #endregion
        //Approve

        [HttpPost]
        public JsonResult ApproveCCCashTransfer(string Voucherno, string Appstatus, string AppRemarks, string Crtdby, Int32 RId)
        {
            // Builds the approval model from the voucher number, status and remarks, and takes the
            // user fields from session.
            string save = null;
            try
            {
                CCCashTransferDetails appr = new CCCashTransferDetails();
                appr.Voucherno = Voucherno;
                appr.Approvalstatus = Appstatus;
                appr.ApprovalRemarks = AppRemarks;
                // Createdby, RoleID and UID are read from session here, not from the request
                // parameters.
                appr.Createdby = this.Session["Createdby"].ToString();
                appr.RoleID = Convert.ToInt32(this.Session["Roleid"].ToString());
                appr.UID = Convert.ToInt32(this.Session["UID"].ToString());

                TalvaroLocalApplication.BusinessLayer.DomainEntities.CCCashTransferDetails nt = new TalvaroLocalApplication.BusinessLayer.DomainEntities.CCCashTransferDetails();
                nt = Mapper.Map<LanroMex.Models.Accounts.CCCashTransferDetails, TalvaroLocalApplication.BusinessLayer.DomainEntities.CCCashTransferDetails>(appr);

                // VerifyCCCashTransfer gets the mapped entity, and its string result becomes the
                // JSON Message.
                save = _accountsBusiness.VerifyCCCashTransfer(nt);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Message = save }, JsonRequestBehavior.AllowGet);
        }






        //Update
        [HttpPost]
        public JsonResult UpdateCCCashTransfer(CCCashTransfer apprgeneral)
        {
            // Saves edits to a cash transfer. UID, Createdby and RoleID are taken from session
            // before mapping, as in ApproveGeneralpayablebycash.
            string Save = "";
            try
            {
                apprgeneral.UID = Convert.ToInt32(this.Session["UID"].ToString());
                apprgeneral.Createdby = this.Session["Createdby"].ToString();
                apprgeneral.RoleID = Convert.ToInt32(this.Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.CCCashTransfer newdeposit = new TalvaroLocalApplication.BusinessLayer.DomainEntities.CCCashTransfer();
                newdeposit = Mapper.Map<LanroMex.Models.Accounts.CCCashTransfer, TalvaroLocalApplication.BusinessLayer.DomainEntities.CCCashTransfer>(apprgeneral);
                Save = _accountsBusiness.SaveUpdatecccashtransferDetails(newdeposit);
            }
            catch (Exception ex)
            {

                throw ex;

            }

            return Json(new { Message = Save }, JsonRequestBehavior.AllowGet);

        
        }
        #endregion CCCASH TRANSFER

        #region REFUND
        /// <summary>
        /// Renders the refund verification page with no model; the grid is loaded separately.
        /// </summary>
        public ActionResult VerifyRefund()
        {
            return View();
        }

        /// <summary>
        /// Lists the pending refunds that the session role may verify.
        /// </summary>
        public ActionResult VerifyRefundGrid()
        {


            List<RefundDetails> gegrliststor = new List<RefundDetails>();


            string roleid;
            roleid = this.Session["Roleid"].ToString();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.RefundDetails> GeneralEntryList = _accountsBusiness.GetVerificationRefundDetails(roleid);
            if (GeneralEntryList.Any())
            {
                gegrliststor = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.RefundDetails>, List<LanroMex.Models.Accounts.RefundDetails>>(GeneralEntryList);

            }


            return View("VerifyRefundGrid", gegrliststor);
        }

        /// <summary>
        /// Shows the rows for one refund, looked up by its refund number.
        /// </summary>
        public ActionResult VerifyRefundView(string Refno)
        {
            List<RefundDetails> gegrliststor = new List<RefundDetails>();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.RefundDetails> GeneralEntryList = _accountsBusiness.GetVerificationrefundbyId(Refno);

            if (GeneralEntryList.Any())
            {
                gegrliststor = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.RefundDetails>, List<LanroMex.Models.Accounts.RefundDetails>>(GeneralEntryList);

            }

            return View("VerifyRefundView", gegrliststor);
        }
        #region UPDATE 
        /// <summary>
        /// Loads one refund for editing and fills its dropdown lists. Cost centres and banks come
        /// from the business layer; categories, types, sub-DCAs and pay modes are fixed here.
        /// </summary>
        public ActionResult UpdateRefundView(string Refno)
        {
            Refund  gege = new Refund();

            TalvaroLocalApplication.BusinessLayer.DomainEntities.Refund GeneralEntry = _accountsBusiness.GetReturnVerificationrefundbyId(Refno);

            gege = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Refund, LanroMex.Models.Accounts.Refund>(GeneralEntry);


            // Two payment categories: id "1" is Refunds and id "2" is Other Refunds.
            gege.RefundPaymentCategory = new List<Refund_PaymentCategory>()
             {
                 new Refund_PaymentCategory{PaymentCatId="1",PaymentCatName="Refunds"},
                 new Refund_PaymentCategory{PaymentCatId="2",PaymentCatName="Other Refunds"}
             };



            // Only one refund type is offered, with id "2" and the name SD.
            gege.RefundTypes = new List<Refund_Type>()
            { 
                new Refund_Type{Type_Id="2",Type_Name="SD"}
            };

            gege.RefundSdcaCodesList = new List<SubDCA>()
            {
                new SubDCA{SubDCAID=0,SubDCAIDSTR="Please Select"}
            };
            
           

            // Unlike the miscellaneous receipt modes, this list offers Cash instead of Cheque.
            // Each Mode equals its Mode_Desc.
            gege.RefundPayModeList = new List<Refund_PayMode>()
            { 
                new Refund_PayMode {Mode="Cash",Mode_Desc="Cash"},
                new Refund_PayMode{Mode="RTGS/E-Trans",Mode_Desc="RTGS/E-Trans"},
                new Refund_PayMode{Mode="DD",Mode_Desc="DD"}
            };

            // Same unfiltered cash cost-centre lookup that UpdateMiscView uses.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CashpaymentCostCenter> CostCenterList = _accountsBusiness.GetCashCostCenter();
            List<LanroMex.Models.CashpaymentCostCenter>
            CostCenters = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CashpaymentCostCenter>, List<LanroMex.Models.CashpaymentCostCenter>>(CostCenterList);

            gege.RefundCcCodesList = CostCenters;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails> Banks = _accountsBusiness.Getbanks();
            List<LanroMex.Models.BankDetails>
            banklist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(Banks);
            gege.RefundBanksList = banklist;     


            return View("UpdateRefundView", gege);

        }

        #endregion UPDATE

        /// <summary>
        /// Records the verification decision for a refund. Createdby and RoleID are set from
        /// session on the posted model before it is mapped.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveRefund(RefundDetails Refno)
        {
            string save = null;
            try
            {
                Refno.Createdby = this.Session["Createdby"].ToString();
                Refno.RoleID = Convert.ToInt32(this.Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.RefundDetails nt = new TalvaroLocalApplication.BusinessLayer.DomainEntities.RefundDetails();
                nt = Mapper.Map<LanroMex.Models.Accounts.RefundDetails, TalvaroLocalApplication.BusinessLayer.DomainEntities.RefundDetails>(Refno);

                // The VerifyRefund result is sent back as the Message field of the JSON object.
                save = _accountsBusiness.VerifyRefund(nt);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Message = save }, JsonRequestBehavior.AllowGet);
        }
        #endregion VerifyRefund
    }
}
