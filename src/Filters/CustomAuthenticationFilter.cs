using System.Web.Mvc;

namespace LanroMex
{
    /// <summary>
    /// Sends a request that has no signed-in role session to the sign-in page.
    /// </summary>
    public class CustomAuthenticationFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.HttpContext.Session["UserID"] == null)
            {
                filterContext.Result = new RedirectResult("~/Login/AuthenticateLogin");
            }
        }
    }
}
