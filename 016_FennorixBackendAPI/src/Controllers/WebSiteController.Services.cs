using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.Backend.API.Handlers;
using Fennorix.BackEnd.BusinessActions.Configuration;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BackEnd.BusinessActions.Organization;
using Fennorix.BackEnd.BusinessActions.Statistics;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Messages.Statistics;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.BusinessLayer.Messages.Security;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The operations of the public services (066's administration, statistics, chart, flow and task
    /// calls) that the web site's controller did not publish: the organization administrator's
    /// operations as GARVAVIK publishes them, the task load and stage tracking, the template charts
    /// as the KPIs are, the flow and task attachments' check-out, check-in and deletion, a flow's
    /// render information by its id, the waiting steps and a task.
    /// </summary>
    public partial class WebSiteController
    {
        #region Organization

        /// <summary>
        /// The members of the request as the public services read them (GARVAVIK's members' models).
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public List<Fennorix.BusinessLayer.Models.Security.SecurityMemberModel> GetSecurityMembers(SecurityMembersListRequest req)
        {
            return SecurityMemberAction.GetSecurityMembersModel(req);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Create, OrganizationNodeRequestType.User, OrganizationNodeIdPosition.Body)]
        public UserRequestResponse CreateNewUser(NewUserRequest newUser)
        {
            return UserAction.CreateNewUser(newUser);
        }

        /// <summary>
        /// Moving a user passes the same Create validation as creating one, on the same request
        /// type.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Create, OrganizationNodeRequestType.User, OrganizationNodeIdPosition.Body)]
        public UserRequestResponse MoveUser(NewUserRequest newUser)
        {
            return UserAction.MoveUser(newUser);
        }

        /// <summary>
        /// Deletion and update check an ExistingUser, whereas creating and moving check a User.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Delete, OrganizationNodeRequestType.ExistingUser, OrganizationNodeIdPosition.Body)]
        public void DeleteUser(UserRequestResponse user)
        {
            UserAction.DeleteUser(user);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Update, OrganizationNodeRequestType.ExistingUser, OrganizationNodeIdPosition.Body)]
        public UserRequestResponse UpdateUser(UserRequestResponse user)
        {
            return UserAction.UpdateUser(user);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.ExistingUser, OrganizationNodeIdPosition.Reserved)]
        public UserRequestResponse GetUser(UserRequestResponse user)
        {
            return UserAction.GetUser(user);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Organization, OrganizationNodeIdPosition.Reserved)]
        public UserRequestResponse GetUserByLogon(UserByLogonRequest req)
        {
            return UserAction.GetUserByLogon(req);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Create, OrganizationNodeRequestType.NewGroup, OrganizationNodeIdPosition.Body)]
        public GroupRequestResponse CreateNewGroup(NewGroupRequest newGroup)
        {
            return new GroupAction(ActionId).CreateNewGroup(newGroup);
        }

        /// <summary>
        /// MoveGroup, like MoveUser, is gated as a Create.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Create, OrganizationNodeRequestType.NewGroup, OrganizationNodeIdPosition.Body)]
        public GroupRequestResponse MoveGroup(NewGroupRequest newGroup)
        {
            return new GroupAction(ActionId).MoveGroup(newGroup);
        }

        /// <summary>
        /// Deleting, updating and reading a group are validated against the Organization request
        /// type, not a group type.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Delete, OrganizationNodeRequestType.Organization, OrganizationNodeIdPosition.Body)]
        public void DeleteGroup(GroupRequestResponse group)
        {
            new GroupAction(ActionId).DeleteGroup(group);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Update, OrganizationNodeRequestType.Organization, OrganizationNodeIdPosition.Body)]
        public GroupRequestResponse UpdateGroup(GroupRequestResponse group)
        {
            return new GroupAction(ActionId).UpdateGroup(group);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Organization, OrganizationNodeIdPosition.Reserved)]
        public GroupRequestResponse GetGroup(GroupRequestResponse group)
        {
            return new GroupAction(ActionId).GetGroup(group);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Update, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.Body)]
        public OrganizationNodeRequestResponse UpdateOrganizationNode(OrganizationNodeRequestResponse node)
        {
            return new OrganizationAction(ActionId).UpdateOrganizationNode(node);
        }

        /// <summary>
        /// This is the only HttpDelete here. The id comes as a simple parameter, so Web API reads
        /// it from the URI rather than the body.
        /// </summary>
        [HttpDelete]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Delete, OrganizationNodeRequestType.None, OrganizationNodeIdPosition.Body)]
        public void DeleteOrganizationNode(Guid nodeId)
        {
            new OrganizationAction(ActionId).DeleteOrganizationNodeById(nodeId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.Reserved)]
        public List<OrganizationNodeRequestResponse> SearchMembers(SearchMembersRequest searchReq)
        {
            return new OrganizationAction(ActionId).SearchMembers(searchReq);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.QueryString)]
        public Fennorix.Export.Messages.Organization.OrganizationModelMessage ExportOrganizationNode(OrganizationNodeRequest nodeReq)
        {
            return new OrganizationAction(ActionId).ExportOrganizationNode(nodeReq);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Update, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.Body)]
        public List<string> ImportOrganizationNode(GarvavikSynchRequestResponse node)
        {
            return new OrganizationAction(ActionId).ImportOrganizationNode(node);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Organization, OrganizationNodeIdPosition.Reserved)]
        public List<SimpleUserMessage> GetUsersByExtendedProperties(UsersByExtendedPropertiesRequest req)
        {
            return UserAction.GetUsersByExtendedProperties(req);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Organization, OrganizationNodeIdPosition.Reserved)]
        public List<SimpleSecurityMemberMessage> GetGroupsWithUser(Guid userId)
        {
            return UserAction.GetGroupsWithUserById(userId);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Organization, OrganizationNodeIdPosition.Reserved)]
        public List<SimpleSecurityRoleMessage> GetSecurityRolesWithUser(Guid userId)
        {
            return UserAction.GetSecurityRolesWithUserById(userId);
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Create, OrganizationNodeRequestType.Node, OrganizationNodeIdPosition.Body)]
        public OrganizationNodeRequestResponse CreateNewOrganizationNode(NewOrganizationNodeRequest node)
        {
            return new OrganizationAction(ActionId).CreateNewOrganizationNode(node);
        }

        /// <summary>
        /// Moving a node is gated as a Create, as for users and groups.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Create, OrganizationNodeRequestType.Node, OrganizationNodeIdPosition.Body)]
        public OrganizationNodeRequestResponse MoveOrganizationNode(NewOrganizationNodeRequest node)
        {
            return new OrganizationAction(ActionId).MoveOrganizationNode(node);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.Reserved)]
        public OrganizationNodeRequestResponse GetOrganizationNode(OrganizationNodeRequestResponse node)
        {
            return new OrganizationAction(ActionId).GetOrganizationNode(node);
        }

        /// <summary>
        /// Unlike the node calls above, this call and the lookups below have no
        /// OrganizationNodeValidation, only the session.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public OrganizationNodeRequestResponse GetOrganizationNodeChildren(OrganizationNodeChildrenRequest req)
        {
            return new OrganizationAction(ActionId).GetOrganizationNodeChildren(req);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<Fennorix.BusinessLayer.Models.Security.SecurityProviderModel> GetSecurityProviders()
        {
            return SecurityProviderAction.GetSecurityProvidersModel();
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<Fennorix.BusinessLayer.Models.Organization.CalendarModel> GetCalendars()
        {
            return new CalendarAction(ActionId).GetCalendarsModel();
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<Fennorix.BusinessLayer.Models.Configuration.NotificationSenderModel> GetNotificationSenders()
        {
            return NotificationAction.GetNotificationSenderModels(true);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public DefaultUserPropertiesMessage GetDefaultUserProperties()
        {
            return UserAction.GetDefaultUserProperties();
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public void SaveDefaultUserConfiguration(DefaultUserPropertiesRequest defaultUserConfiguration)
        {
            // Save before invalidating. If the cache were cleared first, a
            // GetDefaultUserProperties call in between could cache the old values again.
            UserAction.SaveDefaultUserConfiguration(defaultUserConfiguration);
            // Clears the tenant's cached GetDefaultUserProperties result so that the next read
            // returns the saved configuration.
            CacheHelper.InvalidateTenantCache(this.ActionContext, "GetDefaultUserProperties", "GARVAVIK");
        }

        #endregion

        #region StatisticsAction

        /// <summary>
        /// A new StatisticsAction is built on each access, bound to ActionId. TemplateChartAction
        /// below works the same way.
        /// </summary>
        protected StatisticsAction StatisticsAction { get { return new StatisticsAction(ActionId); } }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<UserTaskLoadResponse> GetMyManagedTaskLoad(Guid packageId)
        {
            return StatisticsAction.GetMyManagedTaskLoadByPackageId(packageId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public UserTaskLoadResponse GetUserTaskLoadByStatus(UserStatsRequest req)
        {
            return StatisticsAction.GetUserTaskLoadByStatus(req);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public StageTrackingResponse GetFlowTracking(Guid flowId)
        {
            return StatisticsAction.GetFlowTrackingById(flowId);
        }

        /// <summary>
        /// ActionName gives this PUT the action name GetFlowTracking. The same name then answers a
        /// GET with flowId and a PUT with a FlowRequest body, and both end in the same read.
        /// </summary>
        [HttpPut]
        [ActionName("GetFlowTracking")]
        [Session(ToolOperation.WebSite)]
        public StageTrackingResponse GetFlowTrackingOfRequest(FlowRequest request)
        {
            // A null request throws here before any read.
            return GetFlowTracking(request.FlowId);
        }

        #endregion

        #region TemplateChartAction

        protected TemplateChartAction TemplateChartAction { get { return new TemplateChartAction(ActionId); } }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public List<TemplateChartMessage> GetMyTemplateCharts(TemplateChartRequestResponse req)
        {
            return TemplateChartAction.GetMyTemplateCharts(req);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public TemplateChartMessage GetMyTemplateChart(Guid chartId)
        {
            return TemplateChartAction.GetMyTemplateChartById(chartId);
        }

        /// <summary>
        /// Template charts need the ToolConfiguration session and a package gate, whereas the My
        /// charts above need only the web-site session.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.CreatePublish)]
        public List<TemplateChartMessage> GetTemplateCharts(TemplateChartRequestResponse req)
        {
            return TemplateChartAction.GetTemplateCharts(req);
        }

        /// <summary>
        /// Gated by ReadTemplateConfiguration rather than CreatePublish, which gates the
        /// unrestricted list.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadTemplateConfiguration)]
        public List<TemplateChartMessage> GetTemplateChartsRestrictedByPermissions(TemplateChartRequestResponse req)
        {
            return TemplateChartAction.GetTemplateChartsRestrictedByPermissions(req);
        }

        /// <summary>
        /// GetTemplateChartWithPermissions below carries the identical gate. The two differ only in
        /// which action read they call.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadTemplateConfiguration, CheckOutStatusRequired.WithoutCheckOut, PackageRequestType.BasicModification)]
        public TemplateChartMessage GetTemplateChart(Guid chartId)
        {
            return TemplateChartAction.GetTemplateChartById(chartId);
        }

        [HttpGet]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadTemplateConfiguration, CheckOutStatusRequired.WithoutCheckOut, PackageRequestType.BasicModification)]
        public TemplateChartMessage GetTemplateChartWithPermissions(Guid chartId)
        {
            return TemplateChartAction.GetTemplateChartWithPermissionsById(chartId);
        }

        /// <summary>
        /// Importing is gated like the unrestricted list, by CreatePublish.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.CreatePublish)]
        public void ImportTemplateChart(TemplateChartMessage req)
        {
            TemplateChartAction.ImportTemplateChart(req);
        }

        #endregion

        #region Flows and tasks

        /// <summary>
        /// Only the upload has a flow-specific action. The flow and task calls below share
        /// AttachmentAction's methods, so the request alone decides which attachment is touched.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public Task<AttachmentMessageBase> UploadNewFlowAttachment(AttachmentMessage req)
        {
            return AttachmentAction.UploadNewAttachmentAsync(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public AttachmentMessageBase CheckOutFlowAttachment(AttachmentRequest req)
        {
            return AttachmentAction.CheckOutAttachment(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public AttachmentMessageBase CheckInFlowAttachment(AttachmentRequest req)
        {
            return AttachmentAction.CheckInAttachment(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public AttachmentMessageBase UndoCheckOutFlowAttachment(AttachmentRequest req)
        {
            return AttachmentAction.UndoCheckOutAttachment(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public VoidResponse DeleteFlowAttachment(AttachmentRequest req)
        {
            return AttachmentAction.DeleteAttachment(req);
        }

        /// <summary>
        /// Same call as CheckOutFlowAttachment. The two names differ only for the client.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public AttachmentMessageBase CheckOutTaskAttachment(AttachmentRequest req)
        {
            return AttachmentAction.CheckOutAttachment(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public AttachmentMessageBase CheckInTaskAttachment(AttachmentRequest req)
        {
            return AttachmentAction.CheckInAttachment(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public AttachmentMessageBase UndoCheckOutTaskAttachment(AttachmentRequest req)
        {
            return AttachmentAction.UndoCheckOutAttachment(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public VoidResponse DeleteTaskAttachment(AttachmentRequest req)
        {
            return AttachmentAction.DeleteAttachment(req);
        }

        // The public services read a flow's render information by a GET of its id.
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public FlowMessage GetFlowRenderInfo(Guid flowId)
        {
            return FlowAction.GetFlowRenderInfoById(flowId);
        }

        /// <summary>
        /// This shares its name with the PUT in the flows file, which takes a FlowRequest. Web API
        /// tells them apart by verb, and both read GetEditFlowRenderInfoById.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public FlowMessage GetEditFlowRenderInfo(Guid flowId)
        {
            return FlowAction.GetEditFlowRenderInfoById(flowId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public void FinalizeWaitingSteps(FlowStepOperationRequest req)
        {
            // Steps named by their template step (its name or id) are the flow's waiting steps made
            // from it; when none waits, nothing is finalized.
            if (req.TemplateStepId != Guid.Empty || !string.IsNullOrEmpty(req.TemplateStepName))
            {
                // A nonempty TemplateStepId wins over the name, and the name must match exactly,
                // case included. Any FlowStepIds the caller sent are replaced. For example, if
                // waiting steps A and B were made from template step T and C from U,
                // TemplateStepId T gives [A, B].
                req.FlowStepIds = OperationAction.GetFlowWaitingStepsByFlowId(req.FlowId)
                    .Where(step => req.TemplateStepId != Guid.Empty ? step.TemplateStepId == req.TemplateStepId : step.Name == req.TemplateStepName)
                    .Select(step => step.FlowStepId).ToList();
                if (req.FlowStepIds.Count == 0)
                    return;
            }
            // With neither a template step id nor a name, the caller's FlowStepIds go on as sent.
            OperationAction.FinalizeWaitingSteps(req);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<FlowStepMessage> GetFlowWaitingSteps(Guid flowId)
        {
            // The public services read each step's template step.
            var steps = OperationAction.GetFlowWaitingStepsByFlowId(flowId);
            // Replaces any TemplateStep already set with one that carries only TemplateStepId.
            steps.ForEach(step => step.TemplateStep = new SimpleTemplateStepMessage { TemplateStepId = step.TemplateStepId });
            return steps;
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public TaskMessage GetTask(TaskRequest req)
        {
            return TaskAction.GetTask(req);
        }

        #endregion
    }
}
