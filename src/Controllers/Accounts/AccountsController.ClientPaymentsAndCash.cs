/*
 * Backs the account screens for client retention, hold and advance payments, general and cash
 * payments, and unsecured loans. Each form action builds a view model from _accountsBusiness
 * lookups, with one placeholder entry in each dependent dropdown. The POST lookup actions return
 * JSON lists so the page can narrow its choices step by step: client, then sub-client, then cost
 * center, then purchase order, then invoices. Data moves between the business-layer domain
 * entities and the web models through the static AutoMapper mapper, so a mapping must be
 * configured for each type pair used. The save actions stamp the posted model with the creator and
 * role from session state, map it to a domain entity, and return the business layer's status
 * string as SaveResults.
 */
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex.Models;
using LanroMex.Models.Accounts;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace LanroMex.Controllers.Accounts
{
    public partial class AccountsController : Controller
    {
        /// <summary>
        /// A TransRefno of "000" opens an empty entry form. Any other value, including null, is
        /// treated as a reference whose stored retention record is loaded for editing.
        /// </summary>
        public ActionResult ClientRetentionPayment(string TransRefno)
        {
            RetentionPayment retNew = new RetentionPayment();
            if (TransRefno != "000")
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.RetentionPayment retResult = new TalvaroLocalApplication.BusinessLayer.DomainEntities.RetentionPayment();
                retResult = _accountsBusiness.GetVerificationRetentionDetailsbyRefno(TransRefno);
                // The loaded record is mapped onto a fresh view model, which replaces retNew. This
                // branch fills no client, sub-client, PO or cost-center list itself, so those
                // lists hold only what the mapping produced.
                retNew = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.RetentionPayment, LanroMex.Models.Accounts.RetentionPayment>(retResult);
                retNew.Action = "Update";

            }
            else
            {
                //Get Clients
                var ret_Clients = _accountsBusiness.GetRetentPayInvClients();
                // Only the client list is loaded for a new entry. The sub-client, PO and
                // cost-center lists each start with a single placeholder with id 0, and the JSON
                // lookup actions below fill them as the user picks each level.
                var RetClients = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Client>, List<LanroMex.Models.Client>>(ret_Clients);
                retNew.RetClientList = RetClients;

                //Set SubClients Default
                retNew.RetsubClientList = new List<SubClient>() { new SubClient() { SubClientId = 0, SubClientCode = "-Please Select-" } };
                //Set PO Default
                retNew.RetPOList = new List<ClientPO>() { new ClientPO() { ClientPOId = 0, PONumber = "-Please Select-" } };
                //Set CC Default
                retNew.RetCCList = new List<CostCenter>() { new CostCenter() { CC_Id = 0, CC_Code = "-Please Select-" } };


                retNew.Action = "New";
            }
            // Banks and payment modes are set after both branches, so the edit form gets them too.
            // Each of the four modes uses the same text for Mode and ModeDesc, so the value posted
            // back matches the label shown.
            var banks = _accountsBusiness.GetBankDetails();
            var b = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(banks);
            retNew.BankNamesList = b;
            retNew.PayModeList = new List<PayMode>() { new PayMode() { Mode = "Cheque", ModeDesc = "Cheque" }, new PayMode() { Mode = "Cash", ModeDesc = "Cash" }, new PayMode() { Mode = "RTGS/E-Trans", ModeDesc = "RTGS/E-Trans" },
                        new PayMode(){ Mode="DD",ModeDesc="DD"}
            };

            return View("ClientRetentionPayment", retNew);
        }


        /// <summary>
        /// First step of the retention cascade: returns the sub-clients for the chosen client code,
        /// as a JSON array that replaces the placeholder list on the page.
        /// </summary>
        [HttpPost]
        public JsonResult GetInvSubClientbyClient(string ClientCode)
        {


            var Sub_clients = _accountsBusiness.GetRetentPayInvSubClients(ClientCode);
            var subClients = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubClient>, List<LanroMex.Models.SubClient>>(Sub_clients);


            return Json(subClients);
        }

        /// <summary>
        /// Cost centers are filtered by both the client code and the sub-client code picked in the
        /// earlier steps.
        /// </summary>
        [HttpPost]
        public JsonResult GetInvCostCentersByClient(string ClientCode, string SClientcode)
        {
            var cc_clients = _accountsBusiness.GetRetentPayInvCCbyClients(ClientCode, SClientcode);

            var Costcenters = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(cc_clients);

            return Json(Costcenters);
        }

        /// <summary>
        /// Purchase orders are narrowed by all three earlier selections, so the page must send the
        /// client, sub-client and cost-center codes together.
        /// </summary>
        [HttpPost]
        public JsonResult GetRetentPayInvPO(string ClientCode, string SClientcode, string CCCode)
        {
            var po_clients = _accountsBusiness.GetRetentPayInvPO(ClientCode, SClientcode, CCCode);
            var po = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientPO>, List<LanroMex.Models.ClientPO>>(po_clients);

            return Json(po);
        }

        /// <summary>
        /// Last step of the cascade: returns the invoice rows matching all four selections, mapped
        /// to the web invoice model.
        /// </summary>
        [HttpPost]
        public JsonResult GetRetentPayInvDetails(string ClientCode, string SClientcode, string CCCode, string PO)
        {
            var Inv_Clients = _accountsBusiness.GetRetentPayInvDetails(ClientCode, SClientcode, CCCode, PO);
            var InvPo = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation>, List<LanroMex.Models.Accounts.ClientInvoiceCreation>>(Inv_Clients);
            return Json(InvPo);
        }

        [HttpPost]
        public JsonResult SaveClientRetentionPayment(RetentionPayment retPay)
        {
            string savestatus = null;
            try
            {
                // Createdby and Roleid are written after model binding, so any values the browser
                // posted for them are overwritten. A missing Createdby session entry makes
                // ToString throw, while a missing Roleid converts to 0.
                retPay.Createdby = Session["Createdby"].ToString();
                retPay.Roleid = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.RetentionPayment savePay = new TalvaroLocalApplication.BusinessLayer.DomainEntities.RetentionPayment();
                savePay = AutoMapper.Mapper.Map<RetentionPayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.RetentionPayment>(retPay);
                // The status string from the business layer is passed to the page unchanged, with
                // no interpretation here.
                savestatus = _accountsBusiness.SaveClientRetentionPayment(savePay);
            }
            catch (Exception ex)
            {
                // The catch rethrows, so a failure reaches the caller as an error response rather
                // than as a SaveResults value.
                throw ex;
            }

            // The HttpPost attribute already limits this action to POST, so AllowGet does not open
            // it to GET requests.
            return Json(new { SaveResults = savestatus }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Mirrors ClientRetentionPayment, with the same "000" rule for a new entry, but uses the
        /// hold-payment business calls and renders the ClientHoldPayment view.
        /// </summary>
        public ActionResult HoldPayment(string TransRefno)
        {
            HoldPayment holdNew = new HoldPayment();
            if (TransRefno != "000")
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HoldPayment HoldResult = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HoldPayment();
                HoldResult = _accountsBusiness.GetVerificationHoldDetailsbyRefno(TransRefno);
                holdNew = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HoldPayment, HoldPayment>(HoldResult);
                holdNew.Action = "Update";

            }
            else
            {
                //Get Clients
                var ret_Clients = _accountsBusiness.GetHoldPayInvClients();
                // The hold cost-center placeholder sets CC_Code and CC_Name and leaves CC_Id
                // unset, whereas the retention form sets CC_Id to 0 and only CC_Code.
                var RetClients = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Client>, List<LanroMex.Models.Client>>(ret_Clients);
                holdNew.HoldClientList = RetClients;

                //Set SubClients Default
                holdNew.HoldsubClientList = new List<SubClient>() { new SubClient() { SubClientId = 0, SubClientCode = "-Please Select-" } };
                //Set PO Default
                holdNew.HoldPOList = new List<ClientPO>() { new ClientPO() { ClientPOId = 0, PONumber = "-Please Select-" } };
                //Set CC Default
                holdNew.HoldCCList = new List<CostCenter>() { new CostCenter() { CC_Code = "-Please Select-", CC_Name = "-Please Select-" } };

                holdNew.Action = "New";
            }
            var banks = _accountsBusiness.GetBankDetails();
            var b = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(banks);
            holdNew.BankNamesList = b;
            // The hold form gets the same four payment modes, stored in HoldModeList instead of
            // PayModeList.
            holdNew.HoldModeList = new List<PayMode>() { new PayMode() { Mode = "Cheque", ModeDesc = "Cheque" }, new PayMode() { Mode = "Cash", ModeDesc = "Cash" }, new PayMode() { Mode = "RTGS/E-Trans", ModeDesc = "RTGS/E-Trans" },
                        new PayMode(){ Mode="DD",ModeDesc="DD"}
            };

            return View("ClientHoldPayment", holdNew);
        }

        /// <summary>
        /// First step of the hold cascade: sub-clients for the chosen client code.
        /// </summary>
        [HttpPost]
        public JsonResult GetHoldPayInvSubClients(string ClientCode)
        {
            var Sub_clients = _accountsBusiness.GetHoldPayInvSubClients(ClientCode);
            var subClients = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubClient>, List<LanroMex.Models.SubClient>>(Sub_clients);

            return Json(subClients);
        }

        /// <summary>
        /// Hold cost centers depend on both the client code and the sub-client code.
        /// </summary>
        [HttpPost]
        public JsonResult GetHoldPayInvCCbyClients(string ClientCode, string SClientcode)
        {
            var cc_clients = _accountsBusiness.GetHoldPayInvCCbyClients(ClientCode, SClientcode);

            var Costcenters = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(cc_clients);

            return Json(Costcenters);
        }

        /// <summary>
        /// Hold purchase orders are filtered by client, sub-client and cost-center codes together.
        /// </summary>
        [HttpPost]
        public JsonResult GetHoldPayInvPO(string ClientCode, string SClientcode, string CCCode)
        {
            var po_clients = _accountsBusiness.GetHoldPayInvPO(ClientCode, SClientcode, CCCode);
            var po = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientPO>, List<LanroMex.Models.ClientPO>>(po_clients);

            return Json(po);
        }

        /// <summary>
        /// Returns the hold invoice rows for the four selections as a JSON array.
        /// </summary>
        [HttpPost]
        public JsonResult GetHoldPayInvDetails(string ClientCode, string SClientcode, string CCCode, string PO)
        {
            var Inv_Clients = _accountsBusiness.GetHoldPayInvDetails(ClientCode, SClientcode, CCCode, PO);
            var InvPo = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation>, List<LanroMex.Models.Accounts.ClientInvoiceCreation>>(Inv_Clients);
            return Json(InvPo);
        }

        [HttpPost]
        public JsonResult SaveClientHoldPayment(HoldPayment holdPay)
        {
            string savestatus = null;
            try
            {
                // Stamps the record the same way as the retention save: a missing Createdby
                // throws, and a missing Roleid becomes 0.
                holdPay.Createdby = Session["Createdby"].ToString();
                holdPay.Roleid = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HoldPayment savePay = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HoldPayment();
                savePay = AutoMapper.Mapper.Map<HoldPayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.HoldPayment>(holdPay);
                savestatus = _accountsBusiness.SaveClientHoldPayment(savePay);
            }
            catch (Exception ex)
            {
                // Rethrows, so a failed save never produces a SaveResults response.
                throw ex;
            }

            return Json(new { SaveResults = savestatus }, JsonRequestBehavior.AllowGet);
        }


        //---------Client Advance Payment


        public ActionResult ClientAdvancePayment(int Transactionid = 0)
        {
            // Transactionid defaults to 0 when absent from the request, and 0 selects a new entry.
            // Any other id loads the stored advance payment.
            AdvancePayment AdvancePayNew = new AdvancePayment();
            if (Transactionid != 0)
            {
                var AdvancePay = _accountsBusiness.GetAdvancePaybyId(Transactionid);
                AdvancePayNew = AutoMapper.Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.AdvancePayment, LanroMex.Models.Accounts.AdvancePayment>(AdvancePay);
                // The dependent lists are rebuilt from the loaded record so its saved choices are
                // available: sub-clients by its Client, cost centers by its SubClient, and
                // deductions by its BankTransactionRefNo.
                var Sub_clients = _accountsBusiness.GetAdvPayPOSubClients(AdvancePayNew.Client);
                var Sub_clientsList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubClient>, List<LanroMex.Models.SubClient>>(Sub_clients);
                AdvancePayNew.AdvsubClientList = Sub_clientsList;
                var cc_clients = _accountsBusiness.GetAdvPayPOCC(AdvancePayNew.SubClient);
                var AdvCCList = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(cc_clients);
                AdvancePayNew.AdvCCList = AdvCCList;
                var Deductions = _accountsBusiness.GetClientDeductions(AdvancePayNew.BankTransactionRefNo);
                var Deductionlist = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientDeductions>, List<LanroMex.Models.Accounts.ClientDeductions>>(Deductions);
                AdvancePayNew.Deductionlist = Deductionlist;
            }
            else
            {
                // This sub-client placeholder uses the code "0" with its text in
                // SubClientCodename, unlike the retention and hold forms, which put the text in
                // SubClientCode.
                AdvancePayNew.AdvsubClientList = new List<SubClient>() { new SubClient() { SubClientCode = "0", SubClientCodename = "-Please Select-" } };

                AdvancePayNew.AdvCCList = new List<CostCenter>() { new CostCenter() { CC_Id = 0, CC_Code = "-Please Select-" } };
            }
            //Get Clients
            var ret_Clients = _accountsBusiness.GetAdvPayPOClients();
            // The client list is loaded after either branch, so both new and edit forms receive
            // it.
            var RetClients = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Client>, List<LanroMex.Models.Client>>(ret_Clients);
            AdvancePayNew.AdvClientList = RetClients;

            // The PO list is reset to the placeholder on both branches, including edit, so the
            // page must call GetAdvPayPO to show real purchase orders.
            AdvancePayNew.AdvPOList = new List<ClientPO>() { new ClientPO() { ClientPOId = 0, PONumber = "-Please Select-" } };

            var banks = _accountsBusiness.GetBankDetails();
            var b = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(banks);
            AdvancePayNew.BankNamesList = b;
            return View("ClientAdvancePayment", AdvancePayNew);
        }

        /// <summary>
        /// First step of the advance-payment cascade: sub-clients for the chosen client.
        /// </summary>
        [HttpPost]
        public JsonResult GetAdvPayPOSubClients(string ClientCode)
        {
            var Sub_clients = _accountsBusiness.GetAdvPayPOSubClients(ClientCode);
            var subClients = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubClient>, List<LanroMex.Models.SubClient>>(Sub_clients);

            return Json(subClients);
        }

        /// <summary>
        /// Unlike the retention and hold lookups, advance-payment cost centers are filtered by the
        /// sub-client code alone.
        /// </summary>
        [HttpPost]
        public JsonResult GetAdvPayPOCC(string SubClientCode)
        {
            var cc_clients = _accountsBusiness.GetAdvPayPOCC(SubClientCode);

            var Costcenters = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(cc_clients);

            return Json(Costcenters);
        }

        /// <summary>
        /// Purchase orders for the advance form are narrowed by client, sub-client and cost-center
        /// codes.
        /// </summary>
        [HttpPost]
        public JsonResult GetAdvPayPO(string ClientCode, string SubClientCode, string CCcode)
        {
            var po_clients = _accountsBusiness.GetAdvPayPO(ClientCode, SubClientCode, CCcode);
            var po = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientPO>, List<LanroMex.Models.ClientPO>>(po_clients);

            return Json(po);
        }


        /// <summary>
        /// This action answers POST only. The role is read
        /// before the user, so a missing role alone does not stop the save.
        /// </summary>
        [HttpPost]
        public JsonResult SaveClientAdvancePayment(AdvancePayment advPay)
        {
            string savestatus = null;
            try
            {
                advPay.Roleid = Convert.ToInt32(Session["Roleid"]);
                advPay.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.AdvancePayment savePay = new TalvaroLocalApplication.BusinessLayer.DomainEntities.AdvancePayment();
                savePay = AutoMapper.Mapper.Map<AdvancePayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.AdvancePayment>(advPay);
                // The mapped domain entity goes to the business layer, and its status string is
                // returned unchanged as SaveResults.
                savestatus = _accountsBusiness.SaveClientAdvancePayment(savePay);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { SaveResults = savestatus }, JsonRequestBehavior.AllowGet);
        }

        //Retention and Deductions end here

        [HttpPost]
        public JsonResult GetDCAByCC(string CCCode)
        {
            // Returns the DCA entries for one cost-center code as a JSON array of web models.
            var dca_result = _accountsBusiness.GetDCAByCC(CCCode);
            var dca = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<LanroMex.Models.DCA>>(dca_result);
            return Json(dca);
        }


        //Save General Payment

        [HttpPost]
        public JsonResult SaveGeneralPayment(GeneralPayment generalPay)
        {
            string savestatus = null;
            try
            {
                generalPay.Createdby = Session["Createdby"].ToString();
                // Roleid is converted through ToString first, so a missing Roleid session entry
                // throws here instead of becoming 0. For example, "3" yields 3, while a
                // non-numeric value raises FormatException, which the catch rethrows.
                generalPay.Roleid = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayment generalPayment = new TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayment();
                generalPayment = AutoMapper.Mapper.Map<LanroMex.Models.Accounts.GeneralPayment, TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayment>(generalPay);
                // The business layer receives the mapped general payment, and its status string
                // becomes SaveResults.
                savestatus = _accountsBusiness.SaveGeneralPayment(generalPayment);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { SaveResults = savestatus }, JsonRequestBehavior.AllowGet);
        }


        //Save New Unsecured Loan
        [HttpPost]
        public JsonResult SaveNewUnsecuredLoan(UnSecuredLoan newUnsLoan)
        {
            string savestatus = null;
            try
            {
                // Uses the same stamping as the other saves: a missing Createdby throws, and a
                // missing Roleid becomes 0.
                newUnsLoan.Createdby = Session["Createdby"].ToString();
                newUnsLoan.Roleid = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan unsloan = new TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan();

                unsloan = AutoMapper.Mapper.Map<UnSecuredLoan, TalvaroLocalApplication.BusinessLayer.DomainEntities.UnSecuredLoan>(newUnsLoan);
                // The unsecured loan is saved through the business layer, and its returned status
                // goes to the page as SaveResults.
                savestatus = _accountsBusiness.SaveNewUnsecuredLoan(unsloan);


            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { SaveResults = savestatus }, JsonRequestBehavior.AllowGet);

        }
        // CASH Payments start 
        public ActionResult CashPayments(string activetab)
        {
            List<MasterWorkFlowStatus> lstWorkStatus = new List<MasterWorkFlowStatus>();
            // The int on the left meets a string, so + concatenates rather than adds, producing
            // "146,148", a comma-separated id list passed with the role.
            string wfId = 146 + "," + 148;
            // Convert.ToInt32 on a missing session value returns 0, so the lookup then runs with
            // role 0 instead of failing.
            int rid = Convert.ToInt32(Session["Roleid"]);
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterWorkFlowStatus> lstProcessAuditInfo = _accountsBusiness.GetMasterWorkFlowStatus(wfId, rid);
            lstWorkStatus = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterWorkFlowStatus>, List<LanroMex.Models.MasterWorkFlowStatus>>(lstProcessAuditInfo);
            // Renders the view named after the action, with the mapped workflow status list as its
            // model.
            return View(lstWorkStatus);
        }

        /// <summary>
        /// Returns the supplier cash partial with no model, so that view gets no data from this
        /// action.
        /// </summary>
        public ActionResult SupplierCashPayment()
        {
            return PartialView("_SupplierCashPayment");
        }


        /// <summary>
        /// Returns the service-provider cash partial with no model.
        /// </summary>
        public ActionResult ServiceProviderCashPayment()
        {
            return PartialView("_ServiceProviderCashPayments");
        }
        public ActionResult GeneralPayablebyCash()
        {
            GeneralPayablebyCash generalcashpayment = new GeneralPayablebyCash();
            // Offers two transaction modes with the string ids "1" and "2". These ids are what the
            // page holds when a mode is chosen.
            generalcashpayment.GICashTransactionmode = new List<GICash_TransactionMode>() { new GICash_TransactionMode() { GICashPaymentModeid = "1", GICashPaymentModeName = "Self Debit" },
            new GICash_TransactionMode(){GICashPaymentModeid="2",GICashPaymentModeName="Debit From Other CC"}};

            // Both values are read with ToString, so a session without UID or Roleid throws before
            // anything is loaded.
            string uid = Session["UID"].ToString();
            string roleid = Session["Roleid"].ToString();

            // The accountant cost centers are looked up by the current user id and role id
            // together.
            var lstcostCenter = _accountsBusiness.GetACCCashCostCenter(uid, roleid);
            var costcenter = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.AccountantCostCenter>, List<LanroMex.Models.AccountantCostCenter>>(lstcostCenter);
            generalcashpayment.AccountantCostCenter = costcenter;
            // The cash cost-center, account-head and sub-account-head lists each start with a
            // single "0" placeholder. GetAllCashCC, GetAllCashDCAs and GetCashSDCA supply the real
            // entries.
            generalcashpayment.GICashCostCenter = new List<CashpaymentCostCenter>() { new CashpaymentCostCenter { CC_Id = "0", CC_Code = "Please Select" } };
            generalcashpayment.GICashAccountHead = new List<GICash_AccountHead>() { new GICash_AccountHead { GICashDCACodeID = "0", GICashDCACodeName = "Please Select" } };
            generalcashpayment.GICashSubAccountHead = new List<GICash_SubAccountHead>() { new GICash_SubAccountHead { GICashSDCACodeID = "0", GICashSDCACodeName = "Please Select" } };
            return PartialView("_GeneralPayablebyCash", generalcashpayment);
        }

        [HttpPost]
        public JsonResult GetAllCashCC(string cc, string Type)
        {
            // Both arguments are passed to the business layer unchanged, and the mapped cost
            // centers come back as JSON.
            var Costcenters = _accountsBusiness.GetCashCC(cc, Type);
            var CC = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CashpaymentCostCenter>, List<LanroMex.Models.CashpaymentCostCenter>>(Costcenters);
            return Json(CC);
        }

        [HttpPost]
        public JsonResult GetAllCashDCAs(string Cashcc)
        {
            // Returns the account heads for the selected cash cost center.
            var dca = _accountsBusiness.GetCashDCA(Cashcc);
            var Acctdca = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CashpaymentAccountHead>, List<LanroMex.Models.CashpaymentAccountHead>>(dca);
            return Json(Acctdca);
        }
        [HttpPost]
        public JsonResult GetCCCash(string Cashcc)
        {
            // Returns the GeneralPayablebyCash rows the business layer holds for the given cost
            // center, mapped to the web model.
            var Details = _accountsBusiness.GetCCCash(Cashcc);
            var Improvised = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCash>, List<LanroMex.Models.Accounts.GeneralPayablebyCash>>(Details);
            return Json(Improvised);
        }

        [HttpPost]
        public JsonResult GetCashSDCA(string Cashdca)
        {
            // Returns the sub-account heads for the selected account head, the last level of the
            // cash cascade.
            var sdca = _accountsBusiness.GetCashSDCA(Cashdca);
            var Acctsdca = AutoMapper.Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CashpaymentSubAccountHead>, List<LanroMex.Models.CashpaymentSubAccountHead>>(sdca);
            return Json(Acctsdca);
        }
        [HttpPost]
        public JsonResult NewSaveGeneralCashPaymentDetails(GeneralPayablebyCash newGeneralcashpaymentDetails)
        {
            string Savestatus = "";
            try
            {
                // Creator and role come from session, overwriting posted values. Because Roleid
                // goes through ToString, a missing entry throws rather than becoming 0.
                newGeneralcashpaymentDetails.Createdby = Session["Createdby"].ToString();
                newGeneralcashpaymentDetails.RoleID = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCash generalpayment = new TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCash();
                generalpayment = AutoMapper.Mapper.Map<LanroMex.Models.Accounts.GeneralPayablebyCash, TalvaroLocalApplication.BusinessLayer.DomainEntities.GeneralPayablebyCash>(newGeneralcashpaymentDetails);
                Savestatus = _accountsBusiness.SaveGeneralCashPaymentDetails(generalpayment);
            }
            catch (Exception ex)
            {
                // Rethrows, so the SaveResults response is returned only when the save call
                // completes.
                throw ex;
            }
            return Json(new { SaveResults = Savestatus }, JsonRequestBehavior.AllowGet);
        }
    }

}
