using System;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.Backend.API.Handlers;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The chart store's changes the portal's chart editor calls (035's ChartActions), with the
    /// checks of their KPI counterparts.
    /// </summary>
    public partial class WebSiteController
    {
        /// <summary>
        /// The "My" chart operations check only ToolConfiguration. The template-chart ones also
        /// pass package validation.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        public TemplateChartRequestResponse UpdateMyTemplateChart(TemplateChartMessage req)
        {
            return TemplateChartAction.UpdateMyTemplateChart(req);
        }

        [HttpDelete]
        [Session(ToolOperation.ToolConfiguration)]
        public void DeleteMyTemplateChart(Guid chartId)
        {
            TemplateChartAction.DeleteMyTemplateChartById(chartId);
        }

        /// <summary>
        /// An update needs the CreatePublish package operation.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.CreatePublish)]
        public TemplateChartRequestResponse UpdateTemplateChart(TemplateChartMessage req)
        {
            return TemplateChartAction.UpdateTemplateChart(req);
        }

        /// <summary>
        /// A delete also requires the package to be without a check-out, and it counts as a basic
        /// modification.
        /// </summary>
        [HttpDelete]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.CreatePublish, CheckOutStatusRequired.WithoutCheckOut, PackageRequestType.BasicModification)]
        public void DeleteTemplateChart(Guid chartId)
        {
            TemplateChartAction.DeleteTemplateChartById(chartId);
        }
    }
}
