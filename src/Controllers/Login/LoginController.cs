/*
 * Handles employee sign-in, role sign-in, sign-out, password change and recovery, and the home
 * page budget charts. Credentials go to the accounts business layer. It returns a user record
 * whose validity and first-time flags pick the redirect or JSON reply. Sign-in runs in two stages:
 * an employee login stores "EmpUsername", and a later role login (SubmitRoleLogin) issues the
 * forms ticket and fills the role and cost-center session keys that LandingPage reads back.
 * LandingPage also starts, once per process, a watch on the NotificationCount table whose changes
 * are pushed to all SignalR clients.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;

using System.Data.SqlClient;
using LanroMex.Models;
using LanroMex.Models.ReportParameters;
using TalvaroLocalApplication.BusinessLayer;
using TalvaroTestApplication.Utilities;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using AutoMapper;
using System.Configuration;
using System.Net.Mail;
using System.Net;
using TableDependency;
using TableDependency.SqlClient;
using Microsoft.AspNet.SignalR;
using System.Linq.Expressions;
using TableDependency.EventArgs;


namespace LanroMex.Controllers.Login
{
    public class LoginController : Controller
    {
        private static readonly String _controller = "Login Controller ";
        private INLogHelper _logHelper;
        private IAccountsBusinessLayer _accountsBusiness;
        /// <summary>
        /// These four fields are filled from session by LandingPage; MVC builds a controller per
        /// request, so they hold values only for that request.
        /// </summary>
        private string RoleId = "";
        private string UserID = "";
        private string UserName = "";
        private string CCcodes = "";
        /// <summary>
        /// Both cache keys are cleared by the sign-in and sign-out actions below, so cached access
        /// data does not carry over between logins.
        /// </summary>
        private static string SYSTEM_ACCESS_CACHE_KEY = "SYSTEM_ACCESS_CACHE_KEY";
        private static string SYSTEM_ACCESS_CACHE_KEY_CC = "SYSTEM_ACCESS_CACHE_KEY_CC";
        /// <summary>
        /// Static, so one dependency is shared by all requests and controller instances;
        /// LandingPage creates it and nothing here stops it.
        /// </summary>
        private static SqlTableDependency<NotificationCount> _notificationDependency;
        /// <summary>
        /// Guards the check-and-create in LandingPage so two concurrent first requests cannot start
        /// two dependencies.
        /// </summary>
        private static readonly object _notificationDependencyLock = new object();
        /// <summary>
        /// Each controller instance builds its own logger and accounts business layer, passing the
        /// logger into the business layer.
        /// </summary>
        public LoginController()
        {
            _logHelper = new NLogHelper();
            _accountsBusiness = new AccountsBusinessLayer(_logHelper);
        }
        public ActionResult AuthenticateLogin()
        {
            return View();
        }
        [AllowAnonymous]
        [HttpPost]
        public ActionResult AuthenticateLogin(UserInformation user)
        {
            // Both access cache entries are dropped before credentials are checked, whatever the
            // outcome.
            CacheHelper.Instance.Delete(SYSTEM_ACCESS_CACHE_KEY);
            CacheHelper.Instance.Delete(SYSTEM_ACCESS_CACHE_KEY_CC);
            string Message = string.Empty;
            // count encodes the result: -1 invalid, 1 valid, 2 valid but still on the first-time
            // password.
            int count = -1;
            TalvaroLocalApplication.BusinessLayer.DomainEntities.UserInformation u = _accountsBusiness.GetValidEmployee(user.EmpUsername, user.EmpPassword);
            if (u.isValidUser)
            {
                if (u.IsFirstTimeLogin)
                {
                    count = 2;
                }
                else
                    count = 1;
            }

            if (count != -1)
            {
                if (count == 2)
                {
                    // Both branches store the same three session values; only the target differs,
                    // and ChangePasswordForFirstTime reads EmpUsername and LoginType back from
                    // session.
                    Session["EmpUsername"] = user.EmpUsername;
                    Session["LoginType"] = "Employee";
                    Session["Createdby"] = user.EmpUsername;
                    return RedirectToAction("ChangePasswordForFirstTime", "Login");
                }
                else
                {
                    Session["EmpUsername"] = user.EmpUsername;
                    Session["LoginType"] = "Employee";
                    Session["Createdby"] = user.EmpUsername;
                    return RedirectToAction("EmployeeInformation", "Login");
                }

            }
            else
            {
                // On failure the posted model is shown again with this message through ViewBag.
                Message = "Username and/or password is incorrect.";
            }
            ViewBag.Message = Message;
            return View(user);
        }

        /// <summary>
        /// Checks role credentials through GetValidUser, not GetValidEmployee, and only reports
        /// flags as JSON without touching session; on invalid credentials all three flags are
        /// false.
        /// </summary>
        public JsonResult CheckUser(string Username, string Pwd)
        {
            bool ret = false;
            bool FirmExist = false;
            bool FirstLogin = false;
            try
            {
                int count = -1;
                TalvaroLocalApplication.BusinessLayer.DomainEntities.UserInformation u = _accountsBusiness.GetValidUser(Username, Pwd);
                if (u.isValidUser)
                {
                    count = 1;
                }

                String Message = string.Empty;
                if (count == 1)
                {
                    ret = true;
                    if (u.IsFirstTimeLogin)
                    {
                        FirstLogin = true;
                    }
                    else
                    {
                        FirstLogin = false;
                    }

                    if (u.IsFirmexist)
                    {
                        FirmExist = true;
                    }
                    else
                    {
                        FirmExist = false;
                    }


                }
                else
                {
                    ret = false;
                    FirstLogin = false;
                    FirmExist = false;

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // AllowGet lets the JSON reply answer a GET request as well as a POST.
            return Json(new { ret, FirmExist, FirstLogin }, JsonRequestBehavior.AllowGet);
        }
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Ends forms authentication and abandons the whole session, unlike RoleLogout, which keeps
        /// the employee login.
        /// </summary>
        public ActionResult Logout()
        {
            FormsAuthentication.SignOut();
            Session.Abandon();
            CacheHelper.Instance.Delete(SYSTEM_ACCESS_CACHE_KEY);
            CacheHelper.Instance.Delete(SYSTEM_ACCESS_CACHE_KEY_CC);
            return RedirectToAction("AuthenticateLogin");
        }

        /// <summary>
        /// Row shape of dbo.NotificationCount as read by SqlTableDependency; LandingPage maps each
        /// property to the column of the same name.
        /// </summary>
        public class NotificationCount
        {
            public int RoleID { get; set; }
            public int MOID { get; set; }
            public int Count { get; set; }
            public string PresentDate { get; set; }
            public string CCCode { get; set; }
            public string Type { get; set; }
        }

        public class Event
        {
            public int EventCount { get; set; }
        }

        /// <summary>
        /// Raised by the table dependency for each change to NotificationCount; the changed row is
        /// ignored and every NotificationHub client gets notify("Added"). It runs outside any
        /// request, so the hub context comes from GlobalHost.
        /// </summary>
        public void _dependency_OnChanged(object sender, RecordChangedEventArgs<NotificationCount> e)
        {
            var chartHub = GlobalHost.ConnectionManager.GetHubContext<NotificationHub>();
            chartHub.Clients.All.notify("Added");
        }

        public ActionResult LandingPage()
        {
            // Requires "Roleid" and "Createdby" in session, which SubmitRoleLogin sets; if either
            // is missing, ToString throws NullReferenceException.
            RoleId = Session["Roleid"].ToString();
            UserName = Session["Createdby"].ToString();

            // CCcodes falls back to an empty string when the session has no cost-center codes.
            if (Session["CCCodes"] != null)
            {
                CCcodes = Session["CCCodes"].ToString();
            }
            if (Session["CCCodes"] == null)
            {
                CCcodes = "";
            }
            if (Session["UID"] != null)
            {
                UserID = Session["UID"].ToString();
            }

            // The connection string is read from appSettings under "sqlConString1", not from the
            // connectionStrings section.
            string connectionString = ConfigurationManager.AppSettings["sqlConString1"];

            var mapper = new ModelToTableMapper<NotificationCount>();
            mapper.AddMapping(model => model.RoleID, "RoleID");
            mapper.AddMapping(model => model.MOID, "MOID");
            mapper.AddMapping(model => model.Count, "Count");
            mapper.AddMapping(model => model.PresentDate, "PresentDate");
            mapper.AddMapping(model => model.CCCode, "CCCode");
            mapper.AddMapping(model => model.Type, "Type");
            lock (_notificationDependencyLock)
            {
                if (_notificationDependency == null)
                {
                    // The dependency is stored in the static field only after Start returns, so if
                    // construction or Start throws, the field stays null and the next LandingPage
                    // call tries again.
                    SqlTableDependency<NotificationCount> dependency = new SqlTableDependency<NotificationCount>(connectionString, "NotificationCount", "dbo", mapper);
                    dependency.OnChanged += _dependency_OnChanged;
                    dependency.Start(120, 180);
                    _notificationDependency = dependency;
                }
            }

            int roleID = Convert.ToInt32(Session["Roleid"]);

            HomeChartData objHomeChartData = new HomeChartData();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.Reports.HomeChartData objData = _accountsBusiness.GetDataForChart(roleID);
            objHomeChartData = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.Reports.HomeChartData, HomeChartData>(objData);
            List<object> chartData = new List<object>();
            List<object> chartData1 = new List<object>();

            // Each chart list is a header row followed by one [code, budget] row per cost center;
            // two cost centers give three rows.
            chartData.Add(new object[] { "CCCode", "BudgetValue" });

            foreach (ChartCostCenter cc in objHomeChartData.ChartCostCenter1)
            {
                chartData.Add(new object[] { cc.CCCode.ToString(), Convert.ToDecimal(cc.BudgetValue) });
            }
            chartData1.Add(new object[] { "CCCode", "BudgetValue" });
            // Same shape as chartData, built from ChartCostCenter2 for the non-performing chart.
            foreach (ChartCostCenter cc in objHomeChartData.ChartCostCenter2)
            {
                chartData1.Add(new object[] { cc.CCCode.ToString(), Convert.ToDecimal(cc.BudgetValue) });
            }

            objHomeChartData.PerfomingchartData = chartData;
            objHomeChartData.NonPerfomingchartData = chartData1;


            // Renders the "HomePage" view, not a view named after this action.
            return View("HomePage", objHomeChartData);


        }
        /// <summary>
        /// Requires "EmpUsername" and "LoginType" in session, set by the employee login actions.
        /// </summary>
        public ActionResult ChangePassword()
        {
            Users users = new Users();
            users.Username = Session["EmpUsername"].ToString();
            users.LoginType = Session["LoginType"].ToString();
            return View(users);
        }

        /// <summary>
        /// Requires "EmpUsername" in session and fills the recovery form with it.
        /// </summary>
        public ActionResult ForgotPwd()
        {
            Users users = new Users();
            users.Username = Session["EmpUsername"].ToString();
            return PartialView("ForgotPassword", users);

        }

        public ActionResult EmpForgotPwd()
        {

            return PartialView("EmployeeForgotPassword");
        }

        [HttpPost]
        public JsonResult CheckUserbyUsername(string Username, string LoginType)
        {
            // The business layer's string result is passed to the client unchanged.
            string count = _accountsBusiness.CheckUserbyUsername(Username, LoginType);
            return Json(new { count }, JsonRequestBehavior.AllowGet);

        }



        /// <summary>
        /// SMTP host, port, user and password come from appSettings and the connection uses SSL; a
        /// missing port setting converts to 0.
        /// </summary>
        [HttpPost]
        public JsonResult SendEmail(string Username, string Password, string email, string logintype)
        {

            string Message = "Sent";
            try
            {

                String emailSmtpServer = ConfigurationManager.AppSettings["SmtpHost"];
                int emailSmtpServerPort = Convert.ToInt32(ConfigurationManager.AppSettings["SmtpPort"]);

                System.Net.Mail.SmtpClient smtpClient = new SmtpClient(emailSmtpServer, emailSmtpServerPort);
                smtpClient.EnableSsl = true;
                smtpClient.UseDefaultCredentials = false;
                smtpClient.Credentials = new NetworkCredential(ConfigurationManager.AppSettings["SmtpUser"], ConfigurationManager.AppSettings["SmtpPassword"]);

                MailMessage mailMessage = new MailMessage("it-support@mail.example", email);
                mailMessage.Subject = "Password Recovery";
                mailMessage.Body = "Hi,";
                mailMessage.Body += "<div>";
                mailMessage.Body += "<table cellpadding='4' cellspacing='0'>";
                // Each value is HTML-encoded because the body is sent as HTML.
                mailMessage.Body += "<tr><td colspan='2' style='align:center'><div>  Your " + HttpUtility.HtmlEncode(logintype) + "  login Details: </div></td></tr>";
                mailMessage.Body += "<tr><td colspan='2' style='align:center'><div> User id  :  " + HttpUtility.HtmlEncode(Username) + "</div></td></tr>";
                mailMessage.Body += "<tr><td colspan='2' style='align:center'><div> password : " + HttpUtility.HtmlEncode(Password) + "</div></td></tr>";
                mailMessage.Body += "</table>";
                mailMessage.Body += "</div>";
                mailMessage.IsBodyHtml = true;
                mailMessage.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
                smtpClient.Send(mailMessage);
            }
            catch (Exception ex)
            {

                // On failure the reply carries the exception's message in place of "Sent".
                Message = "Something went wrong";
                Message = ex.Message;

            }
            return Json(new { Message }, JsonRequestBehavior.AllowGet);
        }
        [HttpPost]
        public JsonResult UpdatePassword(Users usr)
        {
            string Message = null;
            try
            {
                // Createdby comes from the session's EmpUsername, not the posted form, so an
                // employee login must come first.
                usr.Createdby = Session["EmpUsername"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.Users u = new TalvaroLocalApplication.BusinessLayer.DomainEntities.Users();
                u = Mapper.Map<Users, TalvaroLocalApplication.BusinessLayer.DomainEntities.Users>(usr);
                Message = _accountsBusiness.UpdatePassword(u);


            }
            catch (Exception e)
            {

                throw e;
            }
            return Json(new { Message }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Target of the first-time redirect from both employee login actions; reads the same two
        /// session keys as ChangePassword.
        /// </summary>
        public ActionResult ChangePasswordForFirstTime()
        {
            Users users = new Users();
            users.Username = Session["EmpUsername"].ToString();
            users.LoginType = Session["LoginType"].ToString();
            return View(users);
        }

        /// <summary>
        /// Same credential check as AuthenticateLogin, but a normal sign-in also signs out forms
        /// authentication and nulls all role keys, so the employee starts with no role chosen.
        /// </summary>
        [AllowAnonymous]
        [HttpPost]
        public ActionResult EmployeeLogin(UserInformation user)
        {

            int count = -1;
            TalvaroLocalApplication.BusinessLayer.DomainEntities.UserInformation u = _accountsBusiness.GetValidEmployee(user.EmpUsername, user.EmpPassword);
            if (u.isValidUser)
            {
                if (u.IsFirstTimeLogin)
                {
                    count = 2;
                }
                else
                    count = 1;
            }

            string Message = string.Empty;
            if (count != -1)
            {
                if (count == 2)
                {
                    Session["EmpUsername"] = user.EmpUsername;
                    Session["LoginType"] = "Employee";
                    Session["Createdby"] = user.EmpUsername;
                    return RedirectToAction("ChangePasswordForFirstTime", "Login");
                }
                else
                {
                    Session["EmpUsername"] = user.EmpUsername;
                    Session["LoginType"] = "Employee";
                    Session["Createdby"] = user.EmpUsername;
                    // FirstName is taken from the posted model, not from the business layer's user
                    // record.
                    Session["User"] = user.FirstName;

                    // ++++++++++++          Keep all the session clear///++++++++++++++++++++++++++++++++++++++

                    FormsAuthentication.SignOut();
                    // The cache entries are cleared only on this normal path; the first-time path
                    // returns before reaching here.
                    CacheHelper.Instance.Delete(SYSTEM_ACCESS_CACHE_KEY);
                    CacheHelper.Instance.Delete(SYSTEM_ACCESS_CACHE_KEY_CC);
                    Session["UserID"] = null;
                    Session["SessionCostCenter"] = null;

                    Session["Role"] = null;
                    Session["Roleid"] = null;
                    Session["UID"] = null;
                    Session["CCCodes"] = null;
                    Session["PMCCCodes"] = null;
                    Session["CCCodeswithNames"] = null;
                    Session["LoginType"] = "Employee";

                    return RedirectToAction("EmployeeInformation", "Login");
                }

            }
            else
            {
                Message = "Username and/or password is incorrect.";
            }
            ViewBag.Message = Message;
            return View(user);

        }

        /// <summary>
        /// Requires "EmpUsername" in session; loads that employee's details and maps them to the
        /// view model.
        /// </summary>
        public ActionResult EmployeeInformation()
        {
            NewUsers newUsers = new NewUsers();
            String Username = Session["EmpUsername"].ToString();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers u = _accountsBusiness.GetEmployeeDetailsbyUser(Username);
            newUsers = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers, NewUsers>(u);

            return View(newUsers);
        }

        [HttpPost]
        public JsonResult GetUserbyUsername(string Username, string LoginType)
        {
            TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers us = _accountsBusiness.GetUserbyUsername(Username, LoginType);
            NewUsers newus = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.NewUsers, NewUsers>(us);
            // Json without AllowGet refuses GET requests, matching the HttpPost attribute.
            return Json(newus);
        }

        /// <summary>
        /// Clears role state like RoleLogout but keeps "EmpUsername", which it then reads to fill
        /// the role login form.
        /// </summary>
        public ActionResult RoleLogin()
        {
            CacheHelper.Instance.Delete(SYSTEM_ACCESS_CACHE_KEY);
            CacheHelper.Instance.Delete(SYSTEM_ACCESS_CACHE_KEY_CC);
            Session["UserID"] = null;
            Session["SessionCostCenter"] = null;

            Session["Role"] = null;
            Session["Roleid"] = null;
            Session["UID"] = null;
            Session["CCCodes"] = null;
            Session["PMCCCodes"] = null;
            Session["CCCodeswithNames"] = null;
            Session["LoginType"] = "Employee";



            Users users = new Users();
            users.Username = Session["EmpUsername"].ToString();
            users.LoginType = Session["LoginType"].ToString();
            return View(users);
        }

        /// <summary>
        /// Replies with a Message that steers the client: the error text, "FirstTime",
        /// "LandingPage" or "BusinessInfo".
        /// </summary>
        [HttpPost]
        public JsonResult SubmitRoleLogin(UserInformation user)
        {
            string Message = string.Empty;
            try
            {
                CacheHelper.Instance.Delete(SYSTEM_ACCESS_CACHE_KEY);
                CacheHelper.Instance.Delete(SYSTEM_ACCESS_CACHE_KEY_CC);

                int count = -1;
                TalvaroLocalApplication.BusinessLayer.DomainEntities.UserInformation u = _accountsBusiness.GetValidUser(user.Username, user.Password);
                if (u.isValidUser)
                {
                    if (u.IsFirstTimeLogin)
                    {
                        count = 2;
                    }
                    else
                        count = 1;
                }

                if (count == -1)
                {
                    Message = "Username and/or password is incorrect.";
                }
                else if (count == 2)
                {
                    // The first-time path stores only identity keys; no auth cookie or role data
                    // is set until the password is changed.
                    Session["UserID"] = user.Username;
                    Session["UID"] = u.UID;
                    Session["Createdby"] = user.Username;
                    Session["LoginType"] = "Role";
                    Message = "FirstTime";
                }
                else
                {
                    // SetAuthCookie issues the standard cookie, then the code overwrites its value
                    // with a custom ticket. If the request carries no forms cookie, a new one is
                    // added to the response first.
                    FormsAuthentication.SetAuthCookie(user.Username, user.RememberMe);
                    HttpCookie authCookie = HttpContext.Request.Cookies.Get(FormsAuthentication.FormsCookieName);
                    if (authCookie == null)
                    {
                        authCookie = new HttpCookie(FormsAuthentication.FormsCookieName);
                        HttpContext.Response.Cookies.Add(authCookie);
                    }

                    string userData = u.UserRoleCode;
                    // The ticket's name is the role id, not the username, and its user data is the
                    // role code. It expires one day after issue and is not persistent, whatever
                    // RememberMe is.
                    FormsAuthenticationTicket authTicket = new FormsAuthenticationTicket(0, u.UserRoleId.ToString(), DateTime.Now, DateTime.Now.AddDays(1), false, userData, FormsAuthentication.FormsCookiePath);
                    authCookie.Value = FormsAuthentication.Encrypt(authTicket);
                    HttpContext.Response.Cookies.Set(authCookie);



                    Session["UserID"] = user.Username;
                    Session["Createdby"] = user.Username;
                    // "SessionCostCenter" and "CCCodes" hold the same ccCodes value.
                    Session["SessionCostCenter"] = u.ccCodes;

                    Session["Role"] = u.UserRoleCode;
                    Session["Roleid"] = u.UserRoleId;
                    Session["UID"] = u.UID;
                    Session["CCCodes"] = u.ccCodes;
                    Session["PMCCCodes"] = u.pmCodes;
                    Session["CCCodeswithNames"] = u.ccCodeswithnames;
                    Session["LoginType"] = "Role";
                    if (u.IsFirmexist)
                    {
                        // Roles come from splitting the role code on commas, so "A,B" gives two
                        // roles; the new principal applies only to the rest of this request.
                        HttpContext.User = new System.Security.Principal.GenericPrincipal(HttpContext.User.Identity, userData.Split(new char[] { ',' }));
                        DateTime LastUpdated = DateTime.Now;
                        Session["LastUpdated"] = LastUpdated;
                        Message = "LandingPage";
                    }
                    else
                    {
                        // When no firm exists, the user is still signed in with role data but is
                        // sent to "BusinessInfo" instead of the landing page.
                        Message = "BusinessInfo";
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return Json(new { Message }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Drops the auth cookie and role state but keeps "EmpUsername", so the user goes back to
        /// the employee page still signed in as an employee.
        /// </summary>
        public ActionResult RoleLogout()
        {

            FormsAuthentication.SignOut();
            CacheHelper.Instance.Delete(SYSTEM_ACCESS_CACHE_KEY);
            CacheHelper.Instance.Delete(SYSTEM_ACCESS_CACHE_KEY_CC);
            Session["UserID"] = null;
            Session["SessionCostCenter"] = null;

            Session["Role"] = null;
            Session["Roleid"] = null;
            Session["UID"] = null;
            Session["CCCodes"] = null;
            Session["PMCCCodes"] = null;
            Session["CCCodeswithNames"] = null;
            Session["LoginType"] = "Employee";


            return RedirectToAction("EmployeeInformation", "Login");
        }

        public ActionResult ViewHomeReportChart(string CCCode)
        {
            // Dates are shifted back three months before the year is taken, so January to March
            // count toward the previous year's label. For year 2024, a is 2024, b is 24 + 1 = 25,
            // and date becomes "2024-25".
            DateTime dt = DateTime.Today.AddMonths(-3);
            string date = dt.ToString("yyyy");
            int a = Convert.ToInt32(date);
            int b = Convert.ToInt32(date.Substring(2, 2));
            b = b + 1;
            date = a + "-" + b;
            HomePageReport homePageReport = new HomePageReport();
            BudgetReportDetails budgetReportDetails = new BudgetReportDetails();

            List<Models.Budget.DCABudgetDetails> lstDCABudgetDtls = new List<Models.Budget.DCABudgetDetails>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCABudgetDetails> lstDCABudgetDtls1 = _accountsBusiness.GetDCABudgetDetailsForReport(CCCode, date);
            // The DCA list is mapped only when the business layer returned rows; otherwise it
            // stays the empty list created above.
            if (lstDCABudgetDtls1.Any())
            {
                lstDCABudgetDtls = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCABudgetDetails>, List<Models.Budget.DCABudgetDetails>>(lstDCABudgetDtls1); //DCA Budget
            }
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCDetails> lstCCDtls1 = _accountsBusiness.GetCCBudgetDetailsByCodeForReport(CCCode, date);
            List<Models.CCDetails> lstCCDtls = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CCDetails>, List<Models.CCDetails>>(lstCCDtls1);
            decimal Totaldca = 0;
            decimal Totaldcaconsumed = 0;
            // Total budget and total consumed are summed separately, and their difference is the
            // DCA balance; for budgets 100 and 50 with 30 and 20 consumed, the balance is 150 - 50
            // = 100.
            foreach (Models.Budget.DCABudgetDetails objDCADtl in lstDCABudgetDtls)
            {
                Totaldca += objDCADtl.DCABudgetValue;
            }
            foreach (Models.Budget.DCABudgetDetails objDCADtl in lstDCABudgetDtls)
            {
                Totaldcaconsumed += objDCADtl.ConsumedBudget;
            }
            budgetReportDetails.DcaTotalBudgetBalance = Totaldca - Totaldcaconsumed;
            budgetReportDetails.CCBudget = lstCCDtls;
            budgetReportDetails.DCABudget = lstDCABudgetDtls;
            budgetReportDetails.TotalDcaBudget = Totaldca;
            budgetReportDetails.TotalDcaConsumedBudget = Totaldcaconsumed;
            budgetReportDetails.year = date;
            budgetReportDetails.CCCode = CCCode;
            var chartData = new List<object>();
            chartData.Add(new object[] { "DCACode", "DCABudgetValue" });
            decimal balanceamt = 0;
            // Each pass overwrites balanceamt, so only the last cost-center row's BalanceBudget is
            // kept, and it stays 0 when there are no rows.
            foreach (Models.CCDetails cc in lstCCDtls)
            {

                balanceamt = Convert.ToDecimal(cc.BalanceBudget);
            }
            // The cost-center balance is added as an extra row labelled "Balance" after all DCA
            // rows, so the chart shows it beside the DCA budgets.
            Models.Budget.DCABudgetDetails objtest = new Models.Budget.DCABudgetDetails();
            objtest.DCACode = "Balance";
            objtest.DCABudgetValue = balanceamt;

            foreach (Models.Budget.DCABudgetDetails objbudget in lstDCABudgetDtls)
            {
                chartData.Add(new object[] { objbudget.DCACode, objbudget.DCABudgetValue });
            }
            chartData.Add(new object[] { objtest.DCACode, objtest.DCABudgetValue });
            homePageReport.chartData = chartData;
            homePageReport.BRData = budgetReportDetails;


            return PartialView("HomePageReport", homePageReport);
        }
    }
}
