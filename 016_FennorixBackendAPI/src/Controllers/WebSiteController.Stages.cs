using System;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Newtonsoft.Json.Linq;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The process designer's stage panels: a template's stages, a stage added, the calendar they follow.
    /// </summary>
    public partial class WebSiteController
    {
        /// <summary>
        /// The PackageValidation filter adds View to the request's validated operations before this
        /// runs.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.View)]
        public TemplateRequestResponse GetTemplateStages(Guid templateId)
        {
            // The template id travels as PackageId.
            return PackageAction.GetTemplateStages(new SimpleTemplateRequestResponse { PackageId = templateId });
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Edit)]
        public TemplateRequestResponse AddTemplateStage(JObject request)
        {
            // Keys are matched case-sensitively. A missing templateId makes the Guid cast throw,
            // and a missing stage throws before the action is reached.
            return PackageAction.AddTemplateStage((Guid)request["templateId"], request["stage"].ToObject<TemplateStageMessage>());
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Edit)]
        public Guid GetOrCreateLinkToCalendar(JObject request)
        {
            // Both ids are required keys of the JSON body.
            return PackageAction.GetOrCreateLinkToCalendar((Guid)request["templateId"], (Guid)request["calendarId"]);
        }
    }
}
