/*
 * Exposes HTTP endpoints for organization nodes, users, groups, security roles, security
 * providers, calendars, licenses and indicators. Each endpoint builds a business action object
 * from this controller's ActionId, passes its arguments through and returns that object's result
 * unchanged. Attributes carry the per-endpoint rules: the HTTP verb, a Session attribute given
 * Read or Write, and on node-related endpoints an OrganizationNodeValidation that names a node
 * operation, a request type and an OrganizationNodeIdPosition. A few reads are output-cached per
 * tenant through TenantCacheKeyGenerator. The role-changing writes and the default-user save clear
 * the cached GetDefaultUserProperties entry, but only after their action call returns. No state is
 * kept between requests, because even the three private properties hand out a new action object on
 * every read.
 */
using Fennorix.Backend.API.Filters;
using Fennorix.Backend.API.Handlers;
using Fennorix.BackEnd.BusinessActions.Configuration;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BackEnd.BusinessActions.Indicators;
using Fennorix.BackEnd.BusinessActions.Organization;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Configuration;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Indicators;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Organization.References;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Security;
using System.Collections.Generic;
using System.Web.Http;

namespace Fennorix.Backend.API.Controllers
{
    public partial class GARVAVIKController : BaseController
    {
        /// <summary>
        /// Each get builds a new IndicatorAction bound to the current ActionId, so two reads of
        /// this property in one request yield two separate objects, and no action instance carries
        /// over between calls.
        /// </summary>
        private IndicatorAction IndicatorAction
        {
            get { return new IndicatorAction(this.ActionId); }
        }

        /// <summary>
        /// Same pattern as IndicatorAction: every access makes a fresh SecurityProviderAction, so
        /// the provider endpoints below share no action state with one another.
        /// </summary>
        private SecurityProviderAction SecurityProviderAction
        {
            get { return new SecurityProviderAction(this.ActionId); }
        }

        /// <summary>
        /// Returns a new UserAction on every access. Most user endpoints further down construct
        /// UserAction directly instead, and both routes give an object built from the same
        /// ActionId.
        /// </summary>
        private UserAction UserAction
        {
            get { return new UserAction(this.ActionId); }
        }

        /// <summary>
        /// Returns the raw bytes that AssemblyAction finds for the given name. With Web API's
        /// default JSON formatter a byte array is written as a base64 string, so clients must
        /// decode it. What comes back for an unknown name is decided inside GetAssemblyByName.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public byte[] GetAssembly(string assemblyName)
        {
            var action = new AssemblyAction(ActionId);

            return action.GetAssemblyByName(assemblyName);
        }

        /// <summary>
        /// Lists calendars as CalendarModel objects straight from CalendarAction. This endpoint has
        /// no CacheOutput attribute, so its own results are not served from the output cache.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<Fennorix.BusinessLayer.Models.Organization.CalendarModel> GetCalendars()
        {
            var action = new CalendarAction(this.ActionId);
            return action.GetCalendarsModel();
        }

        /// <summary>
        /// CacheOutput spans are in seconds, so this list can be served for up to 6000 seconds (100
        /// minutes) from both the client copy and the server copy, keyed per tenant by
        /// TenantCacheKeyGenerator. The literal true passed to GetNotificationSenderModels is fixed
        /// here and is not taken from the request.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        [WebApi.OutputCache.V2.CacheOutput(ClientTimeSpan = 6000, ServerTimeSpan = 6000, CacheKeyGenerator = typeof(TenantCacheKeyGenerator))]
        public List<Fennorix.BusinessLayer.Models.Configuration.NotificationSenderModel> GetNotificationSenders()
        {
            var action = new NotificationAction(this.ActionId);
            return action.GetNotificationSenderModels(true);
        }

        /// <summary>
        /// Uses the same 6000-second client and server caching as GetNotificationSenders. A change
        /// to the extended property configuration may therefore not appear here until the tenant's
        /// cached entry expires.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        [WebApi.OutputCache.V2.CacheOutput(ClientTimeSpan = 6000, ServerTimeSpan = 6000, CacheKeyGenerator = typeof(TenantCacheKeyGenerator))]
        public Fennorix.BusinessLayer.Models.Configuration.ExtendedPropertiesModel GetCustomPropertiesConfiguration()
        {
            var action = new ConfigurationAction(this.ActionId);
            return action.GetAllExtendedPropertiesModel();
        }

        /// <summary>
        /// Wraps the bare roleId in a SimpleSecurityRoleMessage, since
        /// SecurityRoleAction.GetSecurityRoleMembers takes the message type rather than a Guid.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<SimpleSecurityMemberMessage> GetSecurityRoleMembers(System.Guid roleId)
        {
            var action = new SecurityRoleAction(this.ActionId);

            return action.GetSecurityRoleMembers(new SimpleSecurityRoleMessage(roleId));
        }

        /// <summary>
        /// The check covers both arguments together: the login name and the security provider id
        /// both go to UserAction.ExistsUser, and its bool is returned as is.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public bool ExistsUser(string loginName, System.Guid securityProviderId)
        {
            var action = new UserAction(this.ActionId);

            return action.ExistsUser(loginName, securityProviderId);
        }

        /// <summary>
        /// Uses PUT so the ValidateUserNameRequest arrives in the request body. SessionAction
        /// decides whether the name is valid, and this controller writes nothing, in line with the
        /// Read session level.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Read)]
        public bool ValidateUserName(ValidateUserNameRequest user)
        {
            var action = new SessionAction(this.ActionId);

            return action.ValidateUserName(user);
        }

        /// <summary>
        /// Cached for 60 seconds on the client only, with no server copy, because the result
        /// depends on the caller's own rights on the node. Changes to those rights can take up to
        /// 60 seconds to appear here.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        [WebApi.OutputCache.V2.CacheOutput(ClientTimeSpan = 60, ServerTimeSpan = 0)]
        public List<string> GetMyOrganizationNodeSecurityDescriptor(System.Guid nodeId)
        {
            // Only the node id is handed to SecurityAction. The per-caller part of the result
            // therefore comes from the context that SecurityAction was constructed with through
            // ActionId.
            var action = new SecurityAction(this.ActionId);

            return action.GetMyOrganizationNodeSecurityDescriptorById(nodeId);
        }

        /// <summary>
        /// Looks up one role by id through SecurityRoleAction. Unlike the role write methods below,
        /// it leaves the GetDefaultUserProperties cache alone.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public SecurityRoleMessage GetSecurityRoleById(System.Guid roleId)
        {
            var action = new SecurityRoleAction(this.ActionId);
            return action.GetSecurityRoleByRoleId(roleId);
        }

        /// <summary>
        /// Starts a run of seven GET endpoints that each take a roleId and return one kind of
        /// permission reference held by that role: package links, node operations, package
        /// operations, tool operations, template views, charts and KPIs. Each one builds its own
        /// SecurityRoleAction and shares no object with the others, so the order of calls does not
        /// matter to this controller.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<PackageLinkMessage> GetPackageLinkPermissionsWithRole(System.Guid roleId)
        {
            var action = new SecurityRoleAction(this.ActionId);
            return action.GetPackageLinkPermissionsWithRoleById(roleId);
        }

        /// <summary>
        /// Returns node-operation permissions for the role as OrganizationNodeOperationReference
        /// items. The member-based twin is GetNodeOperationPermissionsWithMember further down,
        /// which goes through UserAction instead.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<OrganizationNodeOperationReference> GetNodeOperationPermissionsWithRole(System.Guid roleId)
        {
            var action = new SecurityRoleAction(this.ActionId);
            return action.GetNodeOperationPermissionsWithRoleById(roleId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<PackageOperationReference> GetPackageOperationPermissionsWithRole(System.Guid roleId)
        {
            var action = new SecurityRoleAction(this.ActionId);
            return action.GetPackageOperationPermissionsWithRoleById(roleId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<ToolOperationReference> GetToolOperationPermissionsWithRole(System.Guid roleId)
        {
            var action = new SecurityRoleAction(this.ActionId);
            return action.GetToolOperationPermissionsWithRoleById(roleId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<TemplateViewReference> GetTemplateViewPermissionsWithRole(System.Guid roleId)
        {
            var action = new SecurityRoleAction(this.ActionId);
            return action.GetTemplateViewPermissionsWithRoleById(roleId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<TemplateChartReference> GetTemplateChartPermissionsWithRole(System.Guid roleId)
        {
            var action = new SecurityRoleAction(this.ActionId);
            return action.GetTemplateChartPermissionsWithRoleById(roleId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<TemplateKpiReference> GetTemplateKpiPermissionsWithRole(System.Guid roleId)
        {
            var action = new SecurityRoleAction(this.ActionId);
            return action.GetTemplateKpiPermissionsWithRoleById(roleId);
        }

        /// <summary>
        /// Starts five history endpoints (group, role, package, substitute and manager) that take
        /// no arguments. Each passes an empty VoidRequest, so SecurityAction gets no filter from
        /// the caller.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<GroupPermissionHistoryResponse> GetGroupPermissionHistory()
        {
            var action = new SecurityAction(this.ActionId);
            return action.GetGroupPermissionHistory(new VoidRequest());
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<RolPermissionHistoryResponse> GetRolPermissionHistory()
        {
            var action = new SecurityAction(this.ActionId);
            return action.GetRolPermissionHistory(new VoidRequest());
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<PackagePermissionHistoryResponse> GetPackagePermissionHistory()
        {
            var action = new SecurityAction(this.ActionId);
            return action.GetPackagePermissionHistory(new VoidRequest());
        }

        /// <summary>
        /// The response type is spelled SustituteHistoryResponse while the method name says
        /// Substitute. Use both names exactly as written when referring to them from other code.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<SustituteHistoryResponse> GetSubstitutePermissionHistory()
        {
            var action = new SecurityAction(this.ActionId);
            return action.GetSubstitutePermissionHistory(new VoidRequest());
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<ManagerPermissionHistoryResponse> GetManagerPermissionHistory()
        {
            var action = new SecurityAction(this.ActionId);
            return action.GetManagerPermissionHistory(new VoidRequest());
        }

        /// <summary>
        /// Returns a map from string keys to expiry DateTimes for one product.
        /// LicenseActions.GetLicensesAboutToExpireByProductId decides which licenses count as about
        /// to expire.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public Dictionary<string, System.DateTime> GetLicensesAboutToExpire(System.Guid productId)
        {
            var action = new LicenseActions(this.ActionId);
            return action.GetLicensesAboutToExpireByProductId(productId);
        }


        /// <summary>
        /// Takes no product id and passes an empty VoidRequest, unlike GetEnabledLicenseCount
        /// below, which is scoped to one product.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public int GetEnabledUserCount()
        {
            var action = new LicenseActions(this.ActionId);
            return action.GetEnabledUserCount(new VoidRequest());
        }

        /// <summary>
        /// The int returned is whatever LicenseActions.GetAvailableLicenses reports for the
        /// product. The endpoint name and the action name differ, so read that action before
        /// relying on what the count means.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public int GetEnabledLicenseCount(System.Guid productId)
        {
            var action = new LicenseActions(this.ActionId);
            return action.GetAvailableLicenses(productId);
        }
        
        // UPDATE / CREATE


        [HttpPost]
        [Session(ToolOperation.Write)]
        public SecurityRoleMessage UpdateSecurityRoles(SecurityRoleRequest securityRoles)
        {
            var action = new SecurityRoleAction(this.ActionId);
            var res = action.UpdateSecurityRoles(securityRoles);
            // Clears the cached GetDefaultUserProperties response for this tenant, because role
            // changes alter what that endpoint returns. The "GARVAVIK" controller name and the method
            // name must match the cached action exactly, or the stale entry survives.
            CacheHelper.InvalidateTenantCache(this.ActionContext, "GetDefaultUserProperties", "GARVAVIK");
            return res;
        }

        /// <summary>
        /// Enable, Disable and Delete below follow the same two-step shape as UpdateSecurityRoles:
        /// act first, then clear the tenant's GetDefaultUserProperties entry using the same method
        /// and controller names. A new role-changing endpoint without that call would leave the old
        /// properties in the server cache for up to 6000 seconds.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Write)]
        public SecurityRoleMessage EnableSecurityRoles(SecurityRoleRequest securityRoles)
        {
            var action = new SecurityRoleAction(this.ActionId);
            var res = action.EnableSecurityRoles(securityRoles);
            // Only the server copy is removed. A browser that already fetched
            // GetDefaultUserProperties can keep using its own copy for up to 60 seconds, the
            // ClientTimeSpan on that endpoint.
            CacheHelper.InvalidateTenantCache(this.ActionContext, "GetDefaultUserProperties", "GARVAVIK");
            return res;
        }

        [HttpPut]
        [Session(ToolOperation.Write)]
        public SecurityRoleMessage DisableSecurityRoles(SecurityRoleRequest securityRoles)
        {
            var action = new SecurityRoleAction(this.ActionId);
            var res = action.DisableSecurityRoles(securityRoles);
            CacheHelper.InvalidateTenantCache(this.ActionContext, "GetDefaultUserProperties", "GARVAVIK");
            return res;
        }

        /// <summary>
        /// Deletion goes through PUT with the full SecurityRoleRequest in the body, just like
        /// Enable and Disable, and is not exposed as a DELETE route.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Write)]
        public SecurityRoleMessage DeleteSecurityRoles(SecurityRoleRequest securityRoles)
        {
            var action = new SecurityRoleAction(this.ActionId);
            var res = action.DeleteSecurityRoles(securityRoles);
            // The action result is held in res so it can still be returned after the cache call.
            CacheHelper.InvalidateTenantCache(this.ActionContext, "GetDefaultUserProperties", "GARVAVIK");

            return res;
        }

        /// <summary>
        /// Provider reads and writes below go through the SecurityProviderAction property. It makes
        /// a new object on each access, so consecutive calls here never see leftover state from one
        /// another.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<Fennorix.BusinessLayer.Models.Security.SecurityProviderModel> GetSecurityProviders()
        {
            return this.SecurityProviderAction.GetSecurityProvidersModel();
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        public Fennorix.BusinessLayer.Models.Security.SecurityProviderModel GetSecurityProvider(System.Guid securityProviderId)
        {
            return this.SecurityProviderAction.GetSecurityProvider(securityProviderId);
        }

        /// <summary>
        /// Posts a full SecurityProviderModel and returns the model that SecurityProviderAction
        /// hands back, rather than echoing the input.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Write)]
        public Fennorix.BusinessLayer.Models.Security.SecurityProviderModel UpdateSecurityProvider(Fennorix.BusinessLayer.Models.Security.SecurityProviderModel securityProvider)
        {
            return this.SecurityProviderAction.UpdateSecurityProvider(securityProvider);
        }

        /// <summary>
        /// Takes a whole SecurityProviderModel. UpdateDefaultSecurityProvider decides which of its
        /// fields are used.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Write)]
        public Fennorix.BusinessLayer.Models.Security.SecurityProviderModel UpdateDefaultSecurityProvider(Fennorix.BusinessLayer.Models.Security.SecurityProviderModel securityProvider)
        {
            return this.SecurityProviderAction.UpdateDefaultSecurityProvider(securityProvider);
        }

        /// <summary>
        /// Enable and disable take only a list of Guids, while DeleteSecurityProviders below takes
        /// full models. All three return the list of provider models produced by the action.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Write)]
        public List<Fennorix.BusinessLayer.Models.Security.SecurityProviderModel> EnableSecurityProviders(List<System.Guid> securityProviders)
        {
            return this.SecurityProviderAction.EnableSecurityProvidersById(securityProviders);
        }

        [HttpPut]
        [Session(ToolOperation.Write)]
        public List<Fennorix.BusinessLayer.Models.Security.SecurityProviderModel> DisableSecurityProviders(List<System.Guid> securityProviders)
        {
            return this.SecurityProviderAction.DisableSecurityProvidersById(securityProviders);
        }

        [HttpPut]
        [Session(ToolOperation.Write)]
        public List<Fennorix.BusinessLayer.Models.Security.SecurityProviderModel> DeleteSecurityProviders(List<Fennorix.BusinessLayer.Models.Security.SecurityProviderModel> securityProviders)
        {
            return this.SecurityProviderAction.DeleteSecurityProvidersModel(securityProviders);
        }


        /// <summary>
        /// Returns no value, so a normal return becomes an HTTP 204 No Content response. A caller
        /// learns that the test failed only if TestSecurityProvider throws.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Write)]
        public void TestSecurityProvider(Fennorix.BusinessLayer.Messages.Security.SecurityProviderTestRequest securityProviderRequest)
        {

            this.SecurityProviderAction.TestSecurityProvider(securityProviderRequest);

        }

        /// <summary>
        /// Returns only the Guid produced by UpdateCalendar, not the saved model. Callers that need
        /// the full calendar read it back through GetCalendars.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Write)]
        public System.Guid UpdateCalendar(Fennorix.BusinessLayer.Models.Organization.CalendarModel calendar)
        {
            var action = new CalendarAction(this.ActionId);
            return action.UpdateCalendar(calendar);
        }

        /// <summary>
        /// Takes SimpleCalendarModel items but returns full CalendarModel items, so the input list
        /// and the output list have different shapes.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Write)]
        public List<Fennorix.BusinessLayer.Models.Organization.CalendarModel> DeleteCalendars(List<Fennorix.BusinessLayer.Models.Organization.SimpleCalendarModel> calendars)
        {
            var action = new CalendarAction(this.ActionId);
            return action.DeleteCalendarsModel(calendars);
        }

        /// <summary>
        /// The parameter is named calendars but holds a UserNotificationRequest. The endpoint is
        /// declared with Session Read, validated as Update on a UserNotification request, and given
        /// the QueryString position.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Update, OrganizationNodeRequestType.UserNotification, OrganizationNodeIdPosition.QueryString)]
        public void ResendUserNotifications(UserNotificationRequest calendars)
        {
            var action = new NotificationAction(this.ActionId);
            action.ResendUserNotifications(calendars);
        }

        /// <summary>
        /// MoveUser and CreateNewUser carry identical attributes (Create, User, Body) and take the
        /// same NewUserRequest. They differ only in which UserAction method receives the request.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Create, OrganizationNodeRequestType.User, OrganizationNodeIdPosition.Body)]
        public UserRequestResponse MoveUser(NewUserRequest newUser)
        {
            var action = new UserAction(this.ActionId);
            return action.MoveUser(newUser);
        }

        [HttpPost]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Create, OrganizationNodeRequestType.User, OrganizationNodeIdPosition.Body)]
        public UserRequestResponse CreateNewUser(NewUserRequest newUser)
        {
            var action = new UserAction(this.ActionId);
            return action.CreateNewUser(newUser);
        }

        /// <summary>
        /// Deletes using the whole UserRequestResponse, validated as Delete on an ExistingUser with
        /// the Body position. It returns nothing, so success shows as an empty response.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Delete, OrganizationNodeRequestType.ExistingUser, OrganizationNodeIdPosition.Body)]
        public void DeleteUser(UserRequestResponse user)
        {
            var action = new UserAction(this.ActionId);
            action.DeleteUser(user);
        }

        /// <summary>
        /// Returns the UserRequestResponse produced by UpdateUser rather than the posted object.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Update, OrganizationNodeRequestType.ExistingUser, OrganizationNodeIdPosition.Body)]
        public UserRequestResponse UpdateUser(UserRequestResponse user)
        {
            var action = new UserAction(this.ActionId);
            return action.UpdateUser(user);
        }

        /// <summary>
        /// Reads only user.UserId from the posted body and passes true. If the body binds to null,
        /// the property access throws a NullReferenceException before any action work starts.
        /// DisableUser below is identical except that it passes false.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Update, OrganizationNodeRequestType.UserId, OrganizationNodeIdPosition.Body)]
        public void EnableUser(UserRequestResponse user)
        {
            var action = new UserAction(this.ActionId);
            action.UpdateUserEnabledStateById(user.UserId, true);
        }

        [HttpPut]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Update, OrganizationNodeRequestType.UserId, OrganizationNodeIdPosition.Body)]
        public void DisableUser(UserRequestResponse user)
        {
            var action = new UserAction(this.ActionId);
            action.UpdateUserEnabledStateById(user.UserId, false);
        }

        /// <summary>
        /// A read sent as PUT so the UserRequestResponse can travel in the body. Its validation is
        /// Read with the Reserved position, unlike the Body position used by the user writes.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.ExistingUser, OrganizationNodeIdPosition.Reserved)]
        public UserRequestResponse GetUser(UserRequestResponse user)
        {
            var action = new UserAction(this.ActionId);
            return action.GetUser(user);
        }

        /// <summary>
        /// Group move and create mirror the user pair above: same attributes (Create, NewGroup,
        /// Body), same NewGroupRequest, and a different GroupAction method for each.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Create, OrganizationNodeRequestType.NewGroup, OrganizationNodeIdPosition.Body)]
        public GroupRequestResponse MoveGroup(NewGroupRequest newGroup)
        {
            var action = new GroupAction(this.ActionId);
            return action.MoveGroup(newGroup);
        }

        [HttpPost]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Create, OrganizationNodeRequestType.NewGroup, OrganizationNodeIdPosition.Body)]
        public GroupRequestResponse CreateNewGroup(NewGroupRequest newGroup)
        {
            var action = new GroupAction(this.ActionId);
            return action.CreateNewGroup(newGroup);
        }

        /// <summary>
        /// DeleteGroup and UpdateGroup are validated with request type Organization, while group
        /// creation uses NewGroup. In both cases the GroupRequestResponse is passed through
        /// unchanged.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Delete, OrganizationNodeRequestType.Organization, OrganizationNodeIdPosition.Body)]
        public void DeleteGroup(GroupRequestResponse group)
        {
            var action = new GroupAction(this.ActionId);
            action.DeleteGroup(group);
        }

        [HttpPost]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Update,OrganizationNodeRequestType.Organization, OrganizationNodeIdPosition.Body)]
        public GroupRequestResponse UpdateGroup(GroupRequestResponse group)
        {
            var action = new GroupAction(this.ActionId);
            return action.UpdateGroup(group);
        }

        [HttpPut]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Organization, OrganizationNodeIdPosition.Reserved)]
        public GroupRequestResponse GetGroup(GroupRequestResponse group)
        {
            var action = new GroupAction(this.ActionId);
            return action.GetGroup(group);
        }

        /// <summary>
        /// Returns a SecurityMemberMessage for the node described by req. The PUT verb lets the
        /// full OrganizationNodeRequestResponse arrive in the body.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.Reserved)]
        public SecurityMemberMessage GetOrganizationNodeMembers(OrganizationNodeRequestResponse req)
        {
            var action = new OrganizationAction(this.ActionId);
            return action.GetOrganizationNodeMembers(req);
        }

        /// <summary>
        /// A GET that takes nodeId from the query, yet its validation position is Reserved, as on
        /// the PUT reads. The result comes from OrganizationAction.GetWorkQueueConfigurationById.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.Reserved)]
        public WorkQueueConfigurationWithSecurityRolesMessage GetWorkQueueConfiguration(System.Guid nodeId)
        {
            var action = new OrganizationAction(this.ActionId);
            return action.GetWorkQueueConfigurationById(nodeId);
        }

        /// <summary>
        /// Declares no OrganizationNodeValidation attribute, unlike the node reads around it. Only
        /// the Session attribute with Read is declared before
        /// OrganizationAction.GetOrganizationNodeChildren runs.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Read)]
        public OrganizationNodeRequestResponse GetOrganizationNodeChildren(OrganizationNodeChildrenRequest req)
        {
            var action = new OrganizationAction(this.ActionId);
            return action.GetOrganizationNodeChildren(req);
        }

        /// <summary>
        /// Three log endpoints return the same OrganizationNodeLogResponse type but use different
        /// actions and request types. Nodes go through OrganizationAction with Role, groups through
        /// GroupAction with Group, and users through UserAction with UserId, all three with
        /// Statistics and QueryString.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.QueryString)]
        public OrganizationNodeLogResponse GetOrganizationNodeHistory(System.Guid nodeId)
        {
            var action = new OrganizationAction(this.ActionId);
            return action.GetOrganizationNodeLogById( nodeId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Group, OrganizationNodeIdPosition.QueryString)]
        public OrganizationNodeLogResponse GetGroupLog(System.Guid groupId)
        {
            var action = new GroupAction(ActionId);
            return action.GetGroupLogById(groupId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.UserId, OrganizationNodeIdPosition.QueryString)]
        public OrganizationNodeLogResponse GetUserLog(System.Guid userId)
        {
            var action = new UserAction(ActionId);
            return action.GetUserLogById(userId);
        }

        /// <summary>
        /// Node move and create repeat the paired pattern: identical validation (Create, Node,
        /// Body) and a different OrganizationAction method for each.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Create, OrganizationNodeRequestType.Node, OrganizationNodeIdPosition.Body)]
        public OrganizationNodeRequestResponse MoveOrganizationNode(NewOrganizationNodeRequest node)
        {
            var action = new OrganizationAction(this.ActionId);
            return action.MoveOrganizationNode(node);
        }

        [HttpPost]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Create, OrganizationNodeRequestType.Node, OrganizationNodeIdPosition.Body)]
        public OrganizationNodeRequestResponse CreateNewOrganizationNode(NewOrganizationNodeRequest node)
        {
            var action = new OrganizationAction(this.ActionId);
            return action.CreateNewOrganizationNode(node);
        }

        /// <summary>
        /// Moving members is validated as a Create operation with request type Members. Nothing is
        /// returned, so the new placement must be read back through the node endpoints.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Create, OrganizationNodeRequestType.Members, OrganizationNodeIdPosition.Body)]
        public void MoveMembers(MembersMoveRequest membersMoveRequest)
        {
            var action = new OrganizationAction(this.ActionId);
            action.MoveMembers(membersMoveRequest);
        }

        /// <summary>
        /// Saves work-queue settings, validated as Update on a Role request. The matching read is
        /// GetWorkQueueConfiguration.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Update, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.Body)]
        public void SaveWorkQueueConfiguration(WorkQueueConfigurationRequest workQueue)
        {
            var action = new OrganizationAction(this.ActionId);
            action.SaveWorkQueueConfiguration(workQueue);
        }

        /// <summary>
        /// UpdateOrganizationNode returns the node from the action, while RenameOrganizationNode
        /// below returns nothing. Both take an OrganizationNodeRequestResponse and carry the same
        /// validation.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Update, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.Body)]
        public OrganizationNodeRequestResponse UpdateOrganizationNode(OrganizationNodeRequestResponse node)
        {
            var action = new OrganizationAction(this.ActionId);
            return action.UpdateOrganizationNode(node);
        }

        [HttpPut]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Update, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.Body)]
        public void RenameOrganizationNode(OrganizationNodeRequestResponse node)
        {
            var action = new OrganizationAction(this.ActionId);
            action.RenameOrganizationNode(node);
        }

        /// <summary>
        /// The only method in this file marked HttpDelete. It takes a bare Guid, uses request type
        /// None in its validation, and calls DeleteOrganizationNodeById.
        /// </summary>
        [HttpDelete]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Delete, OrganizationNodeRequestType.None, OrganizationNodeIdPosition.Body)]
        public void DeleteOrganizationNode(System.Guid nodeId)
        {
            var action = new OrganizationAction(this.ActionId);
            action.DeleteOrganizationNodeById(nodeId);
        }

        [HttpPut]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.Reserved)]
        public OrganizationNodeRequestResponse GetOrganizationNode(OrganizationNodeRequestResponse node)
        {
            var action = new OrganizationAction(this.ActionId);
            return action.GetOrganizationNode(node);
        }

        /// <summary>
        /// Sends only node.NodeId and true, so a null body throws on the property access.
        /// DisableNode below differs only in passing false, mirroring EnableUser and DisableUser.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Update, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.Body)]
        public void EnableNode(OrganizationNodeRequest node)
        {
            var action = new OrganizationAction(this.ActionId);
            action.UpdateNodeEnabledStateById(node.NodeId,true);
        }

        [HttpPut]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Update, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.Body)]
        public void DisableNode(OrganizationNodeRequest node)
        {
            var action = new OrganizationAction(this.ActionId);
            action.UpdateNodeEnabledStateById(node.NodeId, false);
        }

        /// <summary>
        /// Reads the roles on a node from a PUT body. Its write counterpart,
        /// UpdateOrganizationNodeSecurityRoles, is the only endpoint in this file validated with
        /// the Assign operation.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.Reserved)]
        public SecurityRoleMessage GetOrganizationNodeSecurityRoles(SecurityOrganizationNodeOperationRequest req)
        {
            var action = new SecurityRoleAction(this.ActionId);
            return action.GetOrganizationNodeSecurityRoles(req);
        }

        [HttpPost]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Assign, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.Body)]
        public void UpdateOrganizationNodeSecurityRoles(SecurityOrganizationNodeOperationRequest req)
        {
            var action = new SecurityRoleAction(this.ActionId);
            action.UpdateOrganizationNodeSecurityRoles(req);
        }

        /// <summary>
        /// Begins the member endpoints, which run up to GetFlowStepActionsToUser. Apart from the
        /// three SecurityAction history endpoints placed among them, each takes a memberId from the
        /// query, is validated as Statistics with request type Member, and builds a new UserAction.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<SimpleSecurityMemberMessage> GetGroupsWithMember(System.Guid memberId)
        {
            var action = new UserAction(this.ActionId);
            return action.GetGroupsWithMemberById(memberId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<SimpleSecurityMemberMessage> GetManagedByMember(System.Guid memberId)
        {
            var action = new UserAction(this.ActionId);
            return action.GetManagedByMemberById(memberId);
        }

        /// <summary>
        /// Returns a list of SubstituteMessage items. GetSubstitutedByUserById settles which side
        /// of a substitution memberId stands for.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<SubstituteMessage> GetSubstitutedByUser(System.Guid memberId)
        {
            var action = new UserAction(this.ActionId);
            return action.GetSubstitutedByUserById(memberId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<OrganizationNodeOperationReference> GetNodeOperationPermissionsWithMember(System.Guid memberId)
        {
            var action = new UserAction(this.ActionId);
            return action.GetNodeOperationPermissionsWithMemberById(memberId);
        }

        /// <summary>
        /// Node permission history goes through SecurityAction with request type Role, unlike the
        /// surrounding member endpoints, which use UserAction.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.QueryString)]
        public List<PermissionHistoryResponse> GetNodePermissionHistory(System.Guid nodeId)
        {
            var action = new SecurityAction(this.ActionId);
            return action.GetNodePermissionHistoryById(nodeId);
        }

        /// <summary>
        /// Takes no parameters and passes a default OrganizationNodeRequest, so SecurityAction
        /// receives no node id from the caller. The validation still names QueryString as the
        /// position.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Tool, OrganizationNodeIdPosition.QueryString)]
        public List<PermissionHistoryResponse> GetToolPermissionHistory()
        {
            var action = new SecurityAction(this.ActionId);
            return action.GetToolPermissionHistory(new OrganizationNodeRequest());
        }

        /// <summary>
        /// A PUT that carries a LoginAttemptsRequest in the body, while its validation names the
        /// QueryString position.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.QueryString)]
        public List<ToolLogEntryMessage> GetLogInAttemptsHistory(LoginAttemptsRequest req)
        {
            var action = new SecurityAction(this.ActionId);
            return action.GetLogInAttemptsHistory(req);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<PackageOperationReference> GetPackageOperationPermissionsWithMember(System.Guid memberId)
        {
            var action = new UserAction(this.ActionId);
            return action.GetPackageOperationPermissionsWithMemberById(memberId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<ToolOperationReference> GetToolOperationPermissionsWithMember(System.Guid memberId)
        {
            var action = new UserAction(this.ActionId);
            return action.GetToolOperationPermissionsWithMemberById(memberId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<TemplateViewReference> GetTemplateViewPermissionsWithMember(System.Guid memberId)
        {
            var action = new UserAction(this.ActionId);
            return action.GetTemplateViewPermissionsWithMemberById(memberId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<TemplateKpiReference> GetTemplateKpiPermissionsWithMember(System.Guid memberId)
        {
            var action = new UserAction(this.ActionId);
            return action.GetTemplateKpiPermissionsWithMemberById(memberId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<TemplateChartReference> GetTemplateChartPermissionsWithMember(System.Guid memberId)
        {
            var action = new UserAction(this.ActionId);
            return action.GetTemplateChartPermissionsWithMemberById(memberId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<PackageLinkMessage> GetPackageLinkPermissionsWithMember(System.Guid memberId)
        {
            var action = new UserAction(this.ActionId);
            return action.GetPackageLinkPermissionsWithMemberById(memberId);
        }

        /// <summary>
        /// Four package endpoints (owned, created, modified and checked out) differ only in the
        /// UserAction method they call. All of them return SimplePackageRequestResponse lists for
        /// the given memberId.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<SimplePackageRequestResponse> GetPackagesOwnedByUser(System.Guid memberId)
        {
            var action = new UserAction(this.ActionId);
            return action.GetPackagesOwnedByUserById(memberId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<SimplePackageRequestResponse> GetPackagesCreatedByUser(System.Guid memberId)
        {
            var action = new UserAction(ActionId);
            return action.GetPackagesCreatedByUserById(memberId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<SimplePackageRequestResponse> GetPackagesModifiedByUser(System.Guid memberId)
        {
            var action = new UserAction(this.ActionId);
            return action.GetPackagesModifiedByUserById(memberId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<SimplePackageRequestResponse> GetPackagesCheckedOutByUser(System.Guid memberId)
        {
            var action = new UserAction(this.ActionId);
            return action.GetPackagesCheckedOutByUserById(memberId);
        }


        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<TemplateRoleReference> GetTemplateRolesWithMember(System.Guid memberId)
        {
            var action = new UserAction(this.ActionId);
            return action.GetTemplateRolesWithMemberById(memberId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<PackageLinkMessage> GetPackageLinksOwnedByUser(System.Guid memberId)
        {
            var action = new UserAction(this.ActionId);
            return action.GetPackageLinksOwnedByUserById(memberId);
        }

        /// <summary>
        /// The node, package and flow log-entry endpoints each return a different entry type. A
        /// client that merges them must map each shape separately.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<OrganizationNodeLogEntryResponse> GetNodeLogEntriesWithUser(System.Guid memberId)
        {
            var action = new UserAction(ActionId);
            return action.GetNodeLogEntriesWithUserById(memberId);

        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<PackageLogEntryResponse> GetPackageLogEntriesWithUser(System.Guid memberId)
        {
            var action = new UserAction(ActionId);
            return action.GetPackageLogEntriesWithUserById(memberId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<FlowLogEntryReference> GetFlowLogEntriesWithUser(System.Guid memberId)
        {
            var action = new UserAction(ActionId);
            return action.GetFlowLogEntriesWithUserById(memberId);
        }

        /// <summary>
        /// Started and ended flows both come back as FlowResponse lists, so a caller can tell them
        /// apart only by the endpoint it called.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<FlowResponse> GetFlowsStartedByUser(System.Guid memberId)
        {
            var action = new UserAction(ActionId);
            return action.GetFlowsStartedByUserById(memberId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<FlowResponse> GetFlowsEndedByUser(System.Guid memberId)
        {
            var action = new UserAction(ActionId);
            return action.GetFlowsEndedByUserById(memberId);
        }

        /// <summary>
        /// The attachment trio mirrors the package endpoints: created, modified and checked out,
        /// each a separate UserAction method returning AttachmentReference lists.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<AttachmentReference> GetAttachmentsCreatedByUser(System.Guid memberId)
        {
            var action = new UserAction(ActionId);
            return action.GetAttachmentsCreatedByUserById(memberId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<AttachmentReference> GetAttachmentsModifiedByUser(System.Guid memberId)
        {
            var action = new UserAction(ActionId);
            return action.GetAttachmentsModifiedByUserById(memberId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<AttachmentReference> GetAttachmentsCheckedOutByUser(System.Guid memberId)
        {
            var action = new UserAction(ActionId);
            return action.GetAttachmentsCheckedOutByUserById(memberId);
        }

        /// <summary>
        /// The flow role, step, stage and step-action lookups for a member each return their own
        /// reference type.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<FlowRoleReference> GetFlowRolesWithMember(System.Guid memberId)
        {
            var action = new UserAction(ActionId);
            return action.GetFlowRolesWithMemberById(memberId);

        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<FlowStepToReference> GetFlowStepsToUser(System.Guid memberId)
        {
            var action = new UserAction(ActionId);
            return action.GetFlowStepsToUserById(memberId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<FlowStageToReference> GetFlowStagesToUser(System.Guid memberId)
        {
            var action = new UserAction(ActionId);
            return action.GetFlowStagesToUserById(memberId);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Statistics, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<FlowStepActionToReference> GetFlowStepActionsToUser(System.Guid memberId)
        {
            var action = new UserAction(ActionId);
            return action.GetFlowStepActionsToUserById(memberId);
        }

        /// <summary>
        /// Declared with Session Write, unlike the node writes above, which use Read. It returns
        /// the list of strings produced by ImportOrganizationNode.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Write)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Update, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.Body)]
        public List<string> ImportOrganizationNode(GarvavikSynchRequestResponse node)
        {
            var action = new OrganizationAction(this.ActionId);
            return action.ImportOrganizationNode(node);
        }


        /// <summary>
        /// Export declares Write for the session but Read for node validation. It returns an
        /// OrganizationModelMessage from the Export messages namespace, not a request/response
        /// type.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Write)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.QueryString)]
        public Fennorix.Export.Messages.Organization.OrganizationModelMessage ExportOrganizationNode(OrganizationNodeRequest nodeReq)
        {
            var action = new OrganizationAction(this.ActionId);
            return action.ExportOrganizationNode(nodeReq);
        }

        /// <summary>
        /// SearchMembers and SearchSecurityMembers take the same SearchMembersRequest and carry the
        /// same validation. They differ only in the OrganizationAction method they call.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.Reserved)]
        public List<OrganizationNodeRequestResponse> SearchMembers(SearchMembersRequest searchReq)
        {
            var action = new OrganizationAction(this.ActionId);
            return action.SearchMembers(searchReq);
        }

        [HttpPut]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.Reserved)]
        public List<OrganizationNodeRequestResponse> SearchSecurityMembers(SearchMembersRequest searchReq)
        {
            var action = new OrganizationAction(this.ActionId);
            return action.SearchSecurityMembers(searchReq);
        }

        /// <summary>
        /// Unlike the Statistics-level member endpoints above, this one is validated with the Read
        /// operation.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Member, OrganizationNodeIdPosition.QueryString)]
        public List<NodeOperationTrackingResponse> GetUserNodeOperationTracking(System.Guid memberId)
        {
            var action = new UserAction(this.ActionId);
            return action.GetUserNodeOperationTrackingById(memberId);
        }

        /// <summary>
        /// A PUT read through SecurityRoleAction that returns the UserOperationsMessage list
        /// produced by EvaluateUserNodeOperations.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Read)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Role, OrganizationNodeIdPosition.QueryString)]
        public List<UserOperationsMessage> EvaluateUserNodeOperations(SecurityOrganizationNodeOperationRequest req)
        {
            var action = new SecurityRoleAction(this.ActionId);
            return action.EvaluateUserNodeOperations(req);
        }

        /// <summary>
        /// The indicator endpoints use the IndicatorAction property, so each call builds a fresh
        /// IndicatorAction.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public Fennorix.BusinessLayer.Models.Indicators.LicenseUsageIndicatorModel GetLicenseUsageIndicators(System.Guid productId)
        {
            return this.IndicatorAction.GetUsersLicenseUsageIndicators(productId);
        }

        /// <summary>
        /// Passes the literal 10 to GetRecentSessionsIndicator. Nothing in the request can change
        /// it, so a different value needs a change here.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<Fennorix.BusinessLayer.Models.Security.ToolLogEntryModel> GetRecentSessionsIndicator()
        {
            return this.IndicatorAction.GetRecentSessionsIndicator(10);
        }

        /// <summary>
        /// Cached for 6000 seconds on both the client and the server, keyed per tenant. Changes in
        /// enabled users may not appear in this history until the entry expires.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        [WebApi.OutputCache.V2.CacheOutput(ClientTimeSpan = 6000, ServerTimeSpan = 6000, CacheKeyGenerator = typeof(TenantCacheKeyGenerator))]
        public List<Fennorix.BusinessLayer.Models.License.LicenseUsageHistorySumUpModel> GetEnabledUsersHistoryIndicator()
        {
            return this.IndicatorAction.GetEnabledUsersHistoryIndicator();
        }

        /// <summary>
        /// The Session attribute lists both Read and Write. The save runs before the invalidation,
        /// so an exception from SaveDefaultUserConfiguration leaves the cached
        /// GetDefaultUserProperties untouched.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Read, ToolOperation.Write)]
        public void SaveDefaultUserConfiguration(DefaultUserPropertiesRequest defaultUserConfiguration)
        {
            this.UserAction.SaveDefaultUserConfiguration(defaultUserConfiguration);
            // Uses the same method and controller names as the role writes, so it clears the same
            // tenant entry of GetDefaultUserProperties.
            CacheHelper.InvalidateTenantCache(this.ActionContext, "GetDefaultUserProperties", "GARVAVIK");
          }

        /// <summary>
        /// The client copy lasts 60 seconds and the server copy 6000. Example: if
        /// SaveDefaultUserConfiguration clears the server copy at time T, a browser that fetched at
        /// T-10 s keeps its copy until T+50 s. A request that reaches the server after T gets fresh
        /// data from UserAction.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        [WebApi.OutputCache.V2.CacheOutput(ClientTimeSpan = 60, ServerTimeSpan = 6000, CacheKeyGenerator = typeof(TenantCacheKeyGenerator))]
        public DefaultUserPropertiesMessage GetDefaultUserProperties()
        {
            return this.UserAction.GetDefaultUserProperties();
        }
    }
}
