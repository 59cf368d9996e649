/*
 * Serves the accounts screens for cost-centre cash transfers, bank deposits and transfers,
 * cash-voucher reporting, and FD openings, partial closes, closes and interest entries. Form
 * actions build a view model, fill its dropdown lists from _accountsBusiness or from fixed
 * entries, and return a partial view. JSON lookup actions fetch domain lists, map them to web
 * models with AutoMapper and return them for cascading selects. Save actions stamp the creator and
 * role from the session, map the posted model to its domain entity, make one business save call
 * and return that call's string as {result}. Cash-voucher reports take two steps:
 * ControllerMethodHere turns a filter into a URL for CashVoucherReport, which rebuilds the filter
 * from query values and renders the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using LanroMex.Models;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using TalvaroLocalApplication.BusinessLayer;
using AutoMapper;
using LanroMex.Models.Accounts;
 
namespace LanroMex.Controllers.Accounts
{
    public partial class AccountsController : Controller
    {
        /// <summary>
        /// Builds the cost-centre cash transfer form, whose source list holds the accountant cost
        /// centres the business layer returns for the session user and role. Both Session reads
        /// call ToString, so a session without UID or Roleid throws NullReferenceException before
        /// any lookup is made.
        /// </summary>
        [SessionExpireFilter]
        public ActionResult CCCashTransfer()
        {
            LanroMex.Models.Accounts.CCCashTransfer model = new LanroMex.Models.Accounts.CCCashTransfer();
            string UserId = Session["UID"].ToString();
            string RoleId = Session["Roleid"].ToString();
            var accCashCClist = _accountsBusiness.GetACCCashCostCenter(UserId, RoleId);
            var map = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AccountantCostCenter>, List<LanroMex.Models.AccountantCostCenter>>(accCashCClist);
            model.AccountantCostCenter = map;
            // The target list starts with one placeholder entry whose CC_Id is "0", so the form
            // shows a prompt instead of an empty list.
            model.CashtransferCostCenter = new List<Models.CashtransferCostCenter> { new Models.CashtransferCostCenter { CC_Id = "0", CC_Code = "Please Select" } };
            return PartialView("_CCCashTransfer", model);
        }
        /// <summary>
        /// Saves a cost-centre cash transfer. Createdby and RoleID are overwritten from the session
        /// before mapping, so any value the client posted for them is discarded and the domain
        /// entity carries the session values. Roleid must hold digits, or Convert.ToInt32 throws
        /// FormatException. The business layer's string answer is wrapped as {result: ...}. Any
        /// exception is rethrown, so the client gets an error response instead of JSON.
        /// </summary>
        [HttpPost]
        public JsonResult NewSaveCCCashtransferDetails(LanroMex.Models.Accounts.CCCashTransfer newCCCashtransferDetails)
        {
            string Result = "";
            try
            {
                newCCCashtransferDetails.Createdby = Session["Createdby"].ToString();
                newCCCashtransferDetails.RoleID = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.CCCashTransfer newCCCashtransfer = new TalvaroLocalApplication.BusinessLayer.DomainEntities.CCCashTransfer();
                newCCCashtransfer = Mapper.Map<LanroMex.Models.Accounts.CCCashTransfer, TalvaroLocalApplication.BusinessLayer.DomainEntities.CCCashTransfer>(newCCCashtransferDetails);
                Result = _accountsBusiness.Savecccashtransferdetails(newCCCashtransfer);
            }
            catch (Exception ex)
            { throw ex; }
            return Json(new
            {
                result = Result,

            }, JsonRequestBehavior.AllowGet);    
         }


        /// <summary>
        /// Maps the posted Deposit to the domain Deposit and hands it to Saveccbanktransferdetails,
        /// with the same session stamping, result wrapping and rethrow as the cash transfer save.
        /// </summary>
        [HttpPost]
        public JsonResult NewSaveCCCashbankdepositDetails(LanroMex.Models.Accounts.Deposit newCCCashbankdepositDetails)
        {
            string Result = "";
            try
            {
                newCCCashbankdepositDetails.Createdby = Session["Createdby"].ToString();
                newCCCashbankdepositDetails.RoleID = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Deposit newCCCashbankdeposit = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Deposit();
                newCCCashbankdeposit = Mapper.Map<LanroMex.Models.Accounts.Deposit, TalvaroLocalApplication.BusinessLayer.DomainEntities.Deposit>(newCCCashbankdepositDetails);
                Result = _accountsBusiness.Saveccbanktransferdetails(newCCCashbankdeposit);
            }
            catch (Exception ex)
            { throw ex; }
            return Json(new
            {
                result = Result,

            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the bank transfer form, and the cheque list starts empty. Getbanks is called and
        /// mapped twice, so TranBankFromList and TranBankToList are separate list instances, and a
        /// change to one leaves the other as it was.
        /// </summary>
        public ActionResult Banktransfer()
        {
            LanroMex.Models.Accounts.BankTransfer model = new LanroMex.Models.Accounts.BankTransfer();
            model.WdChequesList = new List<BankchequeNos>();
            var banksList = _accountsBusiness.Getbanks();
            var banktoList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(banksList);
            model.TranBankFromList = banktoList;

            var banksList1 = _accountsBusiness.Getbanks();
            var banktoList1 = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(banksList1);
            model.TranBankToList = banktoList1;

            // Each of the four payment modes uses the same text for Mode and Mode_Desc, so either
            // field can serve as the value or as the label.
            model.TranPayModeList = new List<TranPay_Mode>();
            model.TranPayModeList.Add(new TranPay_Mode() { Mode = "Cheque", Mode_Desc = "Cheque" });
            model.TranPayModeList.Add(new TranPay_Mode() { Mode = "Cash", Mode_Desc = "Cash" });
            model.TranPayModeList.Add(new TranPay_Mode() { Mode = "RTGS/E-Trans", Mode_Desc = "RTGS/E-Trans" });
            model.TranPayModeList.Add(new TranPay_Mode() { Mode = "DD", Mode_Desc = "DD" });
            return PartialView("_Banktransfer", model);
        }

        /// <summary>
        /// Saves a bank transfer. The posted BankTransfer is stamped from the session, mapped and
        /// passed to Savebankdepositdetails, whose string comes back as {result}.
        /// </summary>
        [HttpPost]
        public JsonResult NewSavebanktransferDetails(LanroMex.Models.Accounts.BankTransfer newbanktransferDetails)
        {
            string Result = "";
            try
            {
                newbanktransferDetails.Createdby = Session["Createdby"].ToString();
                newbanktransferDetails.RoleID = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.BankTransfer newcbanktransfer = new TalvaroLocalApplication.BusinessLayer.DomainEntities.BankTransfer();
                newcbanktransfer = Mapper.Map<LanroMex.Models.Accounts.BankTransfer, TalvaroLocalApplication.BusinessLayer.DomainEntities.BankTransfer>(newbanktransferDetails);
                Result = _accountsBusiness.Savebankdepositdetails(newcbanktransfer);
            }
            catch (Exception ex)
            { throw ex; }
            return Json(new
            {
                result = Result,
            }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Renders the full report pop-up view, with the cost-centre list from
        /// GetCashBookPaidAgainstCC as its model.
        /// </summary>
        public ActionResult AccountReportsPopUp()
        {
            var val = _accountsBusiness.GetCashBookPaidAgainstCC();
            var CostCenterdata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(val);
            return View(CostCenterdata);
        }
        /// <summary>
        /// Returns as JSON the same cost-centre list that AccountReportsPopUp renders, fetched
        /// again from GetCashBookPaidAgainstCC.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetCashBookPaidAgainstCC(string CCCode)
        {
            var cashbookPaidagainstCC = _accountsBusiness.GetCashBookPaidAgainstCC();
            var Cashbookpaidagainstccdata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(cashbookPaidagainstCC);
            return Json(Cashbookpaidagainstccdata);
        }

        /// <summary>
        /// This is the first of the cascading cash-book lookups and returns the cost centres for
        /// CCCode. Each lookup below takes the codes chosen so far and returns the next list.
        /// GetCashBookSDCA also needs DCACode, so it depends on a DCA having been chosen first.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetCashBookPaidToCC(string CCCode)
        {
            var cashbookPaidToCC = _accountsBusiness.GetCashBookPaidToCC(CCCode);
            var Cashbookpaidtoccdata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(cashbookPaidToCC);
            return Json(Cashbookpaidtoccdata);
        }

        /// <summary>
        /// Returns the DCA entries for the pair of CCCode and PaidAgainstCC, mapped to web DCA
        /// models.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetCashBookDCA(string CCCode, string PaidAgainstCC)
        {
            var cashbookdca = _accountsBusiness.GetCashBookDCA(CCCode, PaidAgainstCC);
            var Cashbookdcadata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<LanroMex.Models.DCA>>(cashbookdca);
            return Json(Cashbookdcadata);
        }

        /// <summary>
        /// Returns sub-DCA entries for a cost centre, a DCA and a paid-against cost centre. The
        /// three strings bind from request fields of the same names.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetCashBookSDCA(string CCCode, string DCACode, string PaidAgainstCC)
        {
            var cashbooksdca = _accountsBusiness.GetCashBookSDCA(CCCode, DCACode, PaidAgainstCC);
            var Cashbooksdcadata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>, List<LanroMex.Models.SubDCA>>(cashbooksdca);
            return Json(Cashbooksdcadata);
        }

        /// <summary>
        /// Returns the IT codes for the cost-centre pair, mapped to web ITCodes.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetCashBookITCodes(string CCCode, string PaidAgainstCC)
        {
            var cashbookitcodes = _accountsBusiness.GetCashBookITCodes(CCCode, PaidAgainstCC);
            var cashbookitcodesdata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ITCodes>, List<LanroMex.Models.ITCodes>>(cashbookitcodes);
            return Json(cashbookitcodesdata);
        }

        /// <summary>
        /// Maps the report filter posted by the screen to the domain GetCashVocher and returns the
        /// matching cash-book rows as JSON. CashVoucherReport runs the same query for its view.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetCashVocherRepostDetails(LanroMex.Models.GetCashVocher getCashvocher)
        {
            TalvaroLocalApplication.BusinessLayer.DomainEntities.GetCashVocher _getCashvocher = new TalvaroLocalApplication.BusinessLayer.DomainEntities.GetCashVocher();
            _getCashvocher = Mapper.Map<LanroMex.Models.GetCashVocher, TalvaroLocalApplication.BusinessLayer.DomainEntities.GetCashVocher>(getCashvocher);
            var cashbook = _accountsBusiness.GetCashVocherRepostDetails(_getCashvocher);
            var data = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CashBook>, List<LanroMex.Models.Accounts.CashBook>>(cashbook);          
            return Json(data);
        }        
        /// <summary>
        /// Runs the totals query for the same filter as the detail rows. The action has no
        /// [HttpPost], but Json is called without JsonRequestBehavior.AllowGet, so MVC throws
        /// InvalidOperationException on a GET, and only a POST receives the totals.
        /// </summary>
        public JsonResult GetCashVocherRepostTotal(LanroMex.Models.GetCashVocher getCashvocher)
        {
            TalvaroLocalApplication.BusinessLayer.DomainEntities.GetCashVocher _getCashvocher = new TalvaroLocalApplication.BusinessLayer.DomainEntities.GetCashVocher();
            _getCashvocher = Mapper.Map<LanroMex.Models.GetCashVocher, TalvaroLocalApplication.BusinessLayer.DomainEntities.GetCashVocher>(getCashvocher);
            var cashbooktotal = _accountsBusiness.GetCashVocherRepostTotal(_getCashvocher);
            var cashbooktotaldata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CashBookTotal>, List<LanroMex.Models.CashBookTotal>>(cashbooktotal);
            return Json(cashbooktotaldata);
        }
        /// <summary>
        /// Renders the cash voucher report page from query values. The short parameter names are
        /// the keys that ControllerMethodHere puts in the URL: PaidAgainstCC travels as PaidACC and
        /// SessionCC as scc. Renaming a parameter here or a key there leaves that filter field
        /// null. The rebuilt filter goes to the same GetCashVocherRepostDetails query used by the
        /// JSON endpoint.
        /// </summary>
        public ActionResult CashVoucherReport(string PaidACC, string PaidTo, string d, string sd, string IT, string frm, string To, string rb, string rl, string scc, string usr)
        {
            LanroMex.Models.GetCashVocher getcashvocher = new Models.GetCashVocher();
            getcashvocher.PaidAgainstCC = PaidACC;
            getcashvocher.PaidToCC = PaidTo;
            getcashvocher.DCA = d;
            getcashvocher.SubDCA = sd;
            getcashvocher.ITCode = IT;
            getcashvocher.Fromdate = frm;
            getcashvocher.Todate = To;
            getcashvocher.ReportBy = rb;
            getcashvocher.Role = rl;
            getcashvocher.SessionCC = scc;
            getcashvocher.User = usr;

            TalvaroLocalApplication.BusinessLayer.DomainEntities.GetCashVocher _getCashvocher = new TalvaroLocalApplication.BusinessLayer.DomainEntities.GetCashVocher();
            _getCashvocher = Mapper.Map<LanroMex.Models.GetCashVocher, TalvaroLocalApplication.BusinessLayer.DomainEntities.GetCashVocher>(getcashvocher);
            var cashbook = _accountsBusiness.GetCashVocherRepostDetails(_getCashvocher);
            var data = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CashBook>, List<LanroMex.Models.Accounts.CashBook>>(cashbook);
            // The view gets the mapped rows when there are any, and a new empty list otherwise.
            var ccList = new List<LanroMex.Models.Accounts.CashBook>();
            if (data.Any()) {
              ccList= data;
            }
            return View(ccList);
        }
         
        /// <summary>
        /// Turns a posted filter into a link instead of running the report. Each GetCashVocher
        /// field is copied into a route value named after the matching CashVoucherReport parameter.
        /// Url.Action then builds the address of that action on the Accounts controller and appends
        /// any values the route does not use as query string. The client receives {Url: ...} and
        /// has to request that address itself.
        /// </summary>
        public JsonResult ControllerMethodHere(LanroMex.Models.GetCashVocher getCashvocher)
        {
            string paidagaintg = getCashvocher.PaidAgainstCC;
            string paidto = getCashvocher.PaidToCC;
            string d = getCashvocher.DCA;
            string sd = getCashvocher.SubDCA;
            string IT = getCashvocher.ITCode;
            string frm = getCashvocher.Fromdate;
            string To = getCashvocher.Todate;
            string rb = getCashvocher.ReportBy;
            string rl = getCashvocher.Role;
            string session = getCashvocher.SessionCC;
            string usr = getCashvocher.User;
             return Json(new 
            {
                       Url = Url.Action("CashVoucherReport", "Accounts", new {
                           PaidACC = paidagaintg,
                           PaidTo = paidto,
                           d = d,
                           sd = sd,
                           IT = IT,
                           frm = frm,
                           To = To,
                           rb = rb,
                           rl = rl,
                           scc = session,
                           usr = usr})

            }, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Builds the FD payment form from three lists: the banks for the payment account, the FD
        /// transaction types from the business layer, and a payment-mode list fixed to the single
        /// entry RTGS/E-Trans.
        /// </summary>
        public ActionResult FDPayments()
        {
            LanroMex.Models.Accounts.FDPayments fDPayments = new LanroMex.Models.Accounts.FDPayments();
            var banksList = _accountsBusiness.Getbanks();
            var bankdata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(banksList);
            fDPayments.PaymentBankList = bankdata;


            var fdTranstype = _accountsBusiness.GetFDPaymentTypes();
            var fdtypedata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.FdpaymentType>, List<LanroMex.Models.Accounts.FdpaymentType>>(fdTranstype);
            fDPayments.FDTransactionType = fdtypedata;

            fDPayments.FDPaymentmodeList = new List<Pay_Mode>();
            fDPayments.FDPaymentmodeList.Add(new Pay_Mode() { Mode = "RTGS/E-Trans", Mode_Desc = "RTGS/E-Trans" });
            
            return PartialView("_FDPayments", fDPayments);
        }
       
        /// <summary>
        /// Opens the partial-close form in one of two modes. The reference "000" selects New, which
        /// loads the FD numbers to choose from. Any other reference loads that stored partial close
        /// and marks it Update, leaving FDRNosList as the mapper filled it. Action is set after
        /// Mapper.Map because the map returns a new object that replaces the one created above.
        /// </summary>
        public ActionResult ViewFdPartialClose(string TransactionRefno)
        {
             
            LanroMex.Models.Accounts.FDPayments fDPayments = new LanroMex.Models.Accounts.FDPayments();
            if (TransactionRefno != "000")
            {
                var fdView = _accountsBusiness.GetPartialFDbyTransno(TransactionRefno);
                 fDPayments = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.FDPayments, LanroMex.Models.Accounts.FDPayments>(fdView);
                fDPayments.Action = "Update";
            }
            else
            {
                var fdrno = _accountsBusiness.GetFDNumbers();
                var fdrnodata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.FDNumber>, List<LanroMex.Models.FDNumber>>(fdrno);
                fDPayments.FDRNosList = fdrnodata;
                fDPayments.Action = "New";
            }
            // The payment-mode list is assigned after the branch for the same reason: if it were
            // built earlier, the Update branch would lose it along with the replaced object.
            fDPayments.FDPaymentmodeList = new List<Pay_Mode>();
            fDPayments.FDPaymentmodeList.Add(new Pay_Mode() { Mode = "RTGS/E-Trans", Mode_Desc = "RTGS/E-Trans" });

            return PartialView("ViewFdPartialClose", fDPayments);
        }

        /// <summary>
        /// Loads a stored FD close by reference and shows it in the ViewFdPartialClose view with
        /// Action set to Update. There is no New branch, so every reference is looked up, and the
        /// FD number list is not reloaded.
        /// </summary>
        public ActionResult ViewFDCloseUpdate(string TransactionRefno)
        {
            
            LanroMex.Models.Accounts.FDPayments fDPayments = new LanroMex.Models.Accounts.FDPayments();
             
            var fdView = _accountsBusiness.GetCloseFDbyTransno(TransactionRefno);
            fDPayments = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.FDPayments, LanroMex.Models.Accounts.FDPayments>(fdView);
            fDPayments.Action = "Update";
            fDPayments.FDPaymentmodeList = new List<Pay_Mode>();
            fDPayments.FDPaymentmodeList.Add(new Pay_Mode() { Mode = "RTGS/E-Trans", Mode_Desc = "RTGS/E-Trans" });
             
            return PartialView("ViewFdPartialClose", fDPayments);
        }
        /// <summary>
        /// Returns the last recorded transaction for an FD number as a list of mapped FDPayments.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetFDLastTransactionDetails(string fdno)
        {
            var fdLasttrans = _accountsBusiness.GetFDLastTransaction(fdno);
            var fdlasttransdata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.FDPayments>, List<LanroMex.Models.Accounts.FDPayments>>(fdLasttrans);
            return Json(fdlasttransdata);
        }

        /// <summary>
        /// Returns the stored details for an FD number, mapped to web FDPayments.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetFDDetailsbyFdno(string fdno)
        {
            var fddetailbyno = _accountsBusiness.GetFDDetailsbyFdno(fdno);
            var fddetailsbynodata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.FDPayments>, List<LanroMex.Models.Accounts.FDPayments>>(fddetailbyno);
            return Json(fddetailsbynodata);
        }

        /// <summary>
        /// Returns the DCA entries usable for deductions on the given closing date. closingdate is
        /// a non-nullable DateTime, so if a request omits it or sends text that does not parse, MVC
        /// fails the binding and the action does not run.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetFDDeductionDCA(DateTime closingdate)
        {
            var dca = _accountsBusiness.GetPartialFdDca(closingdate);
            var dcadata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<LanroMex.Models.DCA>>(dca);
            return Json(dcadata);
        }

        [HttpPostAttribute]
        public JsonResult GetFDDeductionSubDCA(string dcacode)
        {
            var subdca = new List<LanroMex.Models.SubDCA>();
            subdca = new List<Models.SubDCA>();
            subdca.Add(new Models.SubDCA() { SubDCAID = 1, SubDCACode = "SDCA-01" });
            subdca.Add(new Models.SubDCA() { SubDCAID = 2, SubDCACode = "SDCA-02" });
            subdca.Add(new Models.SubDCA() { SubDCAID = 3, SubDCACode = "SDCA-03" });

            return Json(subdca);
        }

        /// <summary>
        /// Returns the FD numbers as JSON. This is the same list that the New mode of
        /// ViewFdPartialClose puts in FDRNosList.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetParFDnos()
        {
            var fdrno = _accountsBusiness.GetFDNumbers();
            var fdrnodata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.FDNumber>, List<LanroMex.Models.FDNumber>>(fdrno);
            return Json(fdrnodata);
        }

        /// <summary>
        /// Opens the interest form. As in the partial-close form, "000" gives New, and any other
        /// reference loads the stored interest entry as Update. Unlike there, banks and FD numbers
        /// are loaded in both modes after the mapping, so they survive it, and the FD number list
        /// from the stored entry is replaced.
        /// </summary>
        public ActionResult ViewFdInterest(string TransactionRefno)
        {
            LanroMex.Models.Accounts.FDPayments fDPayments = new LanroMex.Models.Accounts.FDPayments();
            if (TransactionRefno != "000")
            {
                var fdView = _accountsBusiness.GetFDInterestbyTransno(TransactionRefno);
                fDPayments = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.FDPayments, LanroMex.Models.Accounts.FDPayments>(fdView);
                fDPayments.Action = "Update";
            }
            else
            {
                fDPayments.Action = "New";
            }

            var banksList = _accountsBusiness.Getbanks();
            var bankdata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(banksList);
            fDPayments.PaymentBankList = bankdata;
            var fdrno = _accountsBusiness.GetFDNumbers();
            var fdrnodata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.FDNumber>, List<LanroMex.Models.FDNumber>>(fdrno);
            fDPayments.FDRNosList = fdrnodata;
            fDPayments.FDPaymentmodeList = new List<Pay_Mode>();
            fDPayments.FDPaymentmodeList.Add(new Pay_Mode() { Mode = "RTGS/E-Trans", Mode_Desc = "RTGS/E-Trans" });

            return PartialView("ViewFdInterest", fDPayments);
        }

        /// <summary>
        /// Returns the balance rows for an interest DCA in a cost centre as of Intdate. Intdate
        /// follows the same binding rule as closingdate, so a missing or unparseable date stops the
        /// action.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult CheckBalanceofIntFdDca(DateTime Intdate, string IntDCACode, string IntCC)
        {
            var IntFDdca = _accountsBusiness.CheckBalanceofIntFdDca(Intdate, IntDCACode, IntCC);
            var IntFDdcadata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCABalance>, List<LanroMex.Models.DCABalance>>(IntFDdca);
            return Json(IntFDdcadata);
        }

        /// <summary>
        /// Looks up the name for a code of the given Type and returns one mapped NamebyCode object,
        /// not a list.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetNamebyCode(string Code, string Type)
        {
            var namebyCode = _accountsBusiness.GetNamebyCode(Code, Type);
            var namebyCodedata = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.NamebyCode, LanroMex.Models.NamebyCode>(namebyCode);
            return Json(namebyCodedata);
        }

        /// <summary>
        /// Saves a new FD. Here Roleid is converted straight from the session object, so a missing
        /// Roleid becomes 0 instead of throwing. Createdby still calls ToString and throws when it
        /// is absent.
        /// </summary>
        [HttpPost]
        public JsonResult SaveOpenFD(LanroMex.Models.Accounts.FDPayments fdPay)
        {
            string Result = "";
            try
            {
                fdPay.Createdby = Session["Createdby"].ToString();
                fdPay.Roleid = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.FDPayments fDPayments = new TalvaroLocalApplication.BusinessLayer.DomainEntities.FDPayments();
                fDPayments = Mapper.Map<LanroMex.Models.Accounts.FDPayments, TalvaroLocalApplication.BusinessLayer.DomainEntities.FDPayments>(fdPay);
                Result = _accountsBusiness.SaveOpenFD(fDPayments);
            }
            catch (Exception ex)
            { throw ex; }
            return Json(new
            {
                result = Result,
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves a partial close through SaveParitalFD, stamping the creator and role from the
        /// session like the other saves.
        /// </summary>
        [HttpPost]
        public JsonResult SaveParitalFD(LanroMex.Models.Accounts.FDPayments fdPay)
        {
            string Result = "";
            try
            {
                fdPay.Createdby = Session["Createdby"].ToString();
                fdPay.Roleid = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.FDPayments fDPayments = new TalvaroLocalApplication.BusinessLayer.DomainEntities.FDPayments();
                fDPayments = Mapper.Map<LanroMex.Models.Accounts.FDPayments, TalvaroLocalApplication.BusinessLayer.DomainEntities.FDPayments>(fdPay);
                Result = _accountsBusiness.SaveParitalFD(fDPayments);
            }
            catch (Exception ex)
            { throw ex; }
            return Json(new
            {
                result = Result,
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the FD interest deduction data from GetFDIntDeductionData as one mapped object,
        /// not a list.
        /// </summary>
        [HttpPostAttribute]
        public JsonResult GetAppSetting()
        {
            var intdeducation = _accountsBusiness.GetFDIntDeductionData();
            var intdeducationdata = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.FDIntDeductionData, LanroMex.Models.Accounts.FDIntDeductionData>(intdeducation);
            return Json(intdeducationdata);
        }

        /// <summary>
        /// Saves an FD interest entry through SaveFDInterest. The session stamping, the {result}
        /// answer and the rethrow on failure match the other saves.
        /// </summary>
        [HttpPost]
        public JsonResult SaveFDInterest(LanroMex.Models.Accounts.FDPayments fdPay)
        {
            string Result = "";
            try
            { 
                fdPay.Createdby = Session["Createdby"].ToString();
                fdPay.Roleid = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.FDPayments fDPayments = new TalvaroLocalApplication.BusinessLayer.DomainEntities.FDPayments();
                fDPayments = Mapper.Map<LanroMex.Models.Accounts.FDPayments, TalvaroLocalApplication.BusinessLayer.DomainEntities.FDPayments>(fdPay);
                Result = _accountsBusiness.SaveFDInterest(fDPayments);
            }
            catch (Exception ex)
            { throw ex; }
            return Json(new
            {
                result = Result,
            }, JsonRequestBehavior.AllowGet);
        }
         
    }
}
