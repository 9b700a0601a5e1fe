using System.Web;
using System.Web.Http;
using Fennorix.BackEnd.BusinessActions.Configuration;
using Fennorix.Common.Configuration;
using Qframework.Common.Configuration;

namespace Fennorix.Backend.API
{
    /// <summary>
    /// Reads the installation's system configuration, then starts Web API.
    /// </summary>
    public class WebApiApplication : HttpApplication
    {
        protected void Application_Start()
        {
            ((SystemConfigurationBase)FennorixSystemConfiguration.Instance).Initialize(new SystemConfigurationAccessor(HttpRuntime.BinDirectory));
            // The system configuration is read from the bin directory before Web API routes and
            // filters are registered.
            GlobalConfiguration.Configure(WebApiConfig.Register);
        }
    }
}
