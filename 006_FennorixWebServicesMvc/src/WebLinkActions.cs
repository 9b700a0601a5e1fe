/*
 * Returns the bool the connector's Get yields for "HasUserPermissionsToSeeUrl", with the link URL
 * passed as an anonymous-object parameter.
 */
using Fennorix.Web.Mvc;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Services.Mvc
{
	public class WebLinkActions : LinkActions
	{
		public WebLinkActions(FennorixSessionManager sessionManager) : base(sessionManager)
		{
		}

		public bool HasUserPermissionsToSeeLink(string linkUrl)
		{
		    return SessionManager.Connector.Get<bool>("HasUserPermissionsToSeeUrl", new { linkUrl });
		}
	}
}
