/*
 * Serves the AI template generator: a chat panel, generation of a template from a prompt, a panel
 * for adding a generated template to a container, and saving that template. GenerateTemplate asks
 * AIAssistantActions for a template and renders it as a read-only temporary preview tab. It also
 * returns the template's version id, its HTML-encoded name and a new temporary id in response
 * headers beside the preview markup. CreateTemplate takes the template back as JSON and saves it
 * through the inherited PackageActions.
 */
using System;
using System.Linq;
using System.Security.Policy;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Actions;
using Fennorix.BPM.Mvc.Models;
using Fennorix.BPM.Mvc.Models.AIAssistant;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Handlers;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels;
using Fennorix.BPM.Mvc.Site.ViewModels.Tabs;
using Fennorix.Common;
using Qframework.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    /// <summary>
    /// Read-only session state takes no exclusive session lock, so a generation call running up to
    /// three minutes does not hold up other requests from the same session.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class AITemplateGeneratorController : BPMController
    {
        private AIAssistantActions aiAssistantActions;

        /// <summary>
        /// Built on first use and then reused for the rest of this controller instance.
        /// </summary>
        protected AIAssistantActions AIAssistantActions => aiAssistantActions ?? (aiAssistantActions = new AIAssistantActions());

        //
        // GET: /AITemplateGenerator/
        [ToolOperationAuthorize(ToolOperation.READ)]
        [HttpGet]
        public ActionResult Index()
        {
            var model = new AIChatModel();
            return PartialView(model);
        }

        //
        // POST: /AITemplateGenerator/GenerateTemplate
        [HttpPost]
        [ToolOperationAuthorize(ToolOperation.READ)]
        [JsonErrorHandler]
        [AsyncTimeout(180000)]
        public async Task<ActionResult> GenerateTemplate(string prompt = "", CancellationToken cancellationToken = default)
        {
            // The linked token cancels when either the request token or the client-disconnect
            // token fires. The request token is tied to the 180000 ms (three minute) async
            // timeout, so generation stops on timeout or when the browser goes away.
            var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, Response.ClientDisconnectedToken);
            var templateModel = await AIAssistantActions.CreateTemplate(prompt, cts.Token);

            //adding result to temporaries
            var id = System.Guid.NewGuid();
            // First() throws if the template comes back with no versions. The tab is keyed by the
            // first version's id, marked as a temporary preview graph and carries the whole
            // template as its resource.
            var tab = new Tab(templateModel.Versions.First().Id, readOnly: true, resource: templateModel)
            {
                ModuleName = "ai-generated",
                TabType = TabType.TempGraph,
                TempId = id,
                IsPreview = true,
            };

            HttpContext.Response.Headers.Add("x-aigeneratedid", (templateModel.Versions.First().Id).ToString()); ;
            // The name is HTML-encoded before it goes into a header, since the model produced it.
            HttpContext.Response.Headers.Add("x-aigenerateddescription", System.Web.HttpUtility.HtmlEncode(templateModel.Name));
            HttpContext.Response.Headers.Add("x-tempId", id.ToString()); ;

            return PartialView("_AIGeneratedPreview", tab);
        }

        [HttpGet]
        //
        // GET: /AITemplateGenerator/AddAIGeneratedTemplate
        [PackageOperationAuthorize(PackageOperation.READ, "containerId", false, null)]
        public ActionResult AddAIGeneratedTemplate(Guid templatePatternId, string templatePatternName, string templatePatternDescription, Guid containerId, string parentName, string parentDescription, bool createParentPackageDefaultValue)
        {
            // The panel only carries the query values through to the view, including whether the
            // create-parent-package option starts checked.
            var vm = new AddAIGeneratedTemplatePanel(templatePatternId, templatePatternName, templatePatternDescription, containerId, parentName, parentDescription, createParentPackageDefaultValue);

            return PartialView("~/Views/BPM.Panel/_AddAIGeneratedTemplate.cshtml", vm);
        }

        //
        // POST: /AITemplateGenerator/CreateTemplate
        [HttpPost]
        [ToolOperationAuthorize(ToolOperation.READ)]
        [PackageOperationAuthorize(PackageOperation.READ, "template[ContainerId]", false, null)]
        [JsonErrorHandler(false)]
        [AsyncTimeout(180000)]
        public async Task<ContentResult> CreateTemplate(NewAITemplateModel template, CancellationToken cancellationToken = default)
        {
            // The client posts the template as a JSON string, which is turned back into a
            // TemplateModel here.
            TemplateModel definedTemplate = Newtonsoft.Json.JsonConvert.DeserializeObject<TemplateModel>(template.TemplateModel);

            // Saves into ContainerId and creates a parent package first only when
            // CreateParentPackage is set. Authorization checks package READ on that same posted
            // container id.
            TemplateModel savedTemplate = await PackageActions.CreateAIGeneratedTemplate(definedTemplate, template.CreateParentPackage, template.ContainerId, cancellationToken);

            // The saved template is wrapped in the shared OK JSON envelope.
            return Content(ControllersHelper.SerializeOkJson(this, savedTemplate), "application/json");
        }

        //
        // GET: /AITemplateGenerator/Tree
        [HttpGet]
        [ToolOperationAuthorize(ToolOperation.READ)]
        public ActionResult Tree()
        {
            return PartialView("_LeftNavigation");
        }

    }
}
