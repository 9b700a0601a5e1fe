/*
 * Extends the base chart actions with calls that fetch template charts, either the user's own or
 * all, and import one chart. Each call forwards its request under a named operation through the
 * session manager's connector.
 */
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Services.Mvc
{
	public class ChartActions : Fennorix.Web.Mvc.ChartActions
	{
		public ChartActions(FennorixSessionManager sessionManager)
			: base(sessionManager)
		{
		}

		public List<TemplateChartMessage> GetMyPackageCharts(TemplateChartRequestResponse req)
		{
			// Reads go through Put with the request object as the body, not through Get.
			return SessionManager.Connector.Put<List<TemplateChartMessage>>("GetMyTemplateCharts", req);
		}

		public List<TemplateChartMessage> GetPackageCharts(TemplateChartRequestResponse req)
		{
			return SessionManager.Connector.Put<List<TemplateChartMessage>>("GetTemplateCharts", req);
		}

		public void ImportChart(TemplateChartMessage templateChart)
		{
			SessionManager.Connector.Post("ImportTemplateChart", templateChart);
		}
	}
}
