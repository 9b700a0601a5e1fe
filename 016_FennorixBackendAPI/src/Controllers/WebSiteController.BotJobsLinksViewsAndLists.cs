/*
 * Exposes the web-site HTTP endpoints for bot jobs, package links, template views and package
 * lists; each one calls a matching method on an action object and returns its result unchanged.
 * Every endpoint here carries a Session attribute for ToolOperation.WebSite, and many add
 * PackageValidation or BotJobValidation, so checks are declared on the endpoint instead of written
 * in its body. The action properties defined here build a fresh action object from ActionId on
 * each access, so no action state is shared between calls. Some read-only queries use PUT or POST
 * so the request object can travel in the body.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Http;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BackEnd.BusinessActions.Lists;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.Backend.API.Filters;
using Fennorix.Backend.API.Handlers;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Lists;

namespace Fennorix.Backend.API.Controllers {
    public partial class WebSiteController : BaseController {
        /// <summary>
        /// Returns the chart rows as the action builds them. PUT is used so the ChartRequest is
        /// read from the body, and the attached package check names GetTemplateDiffData.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [PackageValidation(Common.PackageOperation.GetTemplateDiffData)]
        [HttpPut]
        public List<ChartResponse> GetTemplateProductionVersionChart(ChartRequest req)
        {
            return ChartAction.GetTemplateProductionVersionChart(req);
        }

        /// <summary>
        /// Each get builds a new BotJobAction from the controller's ActionId, so every bot-job
        /// endpoint below works on its own instance and nothing it holds outlives the call.
        /// </summary>
        protected BotJobAction BotJobAction
        {
            get { return new BotJobAction(ActionId); }
        }

        /// <summary>
        /// A single job is addressed by three ids together (flow, flow step, bot), and all three go
        /// through to the action unchanged. As on the other bot-job reads here, the validation
        /// attribute passes 4 as its second argument.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [BotJobValidation(PackageRequestType.ByFlow, 4)]
        [HttpGet]
        public BotJobMessage GetBotJob(Guid flowId, Guid flowStepId, Guid botId)
        {
            return BotJobAction.GetBotJobById(flowId, flowStepId, botId);
        }

        /// <summary>
        /// Only this bot-job endpoint validates with PackageRequestType.ByClient, since it receives
        /// just a botId and no flowId. GetActiveBotJobsByFlow below takes the same botId plus a
        /// flowId and validates ByFlow.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [BotJobValidation(PackageRequestType.ByClient, 4)]
        [HttpGet]
        public List<BotJobRequestResponse> GetActiveBotJobs(Guid botId)
        {
            return BotJobAction.GetActiveBotJobsById(botId);
        }

        [Session(ToolOperation.WebSite)]
        [BotJobValidation(PackageRequestType.ByFlow, 4)]
        [HttpGet]
        public List<BotJobRequestResponse> GetActiveBotJobsByFlow(Guid flowId, Guid botId)
        {
            return BotJobAction.GetActiveBotJobsByFlowById(flowId, botId);
        }

        /// <summary>
        /// The state-changing bot-job endpoints (update, complete, abort) all pass 0 as the second
        /// validation argument, whereas the reads pass 4. Keep that pairing when adding a new
        /// endpoint of either kind.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [BotJobValidation(PackageRequestType.ByFlow, 0)]
        [HttpPost]
        public void UpdateBotJob(BotJobMessage req)
        {
            BotJobAction.UpdateBotJob(req);
        }

        [Session(ToolOperation.WebSite)]
        [BotJobValidation(PackageRequestType.ByFlow, 0)]
        [HttpPost]
        public void CompleteBotJob(BotJobMessage req)
        {
            BotJobAction.CompleteBotJob(req);
        }

        /// <summary>
        /// Abort takes a BotJobRequestResponse, the type the active-job lists return, so a caller
        /// can send back an item it received from those lists.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [BotJobValidation(PackageRequestType.ByFlow, 0)]
        [HttpPut]
        public void AbortBotJob(BotJobRequestResponse req)
        {
            BotJobAction.AbortBotJob(req);
        }

        /// <summary>
        /// Awaits the action's task, so no thread is held while the attachment bytes are fetched.
        /// The byte array is returned as the response body as it is.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [BotJobValidation(PackageRequestType.ByFlow, 4)]
        [HttpGet]
        public async Task<byte[]> GetBotJobAttachmentContent(Guid flowId, Guid botId, Guid attachId)
        {
            var result = await BotJobAction.GetBotJobAttachmentContentById(flowId, botId, attachId);

            return result;
        }

        /// <summary>
        /// Like BotJobAction, this makes a new PackageLinkAction from ActionId on each access.
        /// </summary>
        protected PackageLinkAction PackageLinkAction
        {
            get { return new PackageLinkAction(ActionId); }
        }

        /// <summary>
        /// The "My" link endpoints carry only the Session attribute and no package validation. A
        /// VoidRequest is built here because the action's list method expects a request object even
        /// though the endpoint takes no input.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [HttpGet]
        public List<PackageLinkMessage> GetMyPackageLinks()
        {
            return PackageLinkAction.GetMyPackageLinks(new VoidRequest());
        }

        [Session(ToolOperation.WebSite)]
        [HttpGet]
        public PackageLinkMessage GetMyPackageLink(Guid linkId)
        {
            return PackageLinkAction.GetMyPackageLinkById(linkId);
        }

        /// <summary>
        /// A move returns the resulting PackageLinkMessage, so the caller gets the link's new state
        /// without a second fetch.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [HttpPost]
        public PackageLinkMessage MoveMyPackageLink(PackageLinkMoveRequest req)
        {
            return PackageLinkAction.MoveMyPackageLink(req);
        }
            
        [Session(ToolOperation.WebSite)]
        [HttpPost]
        public void UpdateMyPackageLinks(PackageLinkMessageList req)
        {
            PackageLinkAction.UpdateMyPackageLinks(req);
        }
            
        /// <summary>
        /// The two permission probes answer the same question by different keys. This one takes a
        /// link id; the next takes the link's URL string from the query.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [HttpGet]
        public bool HasUserPermissionsToSeeLink(Guid linkId)
        {
            return PackageLinkAction.HasUserPermissionsToSeeLinkById(linkId);
        }

        /// <summary>
        /// The URL string goes to the action unchanged; this method does no trimming or null check
        /// of its own.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [HttpGet]
        public bool HasUserPermissionsToSeeUrl(string linkUrl)
        {
            return PackageLinkAction.HasUserPermissionsToSeeLinkByUrl(linkUrl);
        }


        /// <summary>
        /// From here the package-wide link endpoints require PackageOperation.FullPermission,
        /// except the two reads further down, which need only EditPackage.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.FullPermission)]
        [HttpPost]
        public PackageLinkMessage MovePackageLink(PackageLinkMoveRequest req)
        {
            return PackageLinkAction.MovePackageLink(req);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.FullPermission)]
        [HttpPost]
        public void UpdatePackageLinkParent(PackageLinkMessage req)
        {
            PackageLinkAction.UpdatePackageLinkParent(req);
        }

        /// <summary>
        /// GetPackageLinks and GetPackageLinksWithRestrictions take the same packageId under the
        /// same permission and differ only in which action method they call.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.FullPermission)]
        [HttpGet]
        public List<PackageLinkMessage> GetPackageLinks(Guid packageId)
        {
            return PackageLinkAction.GetPackageLinksByPackageId(packageId);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.FullPermission)]
        [HttpGet]
        public List<PackageLinkMessage> GetPackageLinksWithRestrictions(Guid packageId)
        {
            return PackageLinkAction.GetPackageLinksWithRestrictionsByPackageId(packageId);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.FullPermission)]
        [HttpPost]
        public void UpdatePackageLinks(PackageLinkMessageList req)
        {
            PackageLinkAction.UpdatePackageLinks(req);
        }    

        /// <summary>
        /// This permission-restricted link list and the single-link read after it are gated by
        /// EditPackage, a different operation from the FullPermission used on the surrounding link
        /// endpoints.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpGet]
        public List<PackageLinkMessage> GetPackageLinksRestrictedByPermissions(Guid packageId)
        {
            return PackageLinkAction.GetPackageLinksRestrictedByPermissionsByPackageId(packageId);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpGet]
        public PackageLinkMessage GetPackageLink(Guid linkId, Guid packageId)
        {
            return PackageLinkAction.GetPackageLinkById(linkId, packageId);
        }

        /// <summary>
        /// Importing a template link returns nothing, so a caller that needs the stored link has to
        /// read it again.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.FullPermission)]
        [HttpPost]
        public void ImportTemplateLink(PackageLinkMessage req)
        {
            PackageLinkAction.ImportTemplateLink(req);
        }
        
        /// <summary>
        /// Returns a new PackageLists built from ActionId on each access, shared by all the list
        /// endpoints at the end of this file.
        /// </summary>
        protected PackageLists PackageLists
        {
            get { return new PackageLists(ActionId); }
        }

        /// <summary>
        /// Returns a new TemplateViewAction built from ActionId on each access.
        /// </summary>
        protected TemplateViewAction TemplateViewAction
        {
            get { return new TemplateViewAction(ActionId); }
        }

        /// <summary>
        /// Tray-view updates and reads have no package validation, only the Session attribute.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [HttpPost]
        public void UpdateTemplateTrayViews(UpdateTemplateTrayViewRequest trayViews)
        {
            TemplateViewAction.UpdateTemplateTrayViews(trayViews);
        }

        /// <summary>
        /// PUT is used for this read so the TemplateTrayViewRequest is taken from the body.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [HttpPut]
        public TemplateTrayViewResponse GetTemplateTrayViews(TemplateTrayViewRequest req)
        {
            return TemplateViewAction.GetTemplateTrayViews(req);
        }

        [Session(ToolOperation.WebSite)]
        [HttpPut]
        public List<TemplateViewMessage> GetTemplateTrayViewsRestrictedByPermission(TemplateTrayViewRequest req)
        {
            return TemplateViewAction.GetTemplateTrayViewsRestrictedByPermission(req);
        }

        /// <summary>
        /// The "My" template-view endpoints have no PackageValidation; the package-wide versions
        /// further down add EditTemplate or EditPackage checks.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [HttpPut]
        public List<TemplateViewMessage> GetMyTemplateViews(TemplateViewRequestResponse req)
        {
            return TemplateViewAction.GetMyTemplateViews(req);
        }
        
        [Session(ToolOperation.WebSite)]
        [HttpPost]
        public TemplateViewRequestResponse UpdateMyTemplateView(TemplateViewMessage req)
        {
            return TemplateViewAction.UpdateMyTemplateView(req);
        }
        
        /// <summary>
        /// Deletes by viewId alone and returns nothing to the caller.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [HttpDelete]
        public void DeleteMyTemplateView(Guid viewId)
        {
            TemplateViewAction.DeleteMyTemplateViewById(viewId);
        }

        [Session(ToolOperation.WebSite)]
        [HttpGet]
        public TemplateViewMessage GetMyTemplateView(Guid viewId)
        {
            return TemplateViewAction.GetMyTemplateViewById(viewId);
        }

        /// <summary>
        /// The package-wide create or update returns a TemplateViewRequestResponse, the same type
        /// UpdateMyTemplateView returns.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditTemplate)]
        [HttpPost]
        public TemplateViewRequestResponse UpdateTemplateView(TemplateViewMessage req)
        {
            return TemplateViewAction.UpdateTemplateView(req);
        }

        /// <summary>
        /// This endpoint's only input is viewId, and its attribute names
        /// PackageRequestType.ByTemplateView. GetTemplateView and GetTemplateViewWithPermissions
        /// below follow the same pattern under EditPackage.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditTemplate, packageRequestType: PackageRequestType.ByTemplateView)]
        [HttpDelete]
        public void DeleteTemplateView(Guid viewId)
        {
            TemplateViewAction.DeleteTemplateViewById(viewId);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditTemplate)]
        [HttpPut]
        public List<TemplateViewMessage> GetTemplateViews(TemplateViewRequestResponse req)
        {
            return TemplateViewAction.GetTemplateViews(req);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpPut]
        public List<TemplateViewMessage> GetTemplateViewsRestrictedByPermissions(TemplateViewRequestResponse req)
        {
            return TemplateViewAction.GetTemplateViewsRestrictedByPermissions(req);
        }

        /// <summary>
        /// GetTemplateView and GetTemplateViewWithPermissions take the same viewId under the same
        /// attribute and differ only in which action method they call.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage, packageRequestType: PackageRequestType.ByTemplateView)]
        [HttpGet]
        public TemplateViewMessage GetTemplateView(Guid viewId)
        {
            return TemplateViewAction.GetTemplateViewById(viewId);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage, packageRequestType: PackageRequestType.ByTemplateView)]
        [HttpGet]
        public TemplateViewMessage GetTemplateViewWithPermissions(Guid viewId)
        {
            return TemplateViewAction.GetTemplateViewWithPermissionsById(viewId);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditTemplate)]
        [HttpPost]
        public void ImportTemplateView(TemplateViewMessage req)
        {
            TemplateViewAction.ImportTemplateView(req);
        }

        /// <summary>
        /// The list endpoints from here on take a PackageListRequest by POST, hand it to
        /// PackageLists and return its ListResponse, except GetMyTasksCount, which returns an int.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpPost]
        public ListResponse GetMyTemplateVersions(PackageListRequest req)
        {
            return PackageLists.GetMyTemplateVersions(req);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpPost]
        public ListResponse GetMyFlows(PackageListRequest req)
        {
            return PackageLists.GetMyFlows(req);
        }

        /// <summary>
        /// GetMyTasks and GetMyTasksCount are the only list endpoints checked against
        /// PackageOperation.MyTask instead of EditPackage. Keep the two on the same check so a
        /// count is never allowed where the list is not.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.MyTask)]
        [HttpPost]
        public ListResponse GetMyTasks(PackageListRequest req)
        {
            return PackageLists.GetMyTasks(req);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.MyTask)]
        [HttpPost]
        public int GetMyTasksCount(PackageListRequest req)
        {
            return PackageLists.GetMyTasksCount(req);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpPost]
        public ListResponse GetAllMyTasks(PackageListRequest req)
        {
            return PackageLists.GetAllMyTasks(req);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpPost]
        public ListResponse GetMyActions(PackageListRequest req)
        {
            return PackageLists.GetMyActions(req);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpPost]
        public ListResponse GetAllMyActions(PackageListRequest req)
        {
            return PackageLists.GetAllMyActions(req);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpPost]
        public ListResponse GetMyNotifications(PackageListRequest req)
        {
            return PackageLists.GetMyNotifications(req);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpPost]
        public ListResponse GetMyRespondedTasks(PackageListRequest req)
        {
            return PackageLists.GetMyRespondedTasks(req);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpPost]
        public ListResponse GetRespondedTasks(PackageListRequest req)
        {
            return PackageLists.GetRespondedTasks(req);
        }


        /// <summary>
        /// GetTemplateVersions and GetTemplateVersionsToStartFlow both call
        /// PackageLists.GetTemplateVersions. Only the attribute differs: EditPackage here,
        /// SendToFlow on the next endpoint.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpPost]
        public ListResponse GetTemplateVersions(PackageListRequest req)
        {
            return PackageLists.GetTemplateVersions(req);
        }

        /// <summary>
        /// Lets a caller that holds SendToFlow but not EditPackage list template versions when
        /// starting a flow. The result is the same as GetTemplateVersions for the same request.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.SendToFlow)]
        [HttpPost]
        public ListResponse GetTemplateVersionsToStartFlow(PackageListRequest req)
        {
            return PackageLists.GetTemplateVersions(req);
        }

        /// <summary>
        /// The package-wide lists from here to the end all require EditPackage and pass the request
        /// through to PackageLists unchanged.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpPost]
        public ListResponse GetFlows(PackageListRequest req)
        {
            return PackageLists.GetFlows(req);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpPost]
        public ListResponse GetTasks(PackageListRequest req)
        {
            return PackageLists.GetTasks(req);
        }

        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpPost]
        public ListResponse GetTasksTo(PackageListRequest req)
        {
            return PackageLists.GetTasksTo(req);
        }

        /// <summary>
        /// Last of the package-wide task lists; like the others, it adds no filtering of its own
        /// beyond what PackageLists does.
        /// </summary>
        [Session(ToolOperation.WebSite)]
        [PackageValidation(PackageOperation.EditPackage)]
        [HttpPost]
        public ListResponse GetAllTasks(PackageListRequest req)
        {
            return PackageLists.GetAllTasks(req);
        }
	}
}
