/*
 * Action filter that acts when a request starts a new session but still sends an ASP.NET_SessionId
 * cookie. In that case it signs the user out of forms authentication and redirects to the login
 * action, passing the original URL as ReturnUrl.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Web.Routing;

namespace LanroMex.Models
{
    /// <summary>
    /// The attribute can be placed only on methods, and only once per method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public class SessionExpireFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {

            HttpContextBase ctx = filterContext.HttpContext;
            // check  sessions here

            if ((ctx.Session != null) && (ctx.Session.IsNewSession))
            {
                // A first visit sends no session cookie, so only a browser whose earlier session
                // has ended gets redirected.
                string sCookieHeader = ctx.Request.Headers["Cookie"];

                if ((sCookieHeader != null) && (sCookieHeader.IndexOf("ASP.NET_SessionId") >= 0))
                {

                    FormsAuthentication.SignOut();

                    string returnUrl = "~/Login/AuthenticateLogin";
                    if (!string.IsNullOrEmpty(ctx.Request.RawUrl))
                    {
                        // UrlEncode keeps the path and query together as one parameter; for
                        // example, /Ledger?id=5 becomes %2fLedger%3fid%3d5.
                        returnUrl = string.Format("~/Login/AuthenticateLogin?ReturnUrl={0}", HttpUtility.UrlEncode(ctx.Request.RawUrl));
                    }
                    filterContext.HttpContext.Response.Redirect(returnUrl, true);

                }
            }
            base.OnActionExecuting(filterContext);
        }
    }
}
