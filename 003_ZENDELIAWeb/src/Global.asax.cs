/*
 * Sets up routing when the application starts: area routes first, then the default
 * controller/action/id route.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace ZENDELIA.Web
{
    public class MvcApplication : System.Web.HttpApplication
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd handler resources skip MVC routing.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                "Default",
                "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional },
                new[] { "ZENDELIA.Web.Controllers" }
            );
        }

        protected void Application_Start()
        {
            // Areas are registered first so that "Admin/..." URLs match the Admin route before the
            // default route can treat "Admin" as a controller name.
            AreaRegistration.RegisterAllAreas();
            RegisterRoutes(RouteTable.Routes);
        }
    }
}
