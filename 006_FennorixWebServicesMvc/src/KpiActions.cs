/*
 * Adds one call to the base KPI actions: it sends a template KPI request under "GetTemplateKpis"
 * as a Put body and returns the resulting list.
 */
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Services.Mvc
{
	public class KpiActions : Fennorix.Web.Mvc.KpiActions
	{
		public KpiActions(FennorixSessionManager sessionManager)
			: base(sessionManager)
		{
		}

		public List<TemplateKpiMessage> GetPackageKpis(TemplateKpiRequestResponse req)
		{
			return SessionManager.Connector.Put<List<TemplateKpiMessage>>("GetTemplateKpis", req);
		}
	}
}
