/*
 * Serves the accounts screens of an ASP.NET MVC app: page actions build view models with dropdown
 * lists, and POST actions return JSON lookup lists or save results for client invoices,
 * receivables, client POs, invoice deductions, bank withdrawals and miscellaneous DCA lookups.
 * Most actions follow one shape: call the shared IAccountsBusinessLayer, convert the domain
 * entities to view models with the static AutoMapper Mapper, and return a view, a partial view or
 * Json. Lookup actions take the user's earlier selections as parameters, so they are called in
 * sequence (cost center, then client, then sub-client, then PO). Most save actions copy Createdby
 * and Roleid from Session onto the posted model before mapping, so they need a populated session.
 */
using AutoMapper;
using TalvaroLocalApplication.BusinessLayer;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using TalvaroTestApplication.Utilities;
using LanroMex.Models;
using LanroMex.Models.Accounts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace LanroMex.Controllers.Accounts
{
    [CustomAuthenticationFilter]
    public partial class AccountsController : Controller
    {
        /// <summary>
        /// Logging helper created in the constructor and passed into the business layer, so both
        /// log through the same instance.
        /// </summary>
        private INLogHelper _logHelper;
        /// <summary>
        /// Single gateway for every data read and save in this controller; each action converts its
        /// domain-entity results into LanroMex view models before returning them.
        /// </summary>
        private  IAccountsBusinessLayer _accountsBusiness;
        /// <summary>
        /// Builds the concrete dependencies directly rather than receiving them. MVC's default
        /// factory creates a controller per request, so each request gets its own helper and
        /// business-layer instance.
        /// </summary>
        public AccountsController()
        {
            _logHelper = new NLogHelper();
            _accountsBusiness = new AccountsBusinessLayer(_logHelper);
        }
        // GET: Accounts
        public ActionResult Index()
        {
            // Renders the default Index view with no model.
            return View();
        }

        #region Client Invoice Creation
        /// <summary>
        /// Builds the invoice-creation form model. Only the invoice-type list is loaded from the
        /// business layer. Every other list starts with a placeholder entry, and the JSON actions
        /// below return the real cost-center, client, sub-client and PO options.
        /// </summary>
        public ActionResult ClientInvoiceCreation()
        {
            ClientInvoiceCreation Inv = new ClientInvoiceCreation();
            // Only one invoice category is offered, and it is hard-coded rather than loaded.
            Inv.InvoiceCategoryList = new List<InvoiceCategory>(){new InvoiceCategory() { InsCategory = "InvoiceService", InsCategoryName = "Invoice Service" }
            };
            // The same invoice-type query is reused by ClientRecievables, so both screens show
            // identical type options.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCInvoiceType> lstCCInvTypes = _accountsBusiness.GetClientInvType();
            // Mapper.Map depends on the AutoMapper configuration for this domain/view-model pair.
            // A pair with no mapping configured fails here at runtime rather than at compile time.
            List<CCInvoiceType> lstcompCCInvTypes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCInvoiceType>, List<CCInvoiceType>>(lstCCInvTypes);
            Inv.InvoiceTypesList = lstcompCCInvTypes;

            // Each placeholder uses id 0 and the text "-Please Select-", so 0 serves as the
            // "nothing chosen" value for these dropdowns.
            Inv.CCCodesList = new List<CostCenter>(){new CostCenter()
                {
                 CC_Id=0,
                 CC_Code="-Please Select-"
                } };

            Inv.ClientIdsList = new List<Client>(){new Client()
                {
                 ClientID=0,
                 ClientCode="-Please Select-"
                } };

            Inv.SubClientIDsList = new List<SubClient>(){new SubClient()
                {SubClientId=0,
                 SubClientCode="-Please Select-"
                } };

            Inv.PONumbersList = new List<ClientPO>(){new ClientPO()
                {ClientPOId=0,
                 PONumber="-Please Select-"
                } };

            // Company and client tax-number lists use separate list instances with the same
            // placeholder shape.
            Inv.CompanyGSTlist = new List<TaxNo>(){new TaxNo()
                {
                 TaxNoID=0,
                 TaxNoName="-Please Select-"
                } };

            Inv.ClientGSTlist = new List<TaxNo>(){new TaxNo()
            {
             TaxNoID=0,
             TaxNoName="-Please Select-"
            } };

            // GST and TCS lists carry their values as strings: "0" marks the placeholder, and
            // "Yes" and "No" are the real choices, with text equal to value.
            Inv.GstApplicableList = new List<GSTApplicable>(){new GSTApplicable()
            {
                GSTvalue="0",
                GSTtext="-Please Select-"
            },
            new GSTApplicable()
            {
                  GSTvalue="Yes",
                  GSTtext="Yes"
            },
            new GSTApplicable()
            {
                GSTvalue="No",
                GSTtext="No"
            } };

            Inv.TCSApplicableList = new List<TCSApplicable>(){new TCSApplicable()
            {
                TCSvalue="0",
                TCStext="-Please Select-"
            },
            new TCSApplicable()
            {
                TCSvalue="Yes",
                TCStext="Yes"
            },
            new TCSApplicable()
            {
                TCSvalue="No",
                TCStext="No"
            } };

            return View(Inv);
        }

        /// <summary>
        /// Returns the list produced by the business layer's GetTCSDCASDCAS call, mapped to the
        /// invoice-creation view model. It takes no input, so the result does not depend on any
        /// earlier selection.
        /// </summary>
        [HttpPost]
        public JsonResult GetTCSDCASDCAS()
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation> lstCCInvTypes = _accountsBusiness.GetTCSDCASDCAS();
            List<LanroMex.Models.Accounts.ClientInvoiceCreation> lstcompCCInvTypes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation>, List<LanroMex.Models.Accounts.ClientInvoiceCreation>>(lstCCInvTypes);
            return Json(lstcompCCInvTypes);
        }

        /// <summary>
        /// First step of the invoice cascade: returns the cost centers for the chosen invoice
        /// sub-type.
        /// </summary>
        [HttpPost]
        public JsonResult GetCostCenterbySubType(string SubType)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> lstCCInvTypes = _accountsBusiness.GetCostCenterbySubType(SubType);
            List<LanroMex.Models.CostCenter> lstcompCCInvTypes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(lstCCInvTypes);
            return Json(lstcompCCInvTypes);
        }

        /// <summary>
        /// Second step: the invoice type and the chosen cost-center code narrow the client list.
        /// </summary>
        [HttpPost]
        public JsonResult GetClientbyCostCenter(string InvType, string CcCode)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Client> lstCCInvTypes = _accountsBusiness.GetClientbyCostCenter(InvType, CcCode);
            List<LanroMex.Models.Client> lstcompCCInvTypes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Client>, List<LanroMex.Models.Client>>(lstCCInvTypes);
            return Json(lstcompCCInvTypes);
        }

        /// <summary>
        /// Third step: the invoice type, cost center and client code together select the
        /// sub-clients.
        /// </summary>
        [HttpPost]
        public JsonResult GetSubClientsbyClient(string InvType, string CcCode, string Clientcode)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubClient> lstSubClients = _accountsBusiness.GetSubClientsbyClient(InvType, CcCode, Clientcode);
            List<LanroMex.Models.SubClient> lstcompSubClients = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubClient>, List<LanroMex.Models.SubClient>>(lstSubClients);
            return Json(lstcompSubClients);
        }

        /// <summary>
        /// Fourth step: returns the client POs for the chosen sub-client, cost center and client.
        /// The invoice type is not passed here.
        /// </summary>
        [HttpPost]
        public JsonResult GetSubClientPOForInvoice(string SubClient, string CcCode, string Clientcode)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientPO> lstSubClientsPOs = _accountsBusiness.GetSubClientPOForInvoice(SubClient, CcCode, Clientcode);
            List<LanroMex.Models.ClientPO> lstcompSubClientsPOs = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientPO>, List<LanroMex.Models.ClientPO>>(lstSubClientsPOs);
            return Json(lstcompSubClientsPOs);
        }

        /// <summary>
        /// Returns the tax DCA codes for a cost center and tax type on a given invoice date. The
        /// date arrives as a string and is passed through unparsed, so its format is whatever the
        /// business layer expects.
        /// </summary>
        [HttpPost]
        public JsonResult GetInvTaxDCA1(string CcCode, string TaxType, string invdate)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA> lstDCAs = _accountsBusiness.GetClientInvTaxDCACodes(CcCode, TaxType, invdate);
            List<LanroMex.Models.DCA> lstcompDCAs = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<LanroMex.Models.DCA>>(lstDCAs);
            return Json(lstcompDCAs);
        }

        /// <summary>
        /// Returns the sub-DCAs under one DCA code, for picking a sub-DCA after a DCA is chosen.
        /// </summary>
        [HttpPost]
        public JsonResult GetSubDCAbyDCA(string DCACode)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA> lstSubDCAs = _accountsBusiness.GetSubDCAbyDCA(DCACode);
            List<LanroMex.Models.SubDCA> lstcompSubDCAs = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>, List<LanroMex.Models.SubDCA>>(lstSubDCAs);
            return Json(lstcompSubDCAs);
        }

        /// <summary>
        /// Returns tax numbers filtered by DCA code and tax type.
        /// </summary>
        [HttpPost]
        public JsonResult GetClientInvTaxNos(string DCACode, string Taxtype)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TaxNo> lstTaxNos = _accountsBusiness.GetClientInvTaxNos(DCACode, Taxtype);
            List<LanroMex.Models.TaxNo> lstcompTaxNos = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.TaxNo>, List<LanroMex.Models.TaxNo>>(lstTaxNos);
            return Json(lstcompTaxNos);
        }

        /// <summary>
        /// Saves a client invoice. Session["Createdby"] must be set: ToString on a missing entry
        /// throws, and the catch rethrows. A missing Roleid becomes 0, because
        /// Convert.ToInt32(null) returns 0.
        /// </summary>
        [HttpPost]
        public JsonResult SaveClientInvoiceCreation(LanroMex.Models.Accounts.ClientInvoiceCreation clinetInv)
        {
            bool status = false;
            try
            {
                clinetInv.CreatedBy = (Session["Createdby"].ToString());
                clinetInv.Roleid = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation clientInvArgs = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation();
                clientInvArgs = Mapper.Map<LanroMex.Models.Accounts.ClientInvoiceCreation, TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation>(clinetInv);
                // The business layer's bool result is sent back as operationstatus. false means
                // the save reported failure, while an exception propagates instead of producing
                // JSON.
                status = _accountsBusiness.SaveClientInvoiceCreation(clientInvArgs);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { operationstatus = status }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Bank Receipts & Payaments
        /// <summary>
        /// Loads the workflow statuses visible to the current role for the bank receipts and
        /// payments page. The status ids are sent as one comma-separated string rather than a list.
        /// </summary>
        public ActionResult BankPayments()
        {
            List<LanroMex.Models.MasterWorkFlowStatus> lstStatus = new List<MasterWorkFlowStatus>();
            // Casts each WorkFlowStatus member to int and joins them with commas, with no spaces
            // and no trailing comma, in the order written: 17 members in all. For example, members
            // with values 5 and 7 would give "5,7". To add a status to this page, append another
            // ", + Convert.ToString((int)...)" term.
            string strStatuid = Convert.ToString((int)WorkFlowStatus.Invoice_Initiated_152) + "," + Convert.ToString((int)WorkFlowStatus.Invoice_Detail_Saved_154) + "," + Convert.ToString((int)WorkFlowStatus.Invoice_Uploaded_156) + "," + Convert.ToString((int)WorkFlowStatus.Invoice_Forwarded_158)
               + "," + Convert.ToString((int)WorkFlowStatus.Forwarded_Credit_Controller_160) + "," + Convert.ToString((int)WorkFlowStatus.Forwarded_CF_162) + "," + Convert.ToString((int)WorkFlowStatus.Forwarded_GroupHead_164) + "," + Convert.ToString((int)WorkFlowStatus.Forwarded_CFO_166)
               + "," + Convert.ToString((int)WorkFlowStatus.Approved_168) + "," + Convert.ToString((int)WorkFlowStatus.Rejected_170) + "," + Convert.ToString((int)WorkFlowStatus.Payment_Received_224) + "," + Convert.ToString((int)WorkFlowStatus.Forwarded_From_Credit_Controller_174)
               + "," + Convert.ToString((int)WorkFlowStatus.Forwarded_From_CF_176) + "," + Convert.ToString((int)WorkFlowStatus.Forwarded_From_GH_178) + "," + Convert.ToString((int)WorkFlowStatus.Forwarded_From_CFO_180) + "," + Convert.ToString((int)WorkFlowStatus.Approved_182)
               + "," + Convert.ToString((int)WorkFlowStatus.Partial_Payment_246);

            // A missing Roleid becomes 0 here, so the status query then runs for role 0.
            int intRoldeId = Convert.ToInt32(Session["Roleid"]);
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterWorkFlowStatus> lstwrkflwSts = _accountsBusiness.GetMasterWorkFlowStatus(strStatuid, intRoldeId);
            lstStatus = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterWorkFlowStatus>, List<LanroMex.Models.MasterWorkFlowStatus>>(lstwrkflwSts);
            return View(lstStatus);
        }
        /// <summary>
        /// Builds the receivables partial view with three lists loaded from the business layer:
        /// payment types, invoice types and banks. Unlike ClientInvoiceCreation, these lists get no
        /// placeholder entry.
        /// </summary>
        public ActionResult ClientRecievables()
        {
            ClientRecievables clientRcv = new ClientRecievables();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.PaymentTypes> lstpaymenttype = _accountsBusiness.GetPaymentTypes();
            List<LanroMex.Models.PaymentTypes> lstcomppaymenttype = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.PaymentTypes>, List<LanroMex.Models.PaymentTypes>>(lstpaymenttype);
            clientRcv.PaymentTypesList = lstcomppaymenttype;



            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCInvoiceType> lstInvTypes = _accountsBusiness.GetClientInvType();
            List<LanroMex.Models.CCInvoiceType> lstcompInvTypes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCInvoiceType>, List<LanroMex.Models.CCInvoiceType>>(lstInvTypes);
            clientRcv.InvoiceTypesList = lstcompInvTypes;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails> lstbankdetails = _accountsBusiness.GetBankDetails();
            List<LanroMex.Models.BankDetails> lstcompbankdetails = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(lstbankdetails);
            clientRcv.BankNamesList = lstcompbankdetails;
            return PartialView("_ClientRecievables", clientRcv);
        }

        /// <summary>
        /// Returns the vendor payable partial view with no model, so that view must not rely on
        /// model data.
        /// </summary>
        public ActionResult VendorInvoicePayable()
        {
            return PartialView("_VendorInvoicePayable");
        }


        /// <summary>
        /// Returns every cost center, with no filter.
        /// </summary>
        [HttpPost]
        public JsonResult BindClientRec_AllCccodes()
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> cc = _accountsBusiness.GetAllCostCenters();
            List<LanroMex.Models.CostCenter> compcc = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(cc);
            return Json(compcc);
        }

        /// <summary>
        /// The parameter is named SubType but is passed to the by-invoice-type query, so callers
        /// must send the invoice type under the name SubType.
        /// </summary>
        [HttpPost]
        public JsonResult BindClientRec_Cccodes(string SubType)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> cc = _accountsBusiness.GetCostCenterbyInvType(SubType);
            List<LanroMex.Models.CostCenter> compcc = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(cc);
            return Json(compcc);
        }

        /// <summary>
        /// Returns the client POs for a cost center, the next step after a cost center is picked on
        /// the receivables screen.
        /// </summary>
        [HttpPost]
        public JsonResult BindClientRec_PoNumbers(string CC)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientPO> lstClientpo = _accountsBusiness.GetClientInvPObyCC(CC);
            List<LanroMex.Models.ClientPO> lstcompclientpo = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientPO>, List<LanroMex.Models.ClientPO>>(lstClientpo);
            return Json(lstcompclientpo);
        }

        /// <summary>
        /// Returns the invoices matching both a cost center and a PO number.
        /// </summary>
        [HttpPost]
        public JsonResult BindClientRec_InvoiceNumbers(string CC, string PO)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoice> lstclninv = _accountsBusiness.GetClientInvNobyCCPO(CC, PO);
            List<LanroMex.Models.ClientInvoice> lstcompclninv = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoice>, List<LanroMex.Models.ClientInvoice>>(lstclninv);
            return Json(lstcompclninv);
        }

        /// <summary>
        /// invid is a non-nullable int, so a request without it fails parameter binding before the
        /// body runs. The result is a list even though a single id is given.
        /// </summary>
        [HttpPost]
        public JsonResult ClientRec_GetInvoiceDetials(int invid)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation> lstclninvDB = _accountsBusiness.GetClientInvDetailsbyId(invid);
            List<LanroMex.Models.Accounts.ClientInvoiceCreation> lstClnInv = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientInvoiceCreation>, List<LanroMex.Models.Accounts.ClientInvoiceCreation>>(lstclninvDB);
            return Json(lstClnInv);
        }

        /// <summary>
        /// Returns the tax lines recorded against one invoice id.
        /// </summary>
        [HttpPost]
        public JsonResult BindClientRec_GetTaxDetials(int invid)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientTaxes> lsttax = _accountsBusiness.GetClientInvTaxDetails(invid);
            List<LanroMex.Models.Accounts.ClientTaxes> lstcomptax = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientTaxes>, List<LanroMex.Models.Accounts.ClientTaxes>>(lsttax);
            return Json(lstcomptax);
        }

        /// <summary>
        /// Calls the same business method as BindClientRec_Deduction_CCcodes, so the same data is
        /// exposed under two action names.
        /// </summary>
        [HttpPost]
        public JsonResult GetCCForCleintInvDeduction(string CCCode)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> lstclinv = _accountsBusiness.GetCCForCleintInvDeduction(CCCode);
            List<LanroMex.Models.CostCenter> lstcompclinv = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(lstclinv);
            return Json(lstcompclinv);
        }

        /// <summary>
        /// Calls the same business method as BindClientRec_Deduction_DCA.
        /// </summary>
        [HttpPost]
        public JsonResult GetDCAForCleintInvDeduction(string CcCode)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA> lstclinv = _accountsBusiness.GetDCAForCleintInvDeduction(CcCode);
            List<LanroMex.Models.DCA> lstcompclinv = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<LanroMex.Models.DCA>>(lstclinv);
            return Json(lstcompclinv);
        }

        /// <summary>
        /// Saves a client receivable. The business layer returns a string status, not a bool, and
        /// it is passed to the client unchanged, so the client must interpret its text. Session
        /// preconditions match SaveClientInvoiceCreation.
        /// </summary>
        [HttpPost]
        public JsonResult SaveClientInvoiceRecievable(LanroMex.Models.Accounts.ClientRecievables clinetRec)
        {
            string status = null;
            try
            {
                clinetRec.Roleid = Convert.ToInt32(Session["Roleid"]);
                clinetRec.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientRecievables clientInvRecRgs = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientRecievables();
                clientInvRecRgs = Mapper.Map<LanroMex.Models.Accounts.ClientRecievables, TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientRecievables>(clinetRec);
                status = _accountsBusiness.SaveClientInvoiceRecievable(clientInvRecRgs);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { operationstatus = status }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns the cost-center detail partial view for one code.
        /// </summary>
        public ActionResult viewcostcenter(string CCcode)
        {

            List<LanroMex.Models.viewcostcenter> obj = new List<viewcostcenter>();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.viewcostcenter> obj1 = _accountsBusiness.GetCCDetailsbyCcCode(CCcode);
            // When the query returns no rows, mapping is skipped and the empty list created above
            // goes to the view. If the query returned null, Any() would throw here.
            if (obj1.Any())
            {
                obj = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.viewcostcenter>, List<LanroMex.Models.viewcostcenter>>(obj1);
            }

            return PartialView("viewcostcenter", obj);
        }
        #endregion

        #region Client new And Amend Po
        /// <summary>
        /// Same status-loading pattern as BankPayments, but only two statuses are included: amend
        /// approved and new approved.
        /// </summary>
        public ActionResult ClientNewAndAmendPO()
        {
            List<LanroMex.Models.MasterWorkFlowStatus> lstStatus = new List<MasterWorkFlowStatus>();
            string strStatuid = Convert.ToString((int)WorkFlowStatus.Amend_Appoved_122) + "," + Convert.ToString((int)WorkFlowStatus.New_Approved_124);
            int intRoldeId = Convert.ToInt32(Session["Roleid"]);
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterWorkFlowStatus> lstwrkflwSts = _accountsBusiness.GetMasterWorkFlowStatus(strStatuid, intRoldeId);
            lstStatus = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MasterWorkFlowStatus>, List<LanroMex.Models.MasterWorkFlowStatus>>(lstwrkflwSts);
            return View(lstStatus);

        }

        /// <summary>
        /// The parameter is a client code string, even though the action and business method names
        /// say ClientID.
        /// </summary>
        [HttpPost]
        public JsonResult GetSubClientsbyClientID(string clientcode)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubClient> lstSubClients = _accountsBusiness.GetSubClientsbyClientID(clientcode);
            List<LanroMex.Models.SubClient> lstcompSubClients = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubClient>, List<LanroMex.Models.SubClient>>(lstSubClients);
            return Json(lstcompSubClients);
        }

        /// <summary>
        /// Maps the posted PO model as received and adds it. No session values are copied onto it
        /// here, unlike the other save actions. The bool result is returned as operationstatus, and
        /// exceptions propagate.
        /// </summary>
        [HttpPost]
        public JsonResult SaveNewPO(LanroMex.Models.ClientNewAndAmendPO clientPo)
        {
            bool status = false;
            try
            {
                TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO NewClientPo = new TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO();
                NewClientPo = Mapper.Map<LanroMex.Models.ClientNewAndAmendPO, TalvaroLocalApplication.BusinessLayer.DomainEntities.ClientNewAndAmendPO>(clientPo);
                status = _accountsBusiness.AddNewPO(NewClientPo);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { operationstatus = status }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Client Invoice Deduction
        /// <summary>
        /// Deduction-screen lookup of cost centers by code. It shares its business call with
        /// GetCCForCleintInvDeduction.
        /// </summary>
        [HttpPost]
        public JsonResult BindClientRec_Deduction_CCcodes(string CC_code)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> cc = _accountsBusiness.GetCCForCleintInvDeduction(CC_code);
            List<LanroMex.Models.CostCenter> compcc = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(cc);
            return Json(compcc);
        }

        [HttpPost]
        public JsonResult BindClientRec_Deduction_DCA(string CC_code)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA> cc = _accountsBusiness.GetDCAForCleintInvDeduction(CC_code);
            List<LanroMex.Models.DCA> compcc = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<LanroMex.Models.DCA>>(cc);
            return Json(compcc);
        }

        /// <summary>
        /// Takes a DCA id, while GetSubDCAForCleintInvDeductionbycode below takes a DCA code. The
        /// two call different business methods, so callers must send the matching key.
        /// </summary>
        [HttpPost]
        public JsonResult BindClientRec_Deduction_SubDCA(string DCAID)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA> lstsdca = _accountsBusiness.GetSubDCAForCleintInvDeduction(DCAID);
            List<LanroMex.Models.SubDCA> lstcompsdca = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>, List<LanroMex.Models.SubDCA>>(lstsdca);
            return Json(lstcompsdca);
        }

        [HttpPost]
        public JsonResult GetSubDCAForCleintInvDeductionbycode(string DCACode)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA> lstsdca = _accountsBusiness.GetSubDCAForCleintInvDeductionbycode(DCACode);
            List<LanroMex.Models.SubDCA> lstcompsdca = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>, List<LanroMex.Models.SubDCA>>(lstsdca);
            return Json(lstcompsdca);
        }
        #endregion

        #region Vouchersation Withdrawal
        /// <summary>
        /// Builds the withdrawal partial view model: banks come from the business layer, cheque
        /// numbers start empty, and payment modes are hard-coded.
        /// </summary>
        public ActionResult Withdrawal()
        {
            Withdrawal withdrawal = new Withdrawal();
            // The list starts empty so the view has a non-null list to render. BindWdCheques
            // returns cheque numbers once a bank name is known.
            withdrawal.WdChequesList = new List<BankchequeNos>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails> lststatecodes = _accountsBusiness.Getbanks();
            List<LanroMex.Models.BankDetails> lstcompstatecodes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(lststatecodes);
            withdrawal.WdBanksList = lstcompstatecodes;
            // Three fixed pay modes, each with Mode equal to Mode_Desc, so the submitted value
            // matches the displayed text. There is no placeholder entry, so the first mode is a
            // real choice.
            withdrawal.WdPayModeList = new List<Pay_Mode>(){new Pay_Mode()
                {
                    Mode="Cheque",
                    Mode_Desc="Cheque"
                },
                new Pay_Mode()
                {
                    Mode="RTGS/E-Trans",
                    Mode_Desc="RTGS/E-Trans"
                },
                new Pay_Mode()
                {
                    Mode="DD",
                    Mode_Desc="DD"
                }};

            return PartialView("_Withdrawal", withdrawal);
        }

        /// <summary>
        /// Returns the cheque numbers for the given bank name. The key is the name, not an id.
        /// </summary>
        [HttpPost]
        public JsonResult BindWdCheques(string BankName)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankchequeNos> lstbnkcheques = _accountsBusiness.GetChequeNos(BankName);
            List<LanroMex.Models.BankchequeNos> lstcompbnkcheques = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankchequeNos>, List<LanroMex.Models.BankchequeNos>>(lstbnkcheques);
            return Json(lstcompbnkcheques);
        }
        /// <summary>
        /// Saves a bank withdrawal. Unlike the other save actions, Roleid is read with ToString()
        /// before conversion, so a missing Roleid throws instead of becoming 0. A missing Createdby
        /// also throws, and the catch rethrows it.
        /// </summary>
        [HttpPost]
        public JsonResult NewSavebankwithdrawlDetails(LanroMex.Models.Accounts.Withdrawal newbankwithdrawlDetails)
        {
            string status = "";
            try
            {
                newbankwithdrawlDetails.Createdby = Session["Createdby"].ToString();
                newbankwithdrawlDetails.RoleID = Convert.ToInt32(Session["Roleid"].ToString());
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Withdrawal bankwithdrawlrgs = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Withdrawal();
                bankwithdrawlrgs = Mapper.Map<LanroMex.Models.Accounts.Withdrawal, TalvaroLocalApplication.BusinessLayer.DomainEntities.Withdrawal>(newbankwithdrawlDetails);
                // The business layer's string result becomes operationstatus. The status starts as
                // an empty string, so an empty value is what the client sees if the business layer
                // returns it unchanged.
                status = _accountsBusiness.Savebankwithdrawldetails(bankwithdrawlrgs);
            }
            catch (Exception ex) { throw ex; }
            return Json(new { operationstatus = status }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Miscellanious DCA
        /// <summary>
        /// Returns DCAs for miscellaneous entries by cost center and date. The date is passed as an
        /// unparsed string.
        /// </summary>
        [HttpPost]
        public JsonResult BindMiscDCA(string CC_code, string date)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA> cc = _accountsBusiness.GetDCAFormisc(CC_code, date);
            List<LanroMex.Models.DCA> compcc = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<LanroMex.Models.DCA>>(cc);
            return Json(compcc);
        }
        /// <summary>
        /// Returns the sub-DCAs for the selected DCA in the miscellaneous flow.
        /// </summary>
        [HttpPost]
        public JsonResult BindMiscSDCA(string DCA)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA> cc = _accountsBusiness.GetSDCAFormisc(DCA);
            List<LanroMex.Models.SubDCA> compcc = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>, List<LanroMex.Models.SubDCA>>(cc);
            return Json(compcc);
        }
        /// <summary>
        /// Returns the miscellaneous sub-clients for a client id given as a string, mapped to
        /// MiscSubClient rather than SubClient.
        /// </summary>
        [HttpPost]
        public JsonResult BindMiscsubclient(string Clientid)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MiscSubClient> cc = _accountsBusiness.GetSubclientMisc(Clientid);
            List<LanroMex.Models.MiscSubClient> compcc = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.MiscSubClient>, List<LanroMex.Models.MiscSubClient>>(cc);
            return Json(compcc);
        }
        #endregion
    }
}
