using System.Collections.Generic;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The process designer's templates gallery and AI-generated templates.
    /// </summary>
    public partial class WebSiteController
    {
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<TemplatePatternResponse> GetTemplatePatterns()
        {
            // Only the session filter guards this call, since the gallery names no package.
            return new TemplatePatternAction(ActionId).GetTemplatePatterns();
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.Create)]
        public PackageRequestResponse CreateAIGeneratedTemplate(NewAIGeneratedTemplateRequest req)
        {
            // Create is added to the request's validated operations before the action reads them.
            return PackageAction.CreateAIGeneratedTemplate(req);
        }
    }
}
