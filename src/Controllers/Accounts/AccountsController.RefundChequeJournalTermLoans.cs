/*
 * Builds and serves the accounts screens for refunds, cheque books, the central day book, client
 * POs, journal vouchers, term loans and cost-center configuration. Each GET action fills a view
 * model in three steps. It asks the _accountsBusiness layer for lookup lists, converts those
 * domain entities (the AB alias) to MVC models with the static AutoMapper mapper, and adds fixed
 * dropdown options before rendering a view or partial. The POST lookups return mapped lists as
 * JSON for the pages to call on demand. The save actions stamp the posted model with the session's
 * Createdby and Roleid values, map it back to a domain entity, pass it to the business layer and
 * return its message as JsonMessage.
 */
using AutoMapper;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex.Models.Accounts;
using LanroMex.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AB = TalvaroLocalApplication.BusinessLayer.DomainEntities;
using System.Web.Mvc;
using System.Linq;
using System.Data;
using System.Timers;
using System.Threading;

namespace LanroMex.Controllers.Accounts
{
    public partial class AccountsController : Controller
    {
        #region Refund
        /// <summary>
        /// Renders the _Refund partial. Three of its dropdowns come from the business layer and the
        /// rest are fixed in code, so a new refund type or pay mode means editing this method.
        /// </summary>
        public ActionResult Refund()
        {
            Refund Refnf = new Refund();

            // for refund payment type drop down
            List<AB.RefundpaymentType> rpt = _accountsBusiness.GetRefundPaymentTypes();
            // Mapping list to list gives one view model per domain entry, in the same order, which
            // is the order the dropdown shows.
            List<RefundpaymentType> Mrpt = AutoMapper.Mapper.Map<List<AB.RefundpaymentType>, List<RefundpaymentType>>(rpt);
            Refnf.RefundTransactionType = Mrpt;

            // temporary list
            Refnf.RefundTypes = new List<Refund_Type>
            {
              new Refund_Type { Type_Id="2",Type_Name="SD"}
            };

            // for cc drop down
            List<AB.CashpaymentCostCenter> cc = _accountsBusiness.GetCashCostCenter();
            List<CashpaymentCostCenter> cccodes = AutoMapper.Mapper.Map<List<AB.CashpaymentCostCenter>, List<CashpaymentCostCenter>>(cc);
            Refnf.RefundCcCodesList = cccodes;

            // for dca and sdca
            Refnf.RefundDcaCodesList = new List<DCA> { new DCA { DCAID = 0, DCACode = "Please Select" } };
            // The DCA and sub-DCA lists hold only a placeholder with id 0, so this action supplies
            // no real codes for them. A posted id of 0 is the placeholder's value.
            Refnf.RefundSdcaCodesList = new List<SubDCA> { new SubDCA { SubDCAID = 0, SubDCAIDSTR = "Please Select" } };

            // refund pay mode
            Refnf.RefundPayModeList = new List<Refund_PayMode>
            {
              new Refund_PayMode { Mode= "Cash", Mode_Desc="Cash"},
              new Refund_PayMode { Mode= "RTGS/E-Trans", Mode_Desc="RTGS/E-Trans"},
              new Refund_PayMode { Mode= "DD", Mode_Desc="DD"}
            };

            // to get banks for refund pay mode
            List<AB.BankDetails> Bank = _accountsBusiness.Getbanks();
            // This is the same Getbanks list that the cheque book and central day book screens
            // use. Term loan creation uses the deposit bank list instead.
            List<BankDetails> Banks = AutoMapper.Mapper.Map<List<AB.BankDetails>, List<BankDetails>>(Bank);
            Refnf.RefundBanksList = Banks;
            return PartialView("_Refund", Refnf);
        }
        /// <summary>
        /// Saves a posted refund. Createdby and RoleID are overwritten from session, so any values
        /// the client posts in those fields are ignored.
        /// </summary>
        [HttpPost]
        public JsonResult SaveRefund(Refund Refnf)
        {
            // save refund details //
            string msg = null;
            try
            {
                // to insert createdby
                Refnf.Createdby = Session["Createdby"].ToString();
                // Session values are read with ToString, so a missing Createdby or Roleid key
                // throws before anything is saved. Roleid must also parse as an integer: "3" gives
                // 3, while a non-numeric string throws FormatException.
                Refnf.RoleID = Convert.ToInt32(Session["Roleid"].ToString());

                AB.Refund RDetails = new AB.Refund();

                // Map builds the domain refund from the posted model, so the session stamps must
                // be set before this call or they would not reach the business layer.
                RDetails = AutoMapper.Mapper.Map<Refund, AB.Refund>(Refnf);

                msg = _accountsBusiness.Saverefunddetails(RDetails);
            }
            catch (Exception ex) { throw ex; }
            // Runs only after a save that did not throw, since any exception above is rethrown. It
            // holds the request thread for two seconds before the JSON reply is sent.
            System.Threading.Thread.Sleep(2000);

            // AllowGet lets MVC serialise the result for any verb, but the HttpPost attribute
            // means only POST requests reach this action.
            return Json(new { JsonMessage = msg }, JsonRequestBehavior.AllowGet);
        }
        #endregion
        #region Cheque
        // ChequeBook
        public ActionResult ChequeBookCreation()
        {
            ChequeBook chequecreation = new ChequeBook();
            // for refund pay mode drop down
            List<AB.BankDetails> Bank = _accountsBusiness.Getbanks();
            List<BankDetails> Banks = AutoMapper.Mapper.Map<List<AB.BankDetails>, List<BankDetails>>(Bank);
            // The cheque book model reuses the RefundBanksList property to carry its bank
            // dropdown.
            chequecreation.RefundBanksList = Banks;
            // View() with no name renders the view named after the action, ChequeBookCreation.
            return View(chequecreation);
        }
        /// <summary>
        /// Accepts POST only; the same session keys as the refund save are required.
        /// </summary>
        [HttpPost]
        public JsonResult NewSavechequeDetails(ChequeBook newchequenoDetails)
        {
            string msg = "";
            try
            {
                // CreatedBy and RoleID are replaced from session before mapping, so a non-numeric
                // Roleid throws here and nothing is saved.
                newchequenoDetails.CreatedBy = Session["Createdby"].ToString();
                newchequenoDetails.RoleID = Convert.ToInt32(Session["Roleid"].ToString());

                AB.ChequeBook chequeDetails = new AB.ChequeBook();

                chequeDetails = AutoMapper.Mapper.Map<ChequeBook, AB.ChequeBook>(newchequenoDetails);
                msg = _accountsBusiness.Savechequedetails(chequeDetails);
            }
            catch (Exception ex)
            {
                // Failures propagate to MVC's error handling, so on an exception the client gets
                // no JsonMessage. msg is returned only after a save call that did not throw.
                throw ex;
            }
            return Json(new { JsonMessage = msg }, JsonRequestBehavior.AllowGet);
        }
        #endregion
        #region CDB
        // CentralDayBook
        public ActionResult CentralDayBook()
        {
            // Fills the central day book form with two fixed transaction modes, ids "1" for Bank
            // and "2" for CostCenter, plus cost center and bank lists loaded from the business
            // layer.
            CentralDayBook objcdb = new CentralDayBook();
            // for transaction mode drop down
            objcdb.TransactionMode = new List<TransactionMode>
            {
              new TransactionMode{ PaymentModeid="1", PaymentModeName="Bank"},
              new TransactionMode{ PaymentModeid="2", PaymentModeName="CostCenter"}
            };
            // for cc drop down

            List<AB.CostCenter> cc = _accountsBusiness.GetAllCostCenters();
            List<CostCenter> cccodes = AutoMapper.Mapper.Map<List<AB.CostCenter>, List<CostCenter>>(cc);
            objcdb.CcCodesList = cccodes;

            // to get banks for bank type
            List<AB.BankDetails> Bank = _accountsBusiness.Getbanks();
            List<BankDetails> Banks = AutoMapper.Mapper.Map<List<AB.BankDetails>, List<BankDetails>>(Bank);
            objcdb.BanksList = Banks;

            return View(objcdb);
        }
        [HttpPost]
        public JsonResult GetCashAmounts()
        {
            // Takes no input. The business layer decides which cash amounts to return, and the
            // mapped list is sent as a JSON array.
            List<AB.centraldaybookamounts> c1 = _accountsBusiness.GetCashAmounts();
            List<centraldaybookamounts> cc = AutoMapper.Mapper.Map<List<AB.centraldaybookamounts>, List<centraldaybookamounts>>(c1);
            return Json(cc);
        }
        [HttpPost]
        public JsonResult GetCClimitAmount(string code)
        {
            // Passes the posted code unchanged to the business layer and returns the mapped
            // day-limit rows it gives back as a JSON array.
            List<AB.CostCenterDayLimitConfig> c1 = _accountsBusiness.GetCClimitAmount(code);
            List<CostCenterDayLimitConfig> cc = AutoMapper.Mapper.Map<List<AB.CostCenterDayLimitConfig>, List<CostCenterDayLimitConfig>>(c1);
            return Json(cc);
        }
        [HttpPost]
        public JsonResult SaveCDBDetails(CentralDayBook newcdbDetails)
        {
            string msg = "";
            try
            {
                newcdbDetails.Createdby = Session["Createdby"].ToString();
                // Unlike the other save actions, RoleID here keeps the session value as a string
                // without integer conversion, so a non-numeric Roleid does not throw at this
                // point.
                newcdbDetails.RoleID = Session["Roleid"].ToString();

                AB.CentralDayBook cDBDetails = new AB.CentralDayBook();

                cDBDetails = AutoMapper.Mapper.Map<CentralDayBook, AB.CentralDayBook>(newcdbDetails);

                msg = _accountsBusiness.Savecdbdetails(cDBDetails);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { JsonMessage = msg }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        // Client PO Needs

        public ActionResult Sample()
        {
            // Renders the Sample view with no model.
            return View();
        }

        /// <summary>
        /// AddNewClientPO and AddNewClientPOAmend build identical models and differ only in the
        /// view, which View() resolves from the action name. A change to one model setup has to be
        /// repeated in the other.
        /// </summary>
        public ActionResult AddNewClientPO()
        {
            ClientNewAndAmendPO clientPO = new ClientNewAndAmendPO();

            // to get cost ceneter codes for all code types in cost center drop down           
            List<AB.CostCenter> cc = _accountsBusiness.GetAllCostCentersclient();
            // The full list and the amend list of cost centers come from separate business calls,
            // so the two dropdowns can hold different codes.
            List<CostCenter> cccodes = AutoMapper.Mapper.Map<List<AB.CostCenter>, List<CostCenter>>(cc);
            clientPO.AllCostCenters = cccodes;

            // to get cost ceneter codes for AMEND code types in cost center drop down           
            List<AB.CostCenter> ccAmend = _accountsBusiness.GetAmendCostCenters();
            List<CostCenter> ccAmendcodes = AutoMapper.Mapper.Map<List<AB.CostCenter>, List<CostCenter>>(ccAmend);
            clientPO.AmendCostCenters = ccAmendcodes;

            // to get clients from DB for DIRECT DROPDOWN
            List<AB.Client> clients = _accountsBusiness.GetAllClients();
            List<Client> cls = AutoMapper.Mapper.Map<List<AB.Client>, List<Client>>(clients);
            clientPO.AllClients = cls;

            // setting some default settings for some drop down like client PO
            clientPO.PONOamendList = new List<PONOamendList>
            {
              new PONOamendList { AmendPONO="0",  AmendPOName="-Please Select"}
            };

            // setting some default settings for some drop down like SubClient
            clientPO.SubClientList = new List<SubClient>
            {
              new SubClient { SubClientId=0,  SubClientCode="Select"}
            };

            // Creating mobilization advance dropdown
            clientPO.Mobadvance = new List<MobilizationAdv>
            {
              new MobilizationAdv { movadvid = "1",movadvname = "Yes" },
              new MobilizationAdv { movadvid="2",movadvname="No" },
            };

            // The PO number and sub-client lists each start with one placeholder, with ids "0" and
            // 0. This action loads no real entries for them.
            return View(clientPO);
        }

        public ActionResult AddNewClientPOAmend()
        {
            ClientNewAndAmendPO clientPO = new ClientNewAndAmendPO();

            // to get cost ceneter codes for all code types in cost center drop down           
            List<AB.CostCenter> cc = _accountsBusiness.GetAllCostCentersclient();
            List<CostCenter> cccodes = AutoMapper.Mapper.Map<List<AB.CostCenter>, List<CostCenter>>(cc);
            clientPO.AllCostCenters = cccodes;

            // to get cost ceneter codes for AMEND code types in cost center drop down           
            List<AB.CostCenter> ccAmend = _accountsBusiness.GetAmendCostCenters();
            List<CostCenter> ccAmendcodes = AutoMapper.Mapper.Map<List<AB.CostCenter>, List<CostCenter>>(ccAmend);
            clientPO.AmendCostCenters = ccAmendcodes;

            // to get clients from DB for DIRECT DROPDOWN
            List<AB.Client> clients = _accountsBusiness.GetAllClients();
            List<Client> cls = AutoMapper.Mapper.Map<List<AB.Client>, List<Client>>(clients);
            clientPO.AllClients = cls;

            // setting some default settings for some drop down like client PO
            clientPO.PONOamendList = new List<PONOamendList>
            {
              new PONOamendList { AmendPONO="0",  AmendPOName="-Please Select"}
            };

            // setting some default settings for some drop down like SubClient
            clientPO.SubClientList = new List<SubClient>
            {
              new SubClient { SubClientId=0,  SubClientCode="Select"}
            };

            // Creating mobilization advance dropdown
            clientPO.Mobadvance = new List<MobilizationAdv>
            {
              new MobilizationAdv { movadvid = "1",movadvname = "Yes" },
              new MobilizationAdv { movadvid="2",movadvname="No" },
            };

            // Renders the AddNewClientPOAmend view, which is the only difference from
            // AddNewClientPO.
            return View(clientPO);
        }

        #region Channelwise Cash
        [HttpPost]
        public JsonResult GetCash(string Cashcc)
        {
            // Returns the mapped cash transfer rows for the posted cost center code. Json without
            // AllowGet keeps the default DenyGet, which matches the POST-only attribute.
            List<AB.CCCashTransfer> c1 = _accountsBusiness.GetCash(Cashcc);
            List<CCCashTransfer> cc = AutoMapper.Mapper.Map<List<AB.CCCashTransfer>, List<CCCashTransfer>>(c1);
            return Json(cc);
        }
        #endregion

        #region BankPayments Print
        public ActionResult ViewPrintWithdraw(string Refno)
        {
            PrintBankpayments objprint = new PrintBankpayments();
            // Loads one print record by reference number and maps it to the model of the
            // PrintBankPayments partial.
            AB.PrintBankpayments objprint1 = _accountsBusiness.Getprint(Refno);
            objprint = AutoMapper.Mapper.Map<AB.PrintBankpayments, PrintBankpayments>(objprint1);
            return PartialView("PrintBankPayments", objprint);
        }


        #endregion

        #region GetCostCenterMenu
        [HttpPost]
        public JsonResult GetAllSessionCC()
        {

            // The cost-centre menu is cached per user and role for CACHE_TIME_CC hours.
            string cacheKey = SYSTEM_ACCESS_CACHE_KEY_CC + "_" + Session["UID"] + "_" + Session["Roleid"];
            // With UID 17 and Roleid 3 the key ends in "_17_3". A missing session value only adds
            // an empty segment here rather than failing. The cast throws if something other than a
            // List<MenuItems> is stored under the key.
            List<MenuItems> UserMenu = (List<MenuItems>)CacheHelper.Instance.GetValue(cacheKey);

            // Session is read with ToString only on a cache miss, so a missing UID or Roleid
            // throws here but not on a hit.
            if (UserMenu == null)
            {
                string userids = Session["UID"].ToString();
                string roleids = Session["Roleid"].ToString();
                List<AB.MenuItems> UserMenu1 = _accountsBusiness.GetACCCashCostCenterMenu(userids, roleids);
                UserMenu = AutoMapper.Mapper.Map<List<AB.MenuItems>, List<MenuItems>>(UserMenu1);

                // Any existing entry is deleted before the fresh list is added, with an absolute
                // expiry counted from UTC now. A hit skips both steps and returns the cached list
                // as it is.
                CacheHelper.Instance.Delete(cacheKey);
                CacheHelper.Instance.Add(cacheKey, UserMenu, DateTimeOffset.UtcNow.AddHours(CACHE_TIME_CC));
            }
            // Every call within the cache window returns the same list, so menu changes in the
            // data store show up only after the entry expires or is removed.
            return Json(UserMenu);
        }
        #endregion

        #region Journal Voucer
        public ActionResult JournalVoucher()
        {
            return View();
        }
        [HttpPost]
        public JsonResult GetLedger()
        {
            // Returns the mapped ledgers from the business layer as JSON for the journal voucher
            // page.
            List<AB.Ledgers> c1 = _accountsBusiness.GetLedger();
            List<Ledgers> cc = AutoMapper.Mapper.Map<List<AB.Ledgers>, List<Ledgers>>(c1);
            return Json(cc);
        }
        public JsonResult GetLedgerWithLID(int Lid)
        {
            // Lid is a non-nullable int, so a request without a numeric Lid fails at parameter
            // binding before this body runs.
            List<AB.Ledgers> c1 = _accountsBusiness.GetLedgerWithLID(Lid);
            List<Ledgers> cc = AutoMapper.Mapper.Map<List<AB.Ledgers>, List<Ledgers>>(c1);
            return Json(cc);
        }
        [HttpPost]
        public JsonResult Savejournal(JournalVoucherCreation Journal)
        {
            // save journal details //
            string msg = null;
            try
            {
                // to insert createdby
                Journal.Roleid = Convert.ToInt32(Session["Roleid"]);
                // Roleid goes through Convert.ToInt32 on the session object itself, so a missing
                // Roleid becomes 0 rather than throwing. A missing Createdby still throws on
                // ToString.
                Journal.CreatedBy = Session["Createdby"].ToString();

                AB.JournalVoucherCreation JDetails = new AB.JournalVoucherCreation();

                JDetails = AutoMapper.Mapper.Map<JournalVoucherCreation, AB.JournalVoucherCreation>(Journal);

                // The business layer's message is passed back unchanged, with no delay after the
                // save, unlike SaveRefund.
                msg = _accountsBusiness.Savejournal(JDetails);
            }
            catch (Exception ex) { throw ex; }

            return Json(new { JsonMessage = msg }, JsonRequestBehavior.AllowGet);
        }
        [HttpPost]
        public JsonResult GetCostCenterbyInvType(string InvType)
        {
            // Returns the cost centers that the business layer gives back for the posted InvType
            // value.
            List<AB.CostCenter> c1 = _accountsBusiness.GetCostCenterbyInvType(InvType);
            List<CostCenter> cc = AutoMapper.Mapper.Map<List<AB.CostCenter>, List<CostCenter>>(c1);
            return Json(cc);
        }
        #endregion
        #region TermLoanCreation
        public ActionResult TermLoanCreation()
        {
            // EMI frequency ids equal their display text (Daily through Yearly). The loan type ids
            // Capital and PurchaseofAssets are the values a posted model carries back.
            Termloancreation TLD = new Termloancreation();

            // for TL Info drop down emi
            TLD.Emis = new List<EMICount>
            {
                new EMICount { emiid = "Daily", emivalue = "Daily" },
                new EMICount { emiid="Weekly",emivalue="Weekly" },
                new EMICount { emiid="Monthly",emivalue="Monthly" },
                new EMICount { emiid="Yearly",emivalue="Yearly" }
            };
            //TL Infro drop down type
            TLD.Laontypes = new List<LoanMode>
            {
              new LoanMode{ loanttypeid = "Capital",loantypeName = "For Capital"},
              new LoanMode{loanttypeid ="PurchaseofAssets",loantypeName="For Purchase of Assets"}
            };

            // for agency code drop down
            List<AB.AgencyCode> agcodes1 = _accountsBusiness.GetAllAgencycodes();
            List<AgencyCode> agcodes = AutoMapper.Mapper.Map<List<AB.AgencyCode>, List<AgencyCode>>(agcodes1);
            TLD.AgencyCodes = agcodes;

            // to get banks for tl credit bank
            List<AB.BankDetails> Bank = _accountsBusiness.Getbanksfordeposit();
            // The credit bank list comes from Getbanksfordeposit, not from the Getbanks list used
            // on the other screens.
            List<BankDetails> transferBanks = AutoMapper.Mapper.Map<List<AB.BankDetails>, List<BankDetails>>(Bank);
            TLD.Transfer_BanksList = transferBanks;

            // for tl payment mode
            TLD.TranPayMode = new List<TLPaymentMode>
            {
              new TLPaymentMode { Mode= "Cheque", Mode_Desc="Cheque"},
              new TLPaymentMode { Mode= "RTGS/E-Trans", Mode_Desc="RTGS/E-Trans"},
              new TLPaymentMode { Mode= "DD", Mode_Desc="DD"}
            };

            return View(TLD);
        }
        /// <summary>
        /// Accepts POST only; session keys must be set.
        /// </summary>
        [HttpPost]
        public JsonResult SaveTLDetails(Termloancreation newtlDetails)
        {
            string msg = "";
            try
            {
                // Createdby and RoleId are stamped from session before mapping. RoleId needs a
                // numeric Roleid string, or a FormatException is rethrown and no save happens.
                newtlDetails.Createdby = Session["Createdby"].ToString();
                newtlDetails.RoleId = Convert.ToInt32(Session["Roleid"].ToString());

                AB.Termloancreation tlDetails = new AB.Termloancreation();

                tlDetails = AutoMapper.Mapper.Map<Termloancreation, AB.Termloancreation>(newtlDetails);

                msg = _accountsBusiness.SaveTLDetails(tlDetails);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { JsonMessage = msg }, JsonRequestBehavior.AllowGet);
        }
        #endregion
        #region Termlaon Payments
        public ActionResult TLPayments()
        {
            // The payment type list has a single Debit option, so it is the only value a posted
            // payment can carry from this dropdown.
            TermLoanPayment TLP = new TermLoanPayment();
            TLP.paymenttypes = new List<PaymentModes1>
            {
              new PaymentModes1{ paymenttypeid = "Debit", paymenttypeName = "Self Debit" }
            };
            // Loan numbers and withdrawal cheques start as empty lists, not null. GetAllloans
            // returns loan numbers by type as JSON.
            TLP.TermLoanlist = new List<Termloannos>();
            TLP.WdChequesList = new List<BankchequeNos>();

            // to get tl wd banks
            List<AB.BankDetails> Bank = _accountsBusiness.Getbanks();
            List<BankDetails> transferBanks = AutoMapper.Mapper.Map<List<AB.BankDetails>, List<BankDetails>>(Bank);
            TLP.TranBankFromList = transferBanks;

            // temp list for transfer mode(CHEQUE BASED ON)
            TLP.TranPayModeList = new List<TranPay_Mode>
            {
              new TranPay_Mode { Mode= "Cheque", Mode_Desc="Cheque"},
              new TranPay_Mode { Mode= "Cash", Mode_Desc="Cash"},
              new TranPay_Mode { Mode= "RTGS/E-Trans", Mode_Desc="RTGS/E-Trans"},
              new TranPay_Mode { Mode= "DD", Mode_Desc="DD"},
            };

            return PartialView("_TermLoanPayment", TLP);
        }
        [HttpPost]
        public JsonResult GetAllloans(string Type)
        {
            // Returns the mapped loan numbers for the posted Type as a JSON array.
            List<AB.Termloannos> c1 = _accountsBusiness.GetAllloans(Type);
            List<Termloannos> cc = AutoMapper.Mapper.Map<List<AB.Termloannos>, List<Termloannos>>(c1);
            return Json(cc);
        }
        [HttpPost]
        public JsonResult GetAgencycode(string Type)
        {
            // Maps the domain TermloanPayment rows returned for the posted Type to the
            // TermLoanPayment view model, so each JSON item has the full payment model shape.
            List<AB.TermloanPayment> c1 = _accountsBusiness.GetAgencycode(Type);
            List<TermLoanPayment> cc = AutoMapper.Mapper.Map<List<AB.TermloanPayment>, List<TermLoanPayment>>(c1);
            return Json(cc);
        }
        [HttpPost]
        public JsonResult SaveTermloanPaymentDetails(TermLoanPayment TLP)
        {
            string msg = "";
            try
            {
                TLP.Createdby = Session["Createdby"].ToString();
                TLP.RoleId = Convert.ToInt32(Session["Roleid"].ToString());

                AB.TermloanPayment tlDetails = new AB.TermloanPayment();

                // Createdby and RoleId are set from session just above so that the mapped domain
                // payment carries them to the business layer.
                tlDetails = AutoMapper.Mapper.Map<TermLoanPayment, AB.TermloanPayment>(TLP);

                msg = _accountsBusiness.Savetermloanpaymentdetails(tlDetails);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { JsonMessage = msg }, JsonRequestBehavior.AllowGet);
        }
        #endregion
        #region PageLevelConfiguration
        public ActionResult PageLevelconfig()
        {
            // The code lists start empty and only the existing page configurations are loaded. The
            // view rendered is PageConfiguration, not one named after this action.
            PageConfiguration1 PC = new PageConfiguration1();
            PC.CodesList = new List<Codes>();
            PC.AllCodesList = new List<AllCodes>();
            List<AB.PGConfig> rec = _accountsBusiness.GetAllConfigs();
            List<PGConfig> returnRecord = AutoMapper.Mapper.Map<List<AB.PGConfig>, List<PGConfig>>(rec);
            PC.pgconfiglist = returnRecord;
            return View("PageConfiguration", PC);
        }
        #endregion
        #region CostCenterDayLimitconfig
        public ActionResult CostCenterDayLimitconfig()
        {
            CostCenterDayLimitConfig CCDLC = new CostCenterDayLimitConfig();
            // Fills Codelist with the cost centers returned by GetCostCenters for the day-limit
            // form.
            List<AB.CCodes> cc = _accountsBusiness.GetCostCenters();
            List<CCodes> ccodes = AutoMapper.Mapper.Map<List<AB.CCodes>, List<CCodes>>(cc);
            CCDLC.Codelist = ccodes;
            return View("CostCenterDayLimitconfig", CCDLC);
        }
        [HttpPost]
        public JsonResult Getcodes(string code)
        {
            // Passes the posted code through and returns the mapped codes as a JSON array.
            List<AB.Codes> rec = _accountsBusiness.GetCodes(code);
            List<Codes> returnRecord = AutoMapper.Mapper.Map<List<AB.Codes>, List<Codes>>(rec);
            return Json(returnRecord);
        }
        [HttpPost]
        public JsonResult GetAllcodes(string code, string codetext, string codefor)
        {
            // All three posted strings go to the business layer unchanged and in this order. A
            // form value that is not posted binds as null.
            List<AB.AllCodes> rec = _accountsBusiness.GetAllcodes(code, codetext, codefor);
            List<AllCodes> returnRecord = AutoMapper.Mapper.Map<List<AB.AllCodes>, List<AllCodes>>(rec);
            return Json(returnRecord);
        }
        #endregion
    }
}
