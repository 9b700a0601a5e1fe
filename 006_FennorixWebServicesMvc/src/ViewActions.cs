/*
 * Adds one call to the base view actions: it sends a template view request under
 * "GetMyTemplateViews" as a Put body and returns the resulting list of views.
 */
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Web.Mvc;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Services.Mvc
{
	public class ViewActions : Fennorix.Web.Mvc.ViewActions
	{
		public ViewActions(FennorixSessionManager sessionManager)
			: base(sessionManager)
		{
		}

		public List<TemplateViewMessage> GetMyPackageViews(TemplateViewRequestResponse req)
		{
			return SessionManager.Connector.Put<List<TemplateViewMessage>>("GetMyTemplateViews", req);
		}
	}
}
