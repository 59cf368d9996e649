/*
 * Serves the verification and approval screens for journal vouchers, term loan agencies, term
 * loans, term loan payments and general payment invoices, and every section follows the same
 * pattern. Grid actions read the role id from session, ask _accountsBusiness for the records
 * pending for that role, and map the domain entities to view models with AutoMapper. View actions
 * load one record the same way, by its number or id. POST actions take a posted model or loose
 * form fields, stamp the creator and role from session, map back to a domain entity and return the
 * business layer's string result as JSON. Each write action needs both Roleid and Createdby in
 * session, and each grid action needs Roleid.
 */
namespace LanroMex.Controllers
{
    #region NameSpaces

    using TalvaroLocalApplication.BusinessLayer;
    using TalvaroLocalApplication.BusinessLayer.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using AutoMapper;
    using LanroMex.Models;
    using LanroMex.Models.Accounts;


    #endregion NameSpaces

    public partial class AccountsApprovalController : Controller
    {
        #region Properties

        private static readonly string _controller = "Accounts Controller ";

        #endregion Properties

        #region JV Verification

        /// <summary>
        /// Lists the vouchers waiting for verification by the current user's role; the role id is
        /// passed on as a string, and a missing Roleid session entry makes ToString throw
        /// NullReferenceException.
        /// </summary>
        public ActionResult VerifyJournalVoucherGrid()
        {
            List<JournalVoucherCreation> VerifyJVList = new List<JournalVoucherCreation>();
            string Roleid = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.JournalVoucherCreation> JVlist = _accountsBusiness.GetVerificationJV(Roleid);
            // With nothing pending, the view gets the empty list created above; a null result from
            // the business layer would make Any throw ArgumentNullException instead.
            if (JVlist.Any()) //pending list
            {
                VerifyJVList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.JournalVoucherCreation>, List<JournalVoucherCreation>>(JVlist);
            }
            return View("VerifyJournalVoucherGrid", VerifyJVList);
        }

        /// <summary>
        /// Loads one voucher by its transaction number for the verification form; only TranNo is
        /// passed, with no session lookup.
        /// </summary>
        public ActionResult VerifyJournalVoucherView(string TranNo)
        {
            JournalVoucherCreation viewJVList = new JournalVoucherCreation();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.JournalVoucherCreation JVlist = _accountsBusiness.GetVerificationJVbyNo(TranNo);
            viewJVList = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.JournalVoucherCreation, JournalVoucherCreation>(JVlist);
            return View("VerifyJournalVoucherView", viewJVList);
        }
       

        /// <summary>
        /// Returns the ledger lines of one voucher as a JSON array; Json without AllowGet is enough
        /// because the attribute restricts the action to POST.
        /// </summary>
        [HttpPost]
        public JsonResult GetJVledgerDetailsbyTranno(string TranNo)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.JournalVoucherCreation> ApproveledgerGridj = _accountsBusiness.GetJVledgerDetailsbyTranno(TranNo);
            List<JournalVoucherCreation> JVList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.JournalVoucherCreation>, List<JournalVoucherCreation>>(ApproveledgerGridj);

            return Json(JVList);
        }

        [HttpPost]
        public JsonResult ApproveJV(JournalVoucherCreation apprjv)
        {
            string responsedata = null;
            // The catch only rethrows, so any failure in the session reads, conversion, mapping or
            // business call escapes the action and the client gets an error response instead of a
            // responsedata payload.
            try
            {
                // The session values overwrite whatever creator and role the client posted; they
                // are set before Map so they travel with the model into the domain entity.
                apprjv.CreatedBy = Session["Createdby"].ToString();
                // A missing key throws NullReferenceException and non-numeric text throws
                // FormatException; for example "3" becomes 3.
                apprjv.Roleid = Convert.ToInt32(Session["Roleid"].ToString());

                TalvaroLocalApplication.BusinessLayer.DomainEntities.JournalVoucherCreation JV = new TalvaroLocalApplication.BusinessLayer.DomainEntities.JournalVoucherCreation();
                JV = Mapper.Map<LanroMex.Models.Accounts.JournalVoucherCreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.JournalVoucherCreation>(apprjv);
                responsedata = _accountsBusiness.ApproveJV(JV);                
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // The anonymous object serializes as {"responsedata": ...}, so the page reads the
            // business layer's message from that property, and a null result appears as null.
            return Json(new { responsedata }, JsonRequestBehavior.AllowGet);          
        }

        /// <summary>
        /// Saves changes to a voucher using the same session stamping and mapping as ApproveJV,
        /// then passes the entity to Saveupdatejournal.
        /// </summary>
        [HttpPost]
        public JsonResult Saveupdatejournal(JournalVoucherCreation Journal)
        {
            string responsedata = null;
            try
            {
                // Convert.ToInt32 on the raw session object yields 0 when Roleid is absent rather
                // than throwing, unlike ApproveJV; the Createdby read on the next line still
                // throws when that key is missing.
                Journal.Roleid = Convert.ToInt32(Session["Roleid"]);
                Journal.CreatedBy = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.JournalVoucherCreation JV = new TalvaroLocalApplication.BusinessLayer.DomainEntities.JournalVoucherCreation();
                JV = Mapper.Map<LanroMex.Models.Accounts.JournalVoucherCreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.JournalVoucherCreation>(Journal);
                responsedata = _accountsBusiness.Saveupdatejournal(JV);

            }
            catch (Exception ex)
            {

                throw ex;

            }
            return Json(new { responsedata }, JsonRequestBehavior.AllowGet);

        }

        #endregion JV Verification

        #region TLAgency
        /// <summary>
        /// Returns only the host page; the pending agency grid comes from VerifyTermLoanAgencyGrid.
        /// </summary>
        public ActionResult VerifyTermLoanAgency()
        {
            return View();
        }

        public ActionResult VerifyTermLoanAgencyGrid()
        {
            List<AddTermLoan> VerifyTLAgencyList = new List<AddTermLoan>();
            string Roleid = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan> TLAgencyistList = _accountsBusiness.GetApprovalTLAgency(Roleid);
            if (TLAgencyistList.Any()) //pending list
            {
                VerifyTLAgencyList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan>, List<AddTermLoan>>(TLAgencyistList);
            }
            // PartialView renders without the layout, so this grid can be embedded in another
            // page, whereas the voucher grid renders as a full view.
            return PartialView("VerifyTermLoanAgencyGrid", VerifyTLAgencyList);
        }

        /// <summary>
        /// The id string goes to the business layer unchanged and the mapped agency fills the
        /// VerifyTermLoanAgencyView form.
        /// </summary>
        public ActionResult ViewApproveTLAgencyCodebyid(string id)
        {
            AddTermLoan approveTLAgency = new AddTermLoan();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan GetTLAgencyEntity = _accountsBusiness.GetApproveTLAgencyCodebyid(id);
            approveTLAgency = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan, AddTermLoan>(GetTLAgencyEntity);
            return View("VerifyTermLoanAgencyView", approveTLAgency);
        }

        [HttpPost]
        public JsonResult ApproveTLAgency(AddTermLoan apprtlagency)
        {
            string responsedata = null;
            try
            {
                // This model names its stamps Createdby and RoleId, which differs from the voucher
                // model's CreatedBy and Roleid, so each section must set its own model's members.
                apprtlagency.Createdby = Session["Createdby"].ToString();
                apprtlagency.RoleId = Convert.ToInt32(Session["Roleid"].ToString());

                TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan tl = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan();
                tl = Mapper.Map<LanroMex.Models.AddTermLoan, TalvaroLocalApplication.BusinessLayer.DomainEntities.AddTermLoan>(apprtlagency);
                responsedata = _accountsBusiness.ApproveTLAgency(tl);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { responsedata }, JsonRequestBehavior.AllowGet);
        }

        #endregion TLAgency
        #region  TLCreation
        public ActionResult VerifyTermLoan()
        {
            return View();
        }
        /// <summary>
        /// Lists term loans pending for the current role and renders them as a full view.
        /// </summary>
        public ActionResult VerifyTermLoanGrid()
        {
            List<Termloancreation> VerifyTermLoanList = new List<Termloancreation>();
            string Roleid = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Termloancreation> TermLoanList = _accountsBusiness.GetVerificationtlDetails(Roleid);
            if (TermLoanList.Any())
            {
                VerifyTermLoanList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Termloancreation>, List<Termloancreation>>(TermLoanList);
            }
            return View("VerifyTermLoanGrid", VerifyTermLoanList);
        }

        public ActionResult VerifyTermLoanView(string rowid)
        {
            List<Termloancreation> VerifyTermLoanList = new List<Termloancreation>();
            // The lookup by rowid returns a list, so the view model is a list even when a single
            // loan matches.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Termloancreation> TermLoanList = _accountsBusiness.GetVerificationtlbyId(rowid);
            if (TermLoanList.Any())
            {
                VerifyTermLoanList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Termloancreation>, List<Termloancreation>>(TermLoanList);
            }
            return View("VerifyTermLoanView", VerifyTermLoanList);
        }

        /// <summary>
        /// Builds the model from individual fields instead of binding a whole model, so only the
        /// id, status, remarks, creator and role are set and every other member keeps its default
        /// before mapping.
        /// </summary>
        [HttpPost]
        public JsonResult Approvetermloan(string Rowid, string appstatus, string Remarks, string Crtdby)
        {
            string responsedata = null;
            try
            {
                Termloancreation verifdetails = new Termloancreation();
                int Roleid = Convert.ToInt32(Session["Roleid"].ToString());
                // Rowid must be numeric text: "42" becomes Termloanid 42, null becomes 0, and
                // "abc" throws FormatException, which reaches the client through the rethrow.
                verifdetails.Termloanid = Convert.ToInt32(Rowid);
                verifdetails.Appstatus = appstatus;
                verifdetails.AppRemarks = Remarks;
                verifdetails.Createdby = Session["Createdby"].ToString();
                verifdetails.RoleId = Convert.ToInt32(Session["Roleid"].ToString());

                TalvaroLocalApplication.BusinessLayer.DomainEntities.Termloancreation TermLoanEntity = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Termloancreation();
                TermLoanEntity = Mapper.Map<LanroMex.Models.Termloancreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.Termloancreation>(verifdetails);
                responsedata = _accountsBusiness.Verifytermloan(TermLoanEntity);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { responsedata }, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Loads a term loan for correction and attaches the repayment frequency choices the edit
        /// form needs.
        /// </summary>
        public ActionResult UpdateTermLoanView(string Rowid)
        {
            Termloancreation EtrmloanModel = new Termloancreation();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.Termloancreation GetDetails = _accountsBusiness.GetReturnVerificationtlId(Rowid);
            EtrmloanModel = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Termloancreation, LanroMex.Models.Termloancreation>(GetDetails);
            // Each choice uses the same text as id and value, so the posted value is the label
            // itself, for example "Monthly"; the list is rebuilt on every request.
            EtrmloanModel.Emis = new List<EMICount>
            {
                new EMICount{emiid = "Daily",emivalue = "Daily"},
                new EMICount{emiid = "Weekly",emivalue = "Weekly"},
                new EMICount{emiid = "Monthly",emivalue = "Monthly"},
                new EMICount{emiid = "Yearly",emivalue = "Yearly"}
            };
            return View("UpdateTermLoanView", EtrmloanModel);
        }
        [HttpPost]
        public JsonResult UpdateTermLoanData(Termloancreation apprdetails)
        {
            string responsedata = null;
            try
            {
                // Creator and role come from session and are set before mapping so the update
                // entity carries them to UpdateTermLoanData.
                apprdetails.Createdby = Session["Createdby"].ToString();
                apprdetails.RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Termloancreation tlcreation = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Termloancreation();
                tlcreation = Mapper.Map<LanroMex.Models.Termloancreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.Termloancreation>(apprdetails);
                responsedata = _accountsBusiness.UpdateTermLoanData(tlcreation);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { responsedata }, JsonRequestBehavior.AllowGet);
        }

        #endregion TLCRedit

        #region TermLoanPayment

        public ActionResult VerifyTermLoanPayment()
        {
            return View();
        }

        /// <summary>
        /// The business layer's type is TermloanPayment and the view model is TermLoanPayment, with
        /// different casing, so the mapping runs between these two types.
        /// </summary>
        public ActionResult VerifyTermLoanpaymentGrid()
        {
            List<TermLoanPayment> VerifyTermLoanPList = new List<TermLoanPayment>();
            string Roleid = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TermloanPayment> TermLoanPList = _accountsBusiness.GetVerificationtlPDetails(Roleid);
            if (TermLoanPList.Any())
            {
                VerifyTermLoanPList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TermloanPayment>, List<TermLoanPayment>>(TermLoanPList);
            }
            return View("VerifyTermLoanPaymentGrid", VerifyTermLoanPList);
        }

        public ActionResult VerifyTermLoanPaymentView(string rowid)
        {
            List<TermLoanPayment> VerifyTermLoanList = new List<TermLoanPayment>();
            // Like the term loan view, a single rowid yields a list, and an empty result leaves
            // the view with the empty list.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TermloanPayment> TermLoanList = _accountsBusiness.GetVerificationtlpbyId(rowid);
            if (TermLoanList.Any())
            {
                VerifyTermLoanList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TermloanPayment>, List<TermLoanPayment>>(TermLoanList);
            }
            return View("VerifyTermLoanPaymentView", VerifyTermLoanList);
        }

        [HttpPost]
        public JsonResult Approvetermloanpayment(string Rowid, string appstatus, string Remarks, string Crtdby)
        {
            string responsedata = null;
            try
            {
                TermLoanPayment verifdetails = new TermLoanPayment();
                
                // Unlike the term loan approval, the identifier is kept as text in TNO with no
                // numeric conversion, so any string passes through to Verifytermloanpayment.
                verifdetails.TNO = Rowid;
                verifdetails.Apprstatus = appstatus;
                verifdetails.ApprovalRemarks = Remarks;
                verifdetails.Createdby = Session["Createdby"].ToString();
                verifdetails.RoleId = Convert.ToInt32(Session["Roleid"].ToString());

                TalvaroLocalApplication.BusinessLayer.DomainEntities.TermloanPayment TermLoanEntity = new TalvaroLocalApplication.BusinessLayer.DomainEntities.TermloanPayment();
                TermLoanEntity = Mapper.Map<LanroMex.Models.Accounts.TermLoanPayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.TermloanPayment>(verifdetails);
                responsedata = _accountsBusiness.Verifytermloanpayment(TermLoanEntity);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { responsedata }, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Loads a payment for correction by its row id and shows it in UpdateTermloanPaymentView
        /// without extra option lists.
        /// </summary>
        public ActionResult UpdateTermLoanpaymentView(string Rowid)
        {
            TermLoanPayment TekTermloanPymntModel = new TermLoanPayment();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.TermloanPayment GetDetails = _accountsBusiness.GetReturnupdateVerificationtlId(Rowid);
            TekTermloanPymntModel = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.TermloanPayment, LanroMex.Models.Accounts.TermLoanPayment>(GetDetails);
            return View("UpdateTermloanPaymentView", TekTermloanPymntModel);
        }

        //Update Term Loan Payment Details//
        [HttpPost]
        public JsonResult ReturnUpdateTermLoanpaymentData(TermLoanPayment apprdetails)
        {
            string responsedata = null;
           
            try
            {
                // The session stamps replace any posted creator and role before the model is
                // mapped to the domain payment.
                apprdetails.Createdby = Session["Createdby"].ToString();
                apprdetails.RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.TermloanPayment tlpayment = new TalvaroLocalApplication.BusinessLayer.DomainEntities.TermloanPayment();
                tlpayment = Mapper.Map<LanroMex.Models.Accounts.TermLoanPayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.TermloanPayment>(apprdetails);
                responsedata = _accountsBusiness.ReturnUpdateTermLoanpaymentData(tlpayment);

            }
            catch (Exception ex)
            {
                throw ex;

            }

            return Json(new { responsedata }, JsonRequestBehavior.AllowGet);

        }

        #endregion TermLoanPayment

        #region General Payment Invoice

        public ActionResult VerifyGeneralPayInvoice()
        {
            return View();
        }

        /// <summary>
        /// Lists general payment invoices pending for the current role and returns them as a
        /// partial view for embedding in another page.
        /// </summary>
        public ActionResult VerifyGeneralPayInvoiceGrid()
        {
            List<GeneralPaymentInvoice> deatilsofGenPayInvo = new List<GeneralPaymentInvoice>();
            string Roleid = Session["Roleid"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPaymentInvoice> listgenpayinvoice = _accountsBusiness.GetVerificationGenPayInvoice(Roleid);
            if (listgenpayinvoice.Any())
            {
                deatilsofGenPayInvo = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPaymentInvoice>, List<GeneralPaymentInvoice>>(listgenpayinvoice);
            }
            return PartialView("VerifyGeneralPayInvoiceGrid", deatilsofGenPayInvo);
        }

        /// <summary>
        /// Fetches one invoice by its invoice number string and maps it to the view model for the
        /// verification form.
        /// </summary>
        public ActionResult VerifyGeneralPayInvoiceView(string Invoiceno)
        {
            GeneralPaymentInvoice gpInvoice = new GeneralPaymentInvoice();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPaymentInvoice GenPayinvGetbyNO = _accountsBusiness.GetGenPayInvoicebyNo(Invoiceno);
            gpInvoice = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPaymentInvoice, GeneralPaymentInvoice>(GenPayinvGetbyNO);
            return View("VerifyGeneralPayInvoiceView", gpInvoice);
            
        }
        
        [HttpPost]
        public JsonResult ApproveGenPayInvoice(GeneralPaymentInvoice gpInv)
        {
            string responsedata = null;
            try
            {
                // As in Saveupdatejournal, a missing Roleid yields 0 here, but a missing Createdby
                // on the next line throws NullReferenceException.
                gpInv.RoleId =Convert.ToInt32(Session["Roleid"]);
                gpInv.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPaymentInvoice gpInvoice = new TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPaymentInvoice();
                gpInvoice = Mapper.Map<LanroMex.Models.Accounts.GeneralPaymentInvoice, TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPaymentInvoice>(gpInv);
                responsedata = _accountsBusiness.ApproveGenPayInvoice(gpInvoice);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { responsedata }, JsonRequestBehavior.AllowGet);  
        }


        #endregion General Payment Invoice



    }

}
