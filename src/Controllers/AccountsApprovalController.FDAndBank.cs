/*
 * Serves the verification and approval screens for FD operations (open, partial, close and
 * interest) and for bank withdrawals, deposits and transfers. Each area follows the same pattern:
 * a bare page action renders its view, and a Grid action reads the role id from session and lists
 * the records pending for that role. A View action loads one record by transaction reference or
 * id, and an Update view adds the bank and payment-mode dropdown lists. The POST Approve and
 * Update actions stamp Createdby and the role id from session onto the posted model, map it to the
 * business-layer entity, and call _accountsBusiness. They return that call's string as JSON
 * {status}.
 */
using AutoMapper;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex.Models;
using LanroMex.Models.Accounts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BusinessLayer = TalvaroLocalApplication.BusinessLayer;

namespace LanroMex.Controllers
{
    public partial class AccountsApprovalController : Controller
    {
        /// <summary>
        /// Loads one open FD by transaction reference and maps it to the view model. The bank list
        /// and the payment-mode list are attached only when the mapped Status is exactly the string
        /// "0". For any other status both lists are left as the mapping produced them.
        /// </summary>
        public ActionResult VerifyOpenFDView(string TransactionRefno)
        {
            FDPayments c = new FDPayments();
            BusinessLayer.DomainEntities.FDPayments open = _accountsBusiness.GetOpenFDbyTransno(TransactionRefno);
            c = Mapper.Map<BusinessLayer.DomainEntities.FDPayments, FDPayments>(open);
            if (c.Status == "0")
            {
                List<BusinessLayer.DomainEntities.BankDetails> results = _accountsBusiness.Getbanks();
                List<Models.BankDetails> dt = Mapper.Map<List<BusinessLayer.DomainEntities.BankDetails>, List<Models.BankDetails>>(results);
                c.PaymentBankList = dt;
                // RTGS/E-Trans is the only mode offered for an open FD. Mode and Mode_Desc hold
                // the same text, so the value posted back is identical to the label shown.
                c.FDPaymentmodeList = new List<Pay_Mode>() { new Pay_Mode() { Mode = "RTGS/E-Trans", Mode_Desc = "RTGS/E-Trans" } };
            }

            return View("VerifyOpenFDView", c);
        }
        /// <summary>
        /// Approves an open FD posted from the verification form. Createdby and Roleid are
        /// overwritten from session before mapping, so any values the client sent for them are
        /// replaced. The business layer's result string is passed through unchanged as the JSON
        /// status.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveOpenFD(FDPayments apprfd)
        {
            string strApproveResult = null;
            try
            {
                // A missing Createdby session entry makes ToString throw here. The catch below
                // rethrows it, so the request fails instead of returning a status.
                apprfd.Createdby = Session["Createdby"].ToString();
                // Convert.ToInt32 on the raw session object gives 0 when the entry is null. The
                // later actions call ToString first, and there a missing entry throws instead.
                apprfd.Roleid = Convert.ToInt32(Session["Roleid"]);
                BusinessLayer.DomainEntities.FDPayments apprval = new BusinessLayer.DomainEntities.FDPayments();
                // The mapping runs after the session stamps so that the domain entity carries
                // Createdby and Roleid.
                apprval = Mapper.Map<FDPayments, BusinessLayer.DomainEntities.FDPayments>(apprfd);
                strApproveResult = _accountsBusiness.ApproveOpenFD(apprval);
            }
            catch (Exception ex)
            {
                // No exception is converted into a status value. Every failure propagates out of
                // the action to the MVC pipeline.
                throw ex;
            }
            return Json(new { status = strApproveResult }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Saves edits to an open FD. It stamps and maps exactly like ApproveOpenFD but calls
        /// UpdateOpenFD, and it also converts the null Roleid session entry to 0.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateOpenFD(FDPayments updateopenfd)
        {
            string strUpdateResult = null;
            try
            {
                updateopenfd.Createdby = Session["Createdby"].ToString();
                updateopenfd.Roleid = Convert.ToInt32(Session["Roleid"]);
                BusinessLayer.DomainEntities.FDPayments apprval = new BusinessLayer.DomainEntities.FDPayments();
                apprval = Mapper.Map<FDPayments, BusinessLayer.DomainEntities.FDPayments>(updateopenfd);
                strUpdateResult = _accountsBusiness.UpdateOpenFD(apprval);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = strUpdateResult }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Renders its default view with no model.
        /// </summary>
        public ActionResult VerifyPartialFD()
        {
            return View();
        }
        /// <summary>
        /// Lists the partial FD records pending verification for the role in session. The role id
        /// is passed to the business layer as a string.
        /// </summary>
        public ActionResult VerifyPartialFDGrid()
        {
            List<FDPayments> vpartiallist = new List<FDPayments>();
            // ToString throws if the Roleid session entry is missing, and this action has no catch
            // block around it.
            string roldid = Session["Roleid"].ToString();
            List<BusinessLayer.DomainEntities.FDPayments> results = _accountsBusiness.GetVerificationPartialFD(roldid);
            // An empty result keeps the empty list created above, so the view always gets a list.
            // A null result would make Any throw ArgumentNullException.
            if (results.Any())
            {
                vpartiallist = Mapper.Map<List<BusinessLayer.DomainEntities.FDPayments>, List<FDPayments>>(results);
            }

            return View("VerifyPartialFDGrid", vpartiallist);
        }
        /// <summary>
        /// Loads one partial FD by transaction reference. Unlike the open FD view, it attaches no
        /// bank or payment-mode lists.
        /// </summary>
        public ActionResult VerifyPartialFDView(string TransactionRefno)
        {
            FDPayments c = new FDPayments();
            BusinessLayer.DomainEntities.FDPayments partial = _accountsBusiness.GetPartialFDbyTransno(TransactionRefno);
            c = Mapper.Map<BusinessLayer.DomainEntities.FDPayments, FDPayments>(partial);

            return View("VerifyPartialFDView", c);
        }
        /// <summary>
        /// Loads a closing FD through GetCloseFDbyTransno. It renders the VerifyPartialFDView view,
        /// so close and partial records share one form.
        /// </summary>
        public ActionResult VerifyCloseFDView(string TransactionRefno)
        {
            FDPayments c = new FDPayments();
            BusinessLayer.DomainEntities.FDPayments closefd = _accountsBusiness.GetCloseFDbyTransno(TransactionRefno);
            c = Mapper.Map<BusinessLayer.DomainEntities.FDPayments, FDPayments>(closefd);

            return View("VerifyPartialFDView", c);
        }
        /// <summary>
        /// Approves a partial FD using the same stamp, map and call sequence as ApproveOpenFD,
        /// routed to ApprovePartialFD.
        /// </summary>
        [HttpPost]
        public JsonResult ApprovePartialFD(FDPayments apprPfd)
        {
            string strApproveResult = null;
            try
            {
                apprPfd.Createdby = Session["Createdby"].ToString();

                // The role id goes through ToString before conversion. A missing entry therefore
                // throws NullReferenceException rather than becoming 0, and non-numeric text
                // throws FormatException.
                apprPfd.Roleid = Convert.ToInt32(Session["Roleid"].ToString());
                BusinessLayer.DomainEntities.FDPayments apprPfdVal = new BusinessLayer.DomainEntities.FDPayments();
                apprPfdVal = Mapper.Map<FDPayments, BusinessLayer.DomainEntities.FDPayments>(apprPfd);
                strApproveResult = _accountsBusiness.ApprovePartialFD(apprPfdVal);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = strApproveResult }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Saves edits to a partial FD through UpdateParitalFD, keeping that spelling for both the
        /// action and the business method.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateParitalFD(FDPayments fdPay)
        {
            string strUpdateResult = null;
            try
            {
                fdPay.Createdby = Session["Createdby"].ToString();
                fdPay.Roleid = Convert.ToInt32(Session["Roleid"].ToString());
                BusinessLayer.DomainEntities.FDPayments apprtfdVal = new BusinessLayer.DomainEntities.FDPayments();
                apprtfdVal = Mapper.Map<FDPayments, BusinessLayer.DomainEntities.FDPayments>(fdPay);
                strUpdateResult = _accountsBusiness.UpdateParitalFD(apprtfdVal);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = strUpdateResult }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Renders its default view with no model.
        /// </summary>
        public ActionResult VerifyCloseFD()
        {
            return View();
        }
        /// <summary>
        /// Lists the close FD records pending verification for the role in session. As with the
        /// partial grid, an empty result leaves an empty list for the view.
        /// </summary>
        public ActionResult VerifyCloseFDGrid()
        {
            List<FDPayments> vclosedlist = new List<FDPayments>();
            string roleid = Session["Roleid"].ToString();
            List<BusinessLayer.DomainEntities.FDPayments> results = _accountsBusiness.GetVerificationCloseFD(roleid);
            if (results.Any())
            {
                vclosedlist = Mapper.Map<List<BusinessLayer.DomainEntities.FDPayments>, List<FDPayments>>(results);
            }

            return View("VerifyCloseFDGrid", vclosedlist);
        }
        /// <summary>
        /// Renders its default view with no model.
        /// </summary>
        public ActionResult VerifyFDInterest()
        {
            return View();
        }
        /// <summary>
        /// Lists the FD interest records pending verification for the current role. The role id is
        /// passed on as the raw session string.
        /// </summary>
        public ActionResult VerifyFDInterestGrid()
        {
            List<FDPayments> vinterestlist = new List<FDPayments>();
            string roleid = Session["Roleid"].ToString();
            List<BusinessLayer.DomainEntities.FDPayments> results = _accountsBusiness.GetVerificationFDInterest(roleid);

            // The mapping is skipped for an empty result, so the view receives the empty list
            // created above.
            if (results.Any())
            {
                vinterestlist = Mapper.Map<List<BusinessLayer.DomainEntities.FDPayments>, List<FDPayments>>(results);
            }

            return View("VerifyFDInterestGrid", vinterestlist);
        }
        /// <summary>
        /// Loads one FD interest record by transaction reference into its own VerifyFDInterestView.
        /// </summary>
        public ActionResult VerifyFDInterestView(string TransactionRefno)
        {
            FDPayments c = new FDPayments();
            BusinessLayer.DomainEntities.FDPayments interest = _accountsBusiness.GetFDInterestbyTransno(TransactionRefno);
            c = Mapper.Map<BusinessLayer.DomainEntities.FDPayments, FDPayments>(interest);

            return View("VerifyFDInterestView", c);
        }
        /// <summary>
        /// Approves an FD interest record: the session fields are stamped, the model is mapped, and
        /// ApproveFDInterest's string is returned as the JSON status.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveFDInterest(FDPayments apprfdInt)
        {
            string strApproveResult = null;
            try
            {
                apprfdInt.Createdby = Session["Createdby"].ToString();
                apprfdInt.Roleid = Convert.ToInt32(Session["Roleid"].ToString());
                BusinessLayer.DomainEntities.FDPayments apprfditVal = new BusinessLayer.DomainEntities.FDPayments();
                apprfditVal = Mapper.Map<FDPayments, BusinessLayer.DomainEntities.FDPayments>(apprfdInt);
                strApproveResult = _accountsBusiness.ApproveFDInterest(apprfditVal);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = strApproveResult }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Saves edits to an FD interest record through UpdateFDInterest, using the same session
        /// stamping as the approve action.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateFDInterest(FDPayments fdPay)
        {
            string strUpdateResult = null;
            try
            {
                fdPay.Createdby = Session["Createdby"].ToString();
                fdPay.Roleid = Convert.ToInt32(Session["Roleid"].ToString());
                BusinessLayer.DomainEntities.FDPayments apprtfdVal = new BusinessLayer.DomainEntities.FDPayments();
                apprtfdVal = Mapper.Map<FDPayments, BusinessLayer.DomainEntities.FDPayments>(fdPay);
                strUpdateResult = _accountsBusiness.UpdateFDInterest(apprtfdVal);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = strUpdateResult }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders its default view with no model.
        /// </summary>
        public ActionResult VerifyBankWithdrawn()
        {
            return View();
        }
        /// <summary>
        /// Lists bank withdrawals pending verification for the role in session, using
        /// BankWithDrawnDetails rather than FDPayments.
        /// </summary>
        public ActionResult VerifyBankWithdrawnGrid()
        {
            List<BankWithDrawnDetails> vwithdrawnlist = new List<BankWithDrawnDetails>();
            string roleid = Session["Roleid"].ToString();
            List<BusinessLayer.DomainEntities.BankWithDrawnDetails> results = _accountsBusiness.GetVerificationWithdrawnDetails(roleid);
            if (results.Any())
            {
                vwithdrawnlist = Mapper.Map<List<BusinessLayer.DomainEntities.BankWithDrawnDetails>, List<BankWithDrawnDetails>>(results);
            }

            return View("VerifyBankWithdrawnGrid", vwithdrawnlist);
        }
        /// <summary>
        /// Unlike the FD views, this one takes an integer Id and gets back a list. The view model
        /// is therefore a list of detail rows, and it stays empty when nothing matches.
        /// </summary>
        public ActionResult VerifyWithdrawnView(int Id)
        {
            List<BankWithDrawnDetails> b = new List<BankWithDrawnDetails>();
            List<BusinessLayer.DomainEntities.BankWithDrawnDetails> deposit = _accountsBusiness.GetVerificationwithdrawnbyId(Id);
            if (deposit.Any())
            {
                b = Mapper.Map<List<BusinessLayer.DomainEntities.BankWithDrawnDetails>, List<BankWithDrawnDetails>>(deposit);

            }

            // The view name here is spelled VerifyBankWithDrawnView, with a capital D, which
            // differs from the action name.
            return View("VerifyBankWithDrawnView", b);
        }

        /// <summary>
        /// Builds the edit form for a returned withdrawal. It loads the Withdrawal by Id, then
        /// always attaches the full bank list and the four payment modes, whatever the record's
        /// state.
        /// </summary>
        public ActionResult UpdateWithdrawnView(int Id)
        {
            Withdrawal c = new Withdrawal();
            BusinessLayer.DomainEntities.Withdrawal deposit = _accountsBusiness.GetReturnVerificationwithdrawnbyId(Id);
            c = Mapper.Map<BusinessLayer.DomainEntities.Withdrawal, Withdrawal>(deposit);
            List<BusinessLayer.DomainEntities.BankDetails> results = _accountsBusiness.Getbanks();
            List<Models.BankDetails> dt = Mapper.Map<List<BusinessLayer.DomainEntities.BankDetails>, List<Models.BankDetails>>(results);
            c.WdBanksList = dt;
            // Each of the four modes (Cheque, Cash, RTGS/E-Trans and DD) uses the same text for
            // value and label. The posted mode must match one of these strings.
            c.WdPayModeList = new List<Pay_Mode>() { new Pay_Mode() { Mode = "Cheque", Mode_Desc = "Cheque" }, new Pay_Mode() { Mode = "Cash", Mode_Desc = "Cash" }, new Pay_Mode() { Mode = "RTGS/E-Trans", Mode_Desc = "RTGS/E-Trans" }, new Pay_Mode() { Mode = "DD", Mode_Desc = "DD" } };
            return View("UpdateWithdrawnView", c);
        }
        /// <summary>
        /// Verifies a withdrawal through Verifywithdraw.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveWithdraw(BankWithDrawnDetails apprwithdraw)
        {
            string strApproveResult = null;
            try
            {
                apprwithdraw.Createdby = Session["Createdby"].ToString();
                // This model names the field RoleId, while the FD model uses Roleid and the
                // deposit and transfer models use RoleID. Each assignment has to use its own
                // model's spelling.
                apprwithdraw.RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                BusinessLayer.DomainEntities.BankWithDrawnDetails apprwithdrawVal = new BusinessLayer.DomainEntities.BankWithDrawnDetails();
                apprwithdrawVal = Mapper.Map<BankWithDrawnDetails, BusinessLayer.DomainEntities.BankWithDrawnDetails>(apprwithdraw);
                strApproveResult = _accountsBusiness.Verifywithdraw(apprwithdrawVal);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = strApproveResult }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Saves an edited withdrawal. Despite the parameter name, it maps a Withdrawal and calls
        /// updatewithdraw.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateBankWithdraw(Withdrawal apprdeposit)
        {
            string strUpdateResult = null;
            try
            {
                apprdeposit.Createdby = Session["Createdby"].ToString();
                apprdeposit.RoleID = Convert.ToInt32(Session["Roleid"].ToString());
                BusinessLayer.DomainEntities.Withdrawal deposit = new BusinessLayer.DomainEntities.Withdrawal();
                deposit = Mapper.Map<Withdrawal, BusinessLayer.DomainEntities.Withdrawal>(apprdeposit);
                strUpdateResult = _accountsBusiness.updatewithdraw(deposit);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = strUpdateResult }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders its default view with no model.
        /// </summary>
        public ActionResult VerifyBankDeposit()
        {
            return View();
        }
        /// <summary>
        /// Lists bank deposits pending verification for the current role.
        /// </summary>
        public ActionResult VerifyBankDepositGrid()
        {
            List<DepositDetails> vdepositlist = new List<DepositDetails>();
            string roleid = Session["Roleid"].ToString();
            List<BusinessLayer.DomainEntities.DepositDetails> results = _accountsBusiness.GetVerificationBankDepositDetails(roleid);
            if (results.Any())
            {
                vdepositlist = Mapper.Map<List<BusinessLayer.DomainEntities.DepositDetails>, List<DepositDetails>>(results);
            }

            return View("VerifyBankDepositGrid", vdepositlist);
        }
        /// <summary>
        /// Loads the deposit detail rows for one integer Id. The view gets an empty list when none
        /// are found.
        /// </summary>
        public ActionResult VerifyBankDepositView(int Id)
        {
            List<DepositDetails> b = new List<DepositDetails>();
            List<BusinessLayer.DomainEntities.DepositDetails> deposit = _accountsBusiness.GetVerificationdepositbyId(Id);
            if (deposit.Any())
            {
                b = Mapper.Map<List<BusinessLayer.DomainEntities.DepositDetails>, List<DepositDetails>>(deposit);

            }

            return View("VerifyBankDepositView", b);
        }

        /// <summary>
        /// Builds the edit form for a returned deposit. It attaches the cost-center list and a bank
        /// list taken from Getbanksfordeposit rather than Getbanks. No payment-mode list is set
        /// here.
        /// </summary>
        public ActionResult UpdateBankDepositView(int Id)
        {
            Deposit c = new Deposit();
            BusinessLayer.DomainEntities.Deposit deposit = _accountsBusiness.GetReturnVerificationdepositbyId(Id);
            c = Mapper.Map<BusinessLayer.DomainEntities.Deposit, Deposit>(deposit);
            List<BusinessLayer.DomainEntities.BankDepositCostCenter> listCenter = _accountsBusiness.GetBankDepositCostCenter();
            List<Models.BankDepositCostCenter> transfer_Cc = Mapper.Map<List<BusinessLayer.DomainEntities.BankDepositCostCenter>, List<Models.BankDepositCostCenter>>(listCenter);
            c.Transfer_CcList = transfer_Cc;

            List<BusinessLayer.DomainEntities.BankDetails> results = _accountsBusiness.Getbanksfordeposit();
            List<Models.BankDetails> dt = Mapper.Map<List<BusinessLayer.DomainEntities.BankDetails>, List<Models.BankDetails>>(results);
            c.Transfer_BanksList = dt;


            return View("UpdateBankDepositView", c);
        }
        /// <summary>
        /// Verifies a deposit through Verifydeposit. The role id from session goes into the RoleID
        /// field of DepositDetails.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveBankDeposit(DepositDetails apprdeposit)
        {
            string strApproveResult = null;
            try
            {
                apprdeposit.Createdby = Session["Createdby"].ToString();
                apprdeposit.RoleID = Convert.ToInt32(Session["Roleid"].ToString());
                BusinessLayer.DomainEntities.DepositDetails apprdepositVal = new BusinessLayer.DomainEntities.DepositDetails();
                apprdepositVal = Mapper.Map<DepositDetails, BusinessLayer.DomainEntities.DepositDetails>(apprdeposit);
                strApproveResult = _accountsBusiness.Verifydeposit(apprdepositVal);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = strApproveResult }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Saves an edited Deposit through updatedeposit, using the same stamping and JSON status
        /// reply as the other update actions.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateBankDeposit(Deposit apprdeposit)
        {
            string strUpdateResult = null;
            try
            {
                apprdeposit.Createdby = Session["Createdby"].ToString();
                apprdeposit.RoleID = Convert.ToInt32(Session["Roleid"].ToString());
                BusinessLayer.DomainEntities.Deposit deposit = new BusinessLayer.DomainEntities.Deposit();
                deposit = Mapper.Map<Deposit, BusinessLayer.DomainEntities.Deposit>(apprdeposit);
                strUpdateResult = _accountsBusiness.updatedeposit(deposit);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = strUpdateResult }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Renders its default view with no model.
        /// </summary>
        public ActionResult VerifyBankTransfer()
        {
            return View();
        }
        /// <summary>
        /// Lists bank transfers pending verification for the role in session.
        /// </summary>
        public ActionResult VerifyBankTransferGrid()
        {
            List<BankTransferDetails> vtransferlist = new List<BankTransferDetails>();
            string roleid = Session["Roleid"].ToString();
            List<BusinessLayer.DomainEntities.BankTransferDetails> results = _accountsBusiness.GetVerificationBankTransferDetails(roleid);
            if (results.Any())
            {
                vtransferlist = Mapper.Map<List<BusinessLayer.DomainEntities.BankTransferDetails>, List<BankTransferDetails>>(results);
            }

            return View("VerifyBankTransferGrid", vtransferlist);
        }
        /// <summary>
        /// Transfers are looked up by a string transaction reference, even though the business
        /// method is named byId. It returns a list of detail rows.
        /// </summary>
        public ActionResult VerifyBankTransferView(string TranRefno)
        {
            List<BankTransferDetails> b = new List<BankTransferDetails>();
            List<BusinessLayer.DomainEntities.BankTransferDetails> deposit = _accountsBusiness.GetVerificationtransferbyId(TranRefno);
            if (deposit.Any())
            {
                b = Mapper.Map<List<BusinessLayer.DomainEntities.BankTransferDetails>, List<BankTransferDetails>>(deposit);

            }

            return View("VerifyBankTransferView", b);
        }

        /// <summary>
        /// Builds the edit form for a returned transfer, with From and To bank dropdowns and four
        /// payment modes.
        /// </summary>
        public ActionResult UpdateBankTransferView(string TranRefno)
        {
            BankTransfer c = new BankTransfer();
            BusinessLayer.DomainEntities.BankTransfer deposit = _accountsBusiness.GetReturnVerificationbanktransferbyId(TranRefno);
            c = Mapper.Map<BusinessLayer.DomainEntities.BankTransfer, BankTransfer>(deposit);
            List<BusinessLayer.DomainEntities.BankDetails> results = _accountsBusiness.Getbanks();
            List<Models.BankDetails> dt = Mapper.Map<List<BusinessLayer.DomainEntities.BankDetails>, List<Models.BankDetails>>(results);
            c.TranBankFromList = dt;
            // The To list comes from a second Getbanks call and its own mapping. This gives the
            // two dropdowns separate list objects rather than one shared instance.
            List<BusinessLayer.DomainEntities.BankDetails> resultT = _accountsBusiness.Getbanks();
            List<Models.BankDetails> dtT = Mapper.Map<List<BusinessLayer.DomainEntities.BankDetails>, List<Models.BankDetails>>(resultT);
            c.TranBankToList = dtT;
            // This form uses TranPay_Mode entries, with the same four mode strings as the
            // withdrawal form.
            c.TranPayModeList = new List<TranPay_Mode>() { new TranPay_Mode() { Mode = "Cheque", Mode_Desc = "Cheque" }, new TranPay_Mode() { Mode = "Cash", Mode_Desc = "Cash" }, new TranPay_Mode() { Mode = "RTGS/E-Trans", Mode_Desc = "RTGS/E-Trans" }, new TranPay_Mode() { Mode = "DD", Mode_Desc = "DD" } };
            return View("UpdateBankTransferView", c);
        }

        /// <summary>
        /// Verifies a transfer through VerifyTransfer. The role id is stamped from session as in
        /// the other approve actions.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveBankTransfer(BankTransferDetails apprtransfer)
        {
            string strApproveResult = null;
            try
            {
                apprtransfer.Createdby = Session["Createdby"].ToString();
                apprtransfer.RoleID = Convert.ToInt32(Session["Roleid"].ToString());
                BusinessLayer.DomainEntities.BankTransferDetails apprwithdrawVal = new BusinessLayer.DomainEntities.BankTransferDetails();
                apprwithdrawVal = Mapper.Map<BankTransferDetails, BusinessLayer.DomainEntities.BankTransferDetails>(apprtransfer);
                strApproveResult = _accountsBusiness.VerifyTransfer(apprwithdrawVal);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = strApproveResult }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Saves an edited BankTransfer through updatetransfer and returns its result as the JSON
        /// status.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateBankTransfer(BankTransfer apprtransfer)
        {
            string strUpdateResult = null;
            try
            {
                apprtransfer.Createdby = Session["Createdby"].ToString();
                apprtransfer.RoleID = Convert.ToInt32(Session["Roleid"].ToString());
                BusinessLayer.DomainEntities.BankTransfer deposit = new BusinessLayer.DomainEntities.BankTransfer();
                deposit = Mapper.Map<BankTransfer, BusinessLayer.DomainEntities.BankTransfer>(apprtransfer);
                strUpdateResult = _accountsBusiness.updatetransfer(deposit);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { status = strUpdateResult }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Renders its default view with no model.
        /// </summary>
        public ActionResult VerifyMisc()
        {
            return View();
        }

    }
}
