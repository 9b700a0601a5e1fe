using Fennorix.BPM.Mvc.Site.SignalR;
using Microsoft.AspNet.SignalR;
using Microsoft.Owin;
using Owin;

[assembly: OwinStartup(typeof(Fennorix.BPM.Mvc.Site.Startup))]

namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// Serves the security-descriptor hub; the hub takes the site's one SecurityDescriptors.
    /// </summary>
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            GlobalHost.DependencyResolver.Register(typeof(SecurityDescriptorsHub), () => new SecurityDescriptorsHub(SecurityDescriptors.Instance));
            app.MapSignalR();
        }
    }
}
