/*
 * Serves the accounts screens for miscellaneous payments, unsecured loans, bank deposits, general
 * payables, general and GST taxes and client purchase orders, as one part of the partial
 * AccountsController class. Each action follows the same path. It calls the shared
 * _accountsBusiness field, converts the returned domain entities to the LanroMex view models with
 * the static AutoMapper Mapper, and then either renders a view or returns JSON. Form actions build
 * a view model whose dropdown lists are filled from the business layer or seeded with fixed
 * entries, and the POST endpoints return the lists or values those forms need on demand. Save and
 * update actions stamp the caller's identity from the Session keys "Createdby" and "Roleid" before
 * mapping, so those keys must be set earlier in the session.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using LanroMex.Models;
using AutoMapper;
using TalvaroLocalApplication.BusinessLayer;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using TalvaroTestApplication.Utilities;
using LanroMex.Models.Accounts;
using System.Collections.Generic;

namespace LanroMex.Controllers.Accounts
{
    public partial class AccountsController : Controller
    {
        /// <summary>
        /// Returns the deduction cost centers the business layer lists for Value as a JSON array.
        /// The mapping only converts the element type, so an empty business result gives an empty
        /// array.
        /// </summary>
        [HttpPost]
        public JsonResult BindMiscDedCC(string Value)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MiscDedCC> ResultLocalAPI = _accountsBusiness.Getmiscdedcc(Value);
            var ResultUI = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MiscDedCC>, List<LanroMex.Models.MiscDedCC>>(ResultLocalAPI);
            return Json(ResultUI);
        }
        /// <summary>
        /// Takes no filter and returns the same cash-payment cost-center list that Miscellaneous
        /// puts into MiscCcCodesList, so a client can reload those entries as JSON.
        /// </summary>
        [HttpPost]
        public JsonResult BinddednormalCC()
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CashpaymentCostCenter> ResultLocalAPI =
                _accountsBusiness.GetCashCostCenter();
            var ResultUI = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CashpaymentCostCenter>, List<LanroMex.Models.CashpaymentCostCenter>>(ResultLocalAPI);
            return Json(ResultUI);
        }
        /// <summary>
        /// Builds the miscellaneous payment form. Interest types, cash cost centers, clients and
        /// banks are loaded from the business layer now. The DCA, sub-DCA, sub-client and deduction
        /// cost-center lists start with a single "Please Select" entry whose id is 0 or "0", so
        /// their real entries are not loaded by this action.
        /// </summary>
        public ActionResult Miscellaneous()
        {
            Miscellaneous misc = new Miscellaneous();
            // Pre-fills the current local date as text: day, abbreviated month name and four-digit
            // year. No format provider is passed, so the month name follows the current thread
            // culture.
            misc.Date = DateTime.Now.ToString("dd-MMM-yyyy");
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Misc_IntrestTypes> MiscPaymentypes = _accountsBusiness.GetMiscPaymentTypes();
            List<LanroMex.Models.Accounts.Misc_IntrestTypes> listsmisc = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Misc_IntrestTypes>, List<LanroMex.Models.Accounts.Misc_IntrestTypes>>(MiscPaymentypes);
            misc.MiscIntrestTypesList = listsmisc;
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CashpaymentCostCenter> CashPaymentMainCC = _accountsBusiness.GetCashCostCenter();
            List<LanroMex.Models.CashpaymentCostCenter> cashPaymentMainCCList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CashpaymentCostCenter>, List<LanroMex.Models.CashpaymentCostCenter>>(CashPaymentMainCC);
            misc.MiscCcCodesList = cashPaymentMainCCList;
            // The single entry carries id 0 and the prompt text as its code, which gives the
            // dropdown a default before any DCA is chosen.
            misc.MiscDcaCodesList = new List<LanroMex.Models.DCA>()
            {
                new LanroMex.Models.DCA()
                {
                    DCAID = 0,
                    DCACode = "Please Select"
                }
            };
            misc.MiscSdcaCodesList = new List<LanroMex.Models.SubDCA>()
            {
                new LanroMex.Models.SubDCA()
                {
                    SubDCAID = 0,
                    SubDCACode = "Please Select"
                }
            };
            // Clients come from GetAllMiscClient, while the dependent sub-client list below starts
            // with only a placeholder.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MiscClient> ClientListResult = _accountsBusiness.GetAllMiscClient();
            var miscclientlist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MiscClient>, List<LanroMex.Models.MiscClient>>(ClientListResult);
            misc.Clientlist = miscclientlist;
            // SubClientCode is a string, so the placeholder value is "0" rather than the integer 0
            // used by the DCA placeholder.
            misc.Subclientlist = new List<LanroMex.Models.MiscSubClient>()
            {
                new LanroMex.Models.MiscSubClient()
                {
                    SubClientCode = "0",
                    SubClientName = "Please Select"
                }
            };
            misc.MiscSdcaCodesList = new List<LanroMex.Models.SubDCA>()
            {
                new LanroMex.Models.SubDCA()
                {
                    SubDCAID = 0,
                    SubDCAIDSTR = "Please Select"
                }
            };

            // CC_Id is a string here, so the placeholder id is "0". BindMiscDedCC returns entries
            // of the same MiscDedCC model type for this list.
            misc.MiscDedCcCodesList = new List<LanroMex.Models.MiscDedCC>()
            {
                new LanroMex.Models.MiscDedCC()
                {
                    CC_Id = "0",
                    CC_Code = "Please Select"
                }
            };
            // Starts with no cheque numbers. GetChequeNos returns entries of this BankchequeNos
            // type for a given bank name.
            misc.MiscChequesList = new List<LanroMex.Models.BankchequeNos>();
            // Banks for this form come from Getbanks, while UnSecuredLoan and GeneralPayable use
            // GetBankDetails and Deposit uses Getbanksfordeposit.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails> MiscBanksResult = _accountsBusiness.Getbanks();
            List<LanroMex.Models.BankDetails> miscBankList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(MiscBanksResult);
            misc.MiscBanksList = miscBankList;
            // Three fixed modes whose stored value and shown text are the same string. This list
            // uses the Accounts Pay_Mode type with Mode_Desc, unlike the PayMode type with
            // ModeDesc used by UnSecuredLoan and GeneralPayable.
            misc.MiscPayModeList = new List<LanroMex.Models.Accounts.Pay_Mode>()
            {
                new LanroMex.Models.Accounts.Pay_Mode()
                {
                    Mode = "Cheque",
                    Mode_Desc = "Cheque"
                },
                 new LanroMex.Models.Accounts.Pay_Mode()
                {
                    Mode = "RTGS/E-Trans",
                    Mode_Desc = "RTGS/E-Trans"
                },
                  new LanroMex.Models.Accounts.Pay_Mode()
                {
                    Mode = "DD",
                    Mode_Desc = "DD"
                }
            };

            return PartialView("_Miscellaneous", misc);
        }

        /// <summary>
        /// Stamps the creator and role from the session onto the posted model, maps it to the
        /// domain entity and returns the business layer's message string as {data: message}.
        /// </summary>
        [HttpPost]
        public JsonResult Savemisc(Miscellaneous misc)
        {
            string message = null;
            // Any exception from the session reads, the mapping or the save is caught and
            // rethrown, so the caller sees the failure instead of a JSON result.
            try
            {
                // ToString on a missing "Createdby" entry throws NullReferenceException. A missing
                // "Roleid" throws the same way, because ToString runs before Convert, and a
                // non-numeric role makes Convert.ToInt32 throw FormatException.
                misc.CreatedBy = Session["Createdby"].ToString();
                misc.RoleID = Convert.ToInt32(Session["Roleid"].ToString());
                var miscellaneous = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Miscellaneous();
                miscellaneous = Mapper.Map<Miscellaneous, TalvaroLocalApplication.BusinessLayer.DomainEntities.Miscellaneous>(misc);
                message = _accountsBusiness.Savemiscellaneousdetails(miscellaneous);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { data = message }, JsonRequestBehavior.AllowGet);
        }




        /// <summary>
        /// Builds the unsecured loan form with loan types and banks from the business layer. Its
        /// pay modes offer only RTGS/E-Trans and DD, with no Cheque entry, unlike the miscellaneous
        /// and general payment forms.
        /// </summary>
        public ActionResult UnSecuredLoan()
        {
            UnSecuredLoan unsecuredloan = new UnSecuredLoan();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UnsecuredLoanTypes> UnssecuredloanTypes = _accountsBusiness.GetUnsLoanPaymentTypes();
            List<LanroMex.Models.Accounts.UnsecuredLoanTypes> listUnssecureloanTypes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UnsecuredLoanTypes>, List<LanroMex.Models.Accounts.UnsecuredLoanTypes>>(UnssecuredloanTypes);
            unsecuredloan.UnsLoanTypeList = listUnssecureloanTypes;
            unsecuredloan.UnsLoanPayModesList = new List<LanroMex.Models.PayMode>()
            {
                new LanroMex.Models.PayMode()
                {
                    Mode="RTGS/E-Trans",
                    ModeDesc="RTGS/E-Trans"
                },
                    new LanroMex.Models.PayMode()
                {
                    Mode="DD",
                    ModeDesc="DD"
                }
            };
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails> UnsecuredBanks = _accountsBusiness.GetBankDetails();
            List<LanroMex.Models.BankDetails> listUnssecuredbanks = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(UnsecuredBanks);
            unsecuredloan.BankNamesList = listUnssecuredbanks;
            return PartialView("_UnSecuredLoan", unsecuredloan);
        }


        /// <summary>
        /// Answers with the full list that GetUnsecuredLoanNumbers returns, mapped to the UI model.
        /// </summary>
        [HttpPost]
        public JsonResult BindUnsLoan_No(string LoanType)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UnsecuredLoanNumbers> UnsecuredLoanNumbers = _accountsBusiness.GetUnsecuredLoanNumbers();
            List<LanroMex.Models.UnsecuredLoanNumbers> NumbersList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UnsecuredLoanNumbers>, List<LanroMex.Models.UnsecuredLoanNumbers>>(UnsecuredLoanNumbers);
            return Json(NumbersList);
        }

        /// <summary>
        /// Looks up loan details by the integer id. The result is still a list, so the client
        /// always receives an array. Because Loanid is a non-nullable int, a missing value cannot
        /// be bound and MVC raises an error before the method runs.
        /// </summary>
        [HttpPost]
        public JsonResult BindUnsLoan_Details(int Loanid)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan> UnsecuredLoanDetails = _accountsBusiness.GetUnsecuredLoanDetails(Loanid);
            List<LanroMex.Models.Accounts.UnSecuredLoan> UnsecuredLoanDetailResult = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan>, List<LanroMex.Models.Accounts.UnSecuredLoan>>(UnsecuredLoanDetails);
            return Json(UnsecuredLoanDetailResult);
        }

        /// <summary>
        /// Wraps the decimal as {data: amount}, the same shape the save actions use for their
        /// messages.
        /// </summary>
        [HttpPost]
        public JsonResult GetLoanReturnAmount(string Loanno)
        {
            decimal amount = _accountsBusiness.GetLoanReturnAmount(Loanno);
            return Json(new { data = amount }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Keyed by the loan number string, unlike BindUnsLoan_Details, which takes the numeric id.
        /// It returns mapped UnSecuredLoan rows as a JSON array.
        /// </summary>
        [HttpPost]
        public JsonResult GetLoanReturnDate(string LoanNumber)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan> ReturnDate = _accountsBusiness.GetLoanReturnDate(LoanNumber);
            List<LanroMex.Models.Accounts.UnSecuredLoan> ReturnDated = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan>, List<LanroMex.Models.Accounts.UnSecuredLoan>>(ReturnDate);
            return Json(ReturnDated);
        }

        /// <summary>
        /// Passes loandate unchanged to GetUnsLoanDedDCA and returns the resulting DCA rows, mapped
        /// like the other DCA lists.
        /// </summary>
        [HttpPost]
        public JsonResult GetLoanReturnDeductionDCA(string loandate)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA> ReturnDate = _accountsBusiness.GetUnsLoanDedDCA(loandate);
            List<LanroMex.Models.DCA> ReturnDated = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<LanroMex.Models.DCA>>(ReturnDate);
            return Json(ReturnDated);
        }

        /// <summary>
        /// Builds the bank deposit form from two business lists: deposit cost centers for the
        /// transfer cost-center choice, and the banks returned by Getbanksfordeposit.
        /// </summary>
        public ActionResult Deposit()
        {
            Deposit deposit = new Deposit();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDepositCostCenter> _cc = _accountsBusiness.GetBankDepositCostCenter();
            List<LanroMex.Models.BankDepositCostCenter> deposit_trnsfercc = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDepositCostCenter>, List<LanroMex.Models.BankDepositCostCenter>>(_cc);
            deposit.Transfer_CcList = deposit_trnsfercc;
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails> depositbanks = _accountsBusiness.Getbanksfordeposit();
            List<LanroMex.Models.BankDetails> depositbanklist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(depositbanks);
            deposit.Transfer_BanksList = depositbanklist;
            return PartialView("_Deposit", deposit);
        }

        /// <summary>
        /// Returns the amounts recorded against one deposit cost center. GetCCAmountUpdate returns
        /// the same shape but also passes a bank transaction id.
        /// </summary>
        [HttpPost]
        public JsonResult GetCCAmount(string CC)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDepositCostCenterAmount> _cc = _accountsBusiness.GetCCAmounts(CC);
            List<LanroMex.Models.BankDepositCostCenterAmount> _ccamounts = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDepositCostCenterAmount>, List<LanroMex.Models.BankDepositCostCenterAmount>>(_cc);
            return Json(_ccamounts);
        }

        /// <summary>
        /// Same output type as GetCCAmount, but GetCCAmountsNew also receives BankTranID, so the
        /// lookup can depend on the transaction being updated.
        /// </summary>
        [HttpPost]
        public JsonResult GetCCAmountUpdate(string CC, string BankTranID)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDepositCostCenterAmount> _cc = _accountsBusiness.GetCCAmountsNew(CC, BankTranID);
            List<LanroMex.Models.BankDepositCostCenterAmount> _ccamounts = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDepositCostCenterAmount>, List<LanroMex.Models.BankDepositCostCenterAmount>>(_cc);
            return Json(_ccamounts);
        }

        /// <summary>
        /// Serves both the new and the edit form for a general payment. The string "000" selects a
        /// blank form, and any other value is treated as a transaction reference to load.
        /// </summary>
        public ActionResult GeneralPayable(string TransactionRefno)
        {
            GeneralPayment generalpayment = new GeneralPayment();
            
            // A null TransactionRefno is not equal to "000", so it takes the update branch and is
            // passed to the lookup as null.
            if (TransactionRefno != "000")
            {
                // In this branch the model comes from the stored payment, so the cost-center, DCA
                // and sub-DCA lists hold whatever the mapping fills in. Only the new branch sets
                // them explicitly.
                TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayment DB_generalpayment = _accountsBusiness.GetGeneralPaymentsbyRefno(TransactionRefno);
                generalpayment = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayment, GeneralPayment>(DB_generalpayment);
                generalpayment.Action = "Update";
            }
            else
            {
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> Generalpaycclistresult = _accountsBusiness.GetAllCostCenters();
                List<LanroMex.Models.CostCenter> generalpaycclist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(Generalpaycclistresult);
                generalpayment.GenPayCCList = generalpaycclist;

                // DCA and sub-DCA start as placeholder-only lists whose code is "0" and whose
                // shown text is "-Please Select-".
                generalpayment.GenPayDcaList = new List<LanroMex.Models.DCA>()
                {
                    new LanroMex.Models.DCA()
                    {
                        DCACode = "0",
                        DCAIDSTR = "-Please Select-"
                    }
                };

                generalpayment.GenPaySubDcaList = new List<LanroMex.Models.SubDCA>()
                {
                    new LanroMex.Models.SubDCA()
                    {
                        SubDCACode = "0",
                        SubDCAIDSTR = "-Please Select-"
                    }
                };

                // Action tells the view which mode it is in: "New" here and "Update" in the other
                // branch.
                generalpayment.Action = "New";
            }
            
            // Banks and pay modes are set after the branch, so both the new and the update form
            // get them, replacing anything the mapping put in these two lists.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails> generalpaybankresult = _accountsBusiness.GetBankDetails();
            List<LanroMex.Models.BankDetails> generalpaybanklist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(generalpaybankresult);
            generalpayment.BankNamesList = generalpaybanklist;

            generalpayment.GenPayModeList = new List<LanroMex.Models.PayMode>()
            {
                new LanroMex.Models.PayMode()
                {
                    Mode="Cheque",
                    ModeDesc="Cheque"
                },
                 new LanroMex.Models.PayMode()
                {
                    Mode="RTGS/E-Trans",
                    ModeDesc="RTGS/E-Trans"
                },
                    new LanroMex.Models.PayMode()
                {
                    Mode="DD",
                    ModeDesc="DD"
                }
            };

            var html = PartialView("_GeneralPayable", generalpayment);
            return html;
        }

        [HttpPost]
        public JsonResult GetGeneralInvoiceDeatils(string InvoiceNo)
        {
            decimal amt = 5000;
            List<LanroMex.Models.Accounts.InvDetails> _invs = new List<LanroMex.Models.Accounts.InvDetails>();


            _invs.Add(new LanroMex.Models.Accounts.InvDetails
            {
                Inv_CC_Code = "CC-38484",
                Inv_DCA_Code = "DCA-239",
                Inv_SDCA_Code = "SDCA-10292",
                Inv_Amount = amt,
                Inv_Remarks = "Some Remarks about Invoice no",
                Inv_Name = "J.Sample"
            });
            return Json(_invs.ToList());
        }








        /// <summary>
        /// Loads the workflow statuses for the current role and renders the full view, not a
        /// partial, with them as the model.
        /// </summary>
        public ActionResult CreateTaxes(string activetab)
        {

            List<LanroMex.Models.MasterWorkFlowStatus> cvs = new List<LanroMex.Models.MasterWorkFlowStatus>();
            // Integer-plus-string concatenation gives "118," and then "118,120", which the
            // business call receives as one comma-separated status list.
            var statueslist = 118 + "," + 120;
            // Convert.ToInt32 on the session object returns 0 when "Roleid" is absent, so a
            // missing role is looked up as role 0 instead of failing.
            int RoleID = Convert.ToInt32(Session["Roleid"]);
            var masterWorkFlow = _accountsBusiness.GetMasterWorkFlowStatus(statueslist, RoleID);
            cvs = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterWorkFlowStatus>, List<LanroMex.Models.MasterWorkFlowStatus>>(masterWorkFlow);
            return View(cvs);
        }
        /// <summary>
        /// Prepares the general tax form with every DCA and a sub-DCA list holding only the "0"
        /// placeholder. AddNewGstTax builds the same model and adds the states list.
        /// </summary>
        public ActionResult AddNewGeneralTax()
        {
            CreateTaxes taxes = new CreateTaxes();
            var result = _accountsBusiness.GetAllDCA();
            var dCAs = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<LanroMex.Models.DCA>>(result);
            taxes.DcaCodeList = dCAs;
            taxes.SDcaCodeList = new List<LanroMex.Models.SubDCA>() { new LanroMex.Models.SubDCA() { SubDCACode = "0", SubDCAIDSTR = "-Please Select-" } };

            return PartialView("AddNewGeneralTax", taxes);
        }

        /// <summary>
        /// Only the role is stamped here, and CreatedBy is not read from the session, so the mapped
        /// entity carries whatever the posted form supplied. A missing "Roleid" converts to 0.
        /// </summary>
        [HttpPost]
        public JsonResult SaveGeneralTax(CreateTaxes createTax)
        {
            string msg = null;
            try
            {
                createTax.RoleId = Convert.ToInt32(Session["Roleid"]);
                var generaltaxes = new TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes();
                generaltaxes = Mapper.Map<CreateTaxes, TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes>(createTax);
                msg = _accountsBusiness.SaveGeneralTax(generaltaxes);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return Json(new { data = msg }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Starts from an empty list and maps only when the business layer returns rows, so an
        /// empty result still gives the grid an empty model. A null result from
        /// GetAllGeneralTaxDetials would make Any throw ArgumentNullException.
        /// </summary>
        public ActionResult ViewGeneralTaxesGrid()
        {
            List<LanroMex.Models.Accounts.CreateTaxes> taxes = new List<LanroMex.Models.Accounts.CreateTaxes>();
            var allGeneralTaxes = _accountsBusiness.GetAllGeneralTaxDetials();
            if (allGeneralTaxes.Any())
            {
                taxes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes>, List<LanroMex.Models.Accounts.CreateTaxes>>(allGeneralTaxes);
            }
            return PartialView("ViewGeneralTaxesGrid", taxes);
        }

        /// <summary>
        /// Same steps as SaveGeneralTax, including the role stamp that gives 0 for a missing
        /// "Roleid", but the mapped entity goes to UpdateGeneralTax.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateGeneralTax(CreateTaxes createTax)
        {
            string msg = null;
            try
            {
                createTax.RoleId = Convert.ToInt32(Session["Roleid"]);
                var generaltaxes = new TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes();
                generaltaxes = Mapper.Map<CreateTaxes, TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes>(createTax);
                msg = _accountsBusiness.UpdateGeneralTax(generaltaxes);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return Json(new { data = msg }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same DCA and sub-DCA setup as AddNewGeneralTax, plus the list of states from
        /// GetStatesList for the GST form.
        /// </summary>
        public ActionResult AddNewGstTax()
        {
            CreateTaxes taxes = new CreateTaxes();
            var result = _accountsBusiness.GetAllDCA();
            var dCAs = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<LanroMex.Models.DCA>>(result);
            taxes.DcaCodeList = dCAs;
            taxes.SDcaCodeList = new List<LanroMex.Models.SubDCA>() { new LanroMex.Models.SubDCA() { SubDCACode = "0", SubDCAIDSTR = "-Please Select-" } };

            var states = _accountsBusiness.GetStatesList();
            var statee = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<LanroMex.Models.State>>(states);
            taxes.StatesList = statee;
            return PartialView("AddNewGstTax", taxes);
        }

        /// <summary>
        /// Unlike the general tax actions, this also stamps CreatedBy. It uses ToString, so a
        /// missing "Createdby" session entry throws here, while a missing "Roleid" still converts
        /// to 0.
        /// </summary>
        [HttpPost]
        public JsonResult SaveGstTax(CreateTaxes createTax)
        {
            string msg = null;
            try
            {
                createTax.CreatedBy = Session["Createdby"].ToString();
                createTax.RoleId = Convert.ToInt32(Session["Roleid"]);
                var generaltaxes = new TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes();
                generaltaxes = Mapper.Map<CreateTaxes, TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes>(createTax);
                msg = _accountsBusiness.SaveGstTax(generaltaxes);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return Json(new { data = msg }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Mirrors ViewGeneralTaxesGrid over GetAllGstTaxDetials and renders the GST grid partial.
        /// The local variable keeps the general-tax name but holds GST rows.
        /// </summary>
        public ActionResult ViewGstTaxesGrid()
        {
            List<LanroMex.Models.Accounts.CreateTaxes> taxes = new List<LanroMex.Models.Accounts.CreateTaxes>();
            var allGeneralTaxes = _accountsBusiness.GetAllGstTaxDetials();
            if (allGeneralTaxes.Any())
            {
                taxes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes>, List<LanroMex.Models.Accounts.CreateTaxes>>(allGeneralTaxes);
            }
            return PartialView("ViewGstTaxesGrid", taxes);
        }

        /// <summary>
        /// Stamps only the role, like UpdateGeneralTax, so CreatedBy comes from the posted form
        /// before the entity goes to UpdateGstTax.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateGstTax(CreateTaxes createTax)
        {
            string msg = null;
            try
            {
                createTax.RoleId = Convert.ToInt32(Session["Roleid"]);
                var generaltaxes = new TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes();
                generaltaxes = Mapper.Map<CreateTaxes, TalvaroLocalApplication.BusinessLayer.DomainEntities.CreateTaxes>(createTax);
                msg = _accountsBusiness.UpdateGstTax(generaltaxes);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return Json(new { data = msg }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the client purchase orders the business layer finds for the given cost-center
        /// code as a JSON array.
        /// </summary>
        [HttpPost]
        public JsonResult GetPobyCC(string CCcode)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientPO> polist = _accountsBusiness.GetPobyCC(CCcode);
            List<LanroMex.Models.ClientPO> polistres = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientPO>, List<LanroMex.Models.ClientPO>>(polist);
            return Json(polistres);
        }

        /// <summary>
        /// The lookup is keyed by the bank name text, not an id. It returns the same BankchequeNos
        /// model that Miscellaneous starts as an empty MiscChequesList.
        /// </summary>
        [HttpPost]
        public JsonResult GetChequeNos(string bankname)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankchequeNos> bankcheques = _accountsBusiness.GetChequeNos(bankname);
            List<LanroMex.Models.BankchequeNos> listofchequenos = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankchequeNos>, List<LanroMex.Models.BankchequeNos>>(bankcheques);
            return Json(listofchequenos);
        }

        /// <summary>
        /// Stamps role and creator from the session and returns the business layer's string
        /// message. SavePO takes the same model but calls AddNewPO and returns a bool.
        /// </summary>
        [HttpPost]
        public JsonResult SaveAmendPO(LanroMex.Models.ClientNewAndAmendPO clientPo)
        {
            string msg = null;
            try
            {
                // Convert.ToInt32 gives 0 for a missing "Roleid", but ToString on a missing
                // "Createdby" throws, and the catch below rethrows it, so no JSON is sent.
                clientPo.RoleId = Convert.ToInt32(Session["Roleid"]);
                clientPo.Createdby = Session["Createdby"].ToString();
                var clientAmendPo = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO();
                clientAmendPo = Mapper.Map<LanroMex.Models.ClientNewAndAmendPO, TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO>(clientPo);
                msg = _accountsBusiness.SaveAmendPO(clientAmendPo);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return Json(new { data = msg }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// msg starts as false and is replaced by AddNewPO's result. Exceptions are rethrown, so
        /// the client only ever receives {data: true} or {data: false} after a completed call.
        /// </summary>
        [HttpPost]
        public JsonResult SavePO(LanroMex.Models.ClientNewAndAmendPO clientPo)
        {
            bool msg = false;
            try
            {
                clientPo.RoleId = Convert.ToInt32(Session["Roleid"]);
                clientPo.Createdby = Session["Createdby"].ToString();
                var clientAmendPo = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO();
                clientAmendPo = Mapper.Map<LanroMex.Models.ClientNewAndAmendPO, TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO>(clientPo);
                msg = _accountsBusiness.AddNewPO(clientAmendPo);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return Json(new { data = msg }, JsonRequestBehavior.AllowGet);
        }


    }

}
