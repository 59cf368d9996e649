/*
 * Runs once when the application starts and registers areas, then routes, then the AutoMapper
 * configuration, so later mapping calls find the mapper set up.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace LanroMex
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            AutoMapperConfig.RegisterMappings();
        }
    }
}
