/*
 * Maps website HTTP requests onto business action objects covering users, worklets, packages,
 * template data and roles, import and export, data sources, assemblies, step classes and custom
 * forms. Each endpoint is a thin pass-through. Its attributes declare the HTTP verb, the session
 * requirement, any package permission check and any output caching, and its body makes one action
 * call and returns the result unchanged. The action objects come from properties that build a new
 * instance on every read. Guest endpoints forward to their member counterparts by a plain method
 * call.
 */
using System;
using System.Collections.Generic;
using System.Web.Http;
using WebApi.OutputCache.V2;
using Fennorix.BackEnd.BusinessActions.Security;
using Qframework.BusinessLayer.Messages.Security;
using Fennorix.BackEnd.BusinessActions.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Models.Organization;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BackEnd.BusinessActions.Lists;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Common;
using Fennorix.BusinessLayer.Models.Templates;
using Fennorix.Export.Messages.Templates;
using Fennorix.API.Common;
using Fennorix.Backend.API.Filters;
using Fennorix.Backend.API.Handlers;
using Fennorix.BusinessLayer.Messages.Templates.Export;
using Qframework.Common;
using Qframework.BusinessLayer.Messages.DataSource;
using Fennorix.BackEnd.BusinessActions.DataSource;
using Fennorix.BusinessLayer.Models.DataSource;
using Qframework.BusinessLayer.Messages.Interaction;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BackEnd.BusinessActions.Configuration;

namespace Fennorix.Backend.API.Controllers
{
    public partial class WebSiteController : BaseController
    {
        /// <summary>
        /// Each of these properties builds a new action object on every read and passes it the
        /// controller's ActionId. Nothing is cached, so two reads give two separate instances, and
        /// any state one action instance holds is not visible to the next call.
        /// </summary>
        protected SecurityRoleAction SecurityRoleAction { get { return new SecurityRoleAction(ActionId); } }
        protected SecurityMemberAction SecurityMemberAction { get { return new SecurityMemberAction(ActionId); } }
        protected UserAction UserAction { get { return new UserAction(ActionId); } }
        protected TemplateWorkletAction TemplateWorkletAction { get { return new TemplateWorkletAction(ActionId); } }
        protected PackageAction PackageAction { get { return new PackageAction(ActionId); } }
        protected TemplateDataAction TemplateDataAction { get { return new TemplateDataAction(ActionId); } }
        protected TemplateRoleAction TemplateRoleAction { get { return new TemplateRoleAction(ActionId); } }
        protected TemplateParameterAction TemplateParameterAction { get { return new TemplateParameterAction(ActionId); } }
        protected DataSourceAction DataSourceAction { get { return new DataSourceAction(ActionId); } }
        protected DataDomainAction DataDomainAction { get { return new DataDomainAction(ActionId); } }
        protected AssemblyAction AssemblyAction { get { return new AssemblyAction(ActionId); } }
        protected TemplateStepClassAction TemplateStepClassAction { get { return new TemplateStepClassAction(ActionId); } }
        protected CustomFormAction CustomFormAction { get { return new CustomFormAction(ActionId); } }
        protected NotificationAction NotificationAction { get { return new NotificationAction(ActionId); } }
        protected StageAction StageAction { get { return new StageAction(ActionId); } }
        protected ConfigurationAction ConfigurationAction { get { return new ConfigurationAction(ActionId); } }
        protected SecurityProviderAction SecurityProviderAction { get { return new SecurityProviderAction(ActionId); } }
        protected ChartAction ChartAction { get { return new ChartAction(ActionId); } }

        #region UserAction

        /// <summary>
        /// This is a guest entry point: the AllowGuestUser policy stands in for the WebSite tool
        /// requirement. The body calls GetSecurityMember as an ordinary C# method, so that method's
        /// Session attribute does not run again, and only this method's attributes guard the guest
        /// path.
        /// </summary>
        [HttpGet]
        [Session(GuestUserPolicy.AllowGuestUser)]
        public SimpleSecurityMemberMessage GetSecurityMemberAsGuest(Guid memberId)
        {
            return GetSecurityMember(memberId);
        }

        /// <summary>
        /// Looks up the member by id through a fresh SecurityMemberAction. The same code also
        /// serves guest requests through GetSecurityMemberAsGuest.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public SimpleSecurityMemberMessage GetSecurityMember(Guid memberId)
        {
            return SecurityMemberAction.GetSecurityMemberById(memberId);
        }

        /// <summary>
        /// Takes no parameters, so UserAction works out which users are managed from the current
        /// user rather than from request input.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public SecurityMemberMessage GetManagedUsers()
        {
            return UserAction.GetCurrentUserManagedUsers();
        }

        /// <summary>
        /// The subscription model binds from the POST body. Because the method returns void, Web
        /// API answers a successful call with 204 No Content.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public void AddPushNotificationSubscription(NotificationSubscriptionModel notificationSubscription)
        {
            UserAction.AddPushNotificationSubscription(notificationSubscription);
        }

        #endregion

        #region SecurityAction

        /// <summary>
        /// Uses PUT even though it only reads, so the complex request object binds from the body
        /// rather than from the query string.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public SecurityMemberMessage GetUsersWithNodeOperation(SecurityMemberstWithPermissionRequest req)
        {
            return SecurityMemberAction.GetUsersWithNodeOperation(req);
        }

        #endregion

        #region TemplateWorkletAction

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public WorkletMessage GetTemplateWorklet(TemplateWorkletRequest req)
        {
            return TemplateWorkletAction.GetTemplateWorklet(req);
        }

        /// <summary>
        /// Resolves the parent worklet from a step id rather than a package id, and it has no
        /// package validation attribute, so only the session requirement applies.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public WorkletMessage GetParentTemplateWorklet(Guid stepId)
        {
            return TemplateWorkletAction.GetParentTemplateWorkletByStepId(stepId);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public WorkletMessage GetReferencedTemplateWorklet(FlowStepRequest req)
        {
            return TemplateWorkletAction.GetReferencedTemplateWorklet(req);
        }

        #endregion

        #region PackageAction

        /// <summary>
        /// PackageValidation with the URL request type pairs the View check with the packageId
        /// taken from the request URL. The check runs before the body, so the tree is loaded only
        /// after the check lets the request through.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.URL)]
        public PackageRequestResponse GetPackageTree(Guid packageId)
        {
            return PackageAction.GetPackageTreeByPackageId(packageId);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.URL)]
        public PackageRequestResponse GetPackage(Guid packageId)
        {
            return PackageAction.GetPackageById(packageId);
        }

        /// <summary>
        /// Belongs to the same lookup family as GetPackage but has no PackageValidation attribute,
        /// so only the WebSite session requirement guards this basic-info read.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public PackageRequestResponse GetPackageBasicInfo(Guid packageId)
        {
            return PackageAction.GetPackageBasicInfoByPackageId(packageId);
        }

        #endregion

        #region TemplateDataAction

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.URL)]
        public TemplateDataMessage GetTemplateData(Guid packageId)
        {
            return TemplateDataAction.GetTemplateDataByPackageId(packageId);
        }

        /// <summary>
        /// Sits in the template data group but is served by PackageAction, which receives the whole
        /// PackageDataRequest. PUT lets that object bind from the body.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.URL)]
        public TemplateDataMessage GetTemplateDataWholeBranch(PackageDataRequest req)
        {
            return PackageAction.GetTemplateDataWholeBranch(req);
        }

        /// <summary>
        /// The DataId request type keys the View check off the data item id, because no package id
        /// is passed to this endpoint.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.DataId)]
        public DataMessage GetTemplateDatum(Guid dataId)
        {
            return TemplateDataAction.GetTemplateDatumById(dataId);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.URL)]
        public TemplateDataMessage GetInheritedTemplateData(Guid packageId)
        {
            return TemplateDataAction.GetInheritedTemplateDataByPackageId(packageId);
        }

        #endregion

        #region TemplateRoleAction

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.URL)]
        public TemplateRoleMessage GetTemplateRoles(Guid packageId)
        {
            return TemplateRoleAction.GetTemplateRolesByPackageId(packageId);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.URL)]
        public TemplateRoleMessage GetTemplateRolesWholeBranch(Guid packageId)
        {
            return PackageAction.GetTemplateRolesWholeBranchByPackageId(packageId);
        }

        /// <summary>
        /// The RoleId request type keys the View check off the role id instead of a package id.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.RoleId)]
        public RoleMessage GetTemplateRole(Guid roleId)
        {
            return TemplateRoleAction.GetTemplateRoleById(roleId);
        }

        /// <summary>
        /// PackageBranchValidation takes an array of operations (here View, Run and Publish)
        /// instead of a single one. The same set guards the member-facing role-option and
        /// data-source endpoints further down.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageBranchValidation(validOperations: new PackageOperation[] { PackageOperation.View, PackageOperation.Run, PackageOperation.Publish }, requestType: PackageRequestType.RoleId)]
        public RoleMessage GetTemplateRoleFull(Guid roleId)
        {
            return TemplateRoleAction.GetTemplateRoleFullById(roleId);
        }

        /// <summary>
        /// This guest variant is checked against RunAsGuest and PublishAsGuest. It forwards by a
        /// direct call, so the Session and branch checks on GetTemplateRoleMembersOptions are not
        /// applied on this path.
        /// </summary>
        [HttpPut]
        [Session(GuestUserPolicy.AllowGuestUser)]
        [PackageBranchValidation(validOperations: new PackageOperation[] { PackageOperation.RunAsGuest, PackageOperation.PublishAsGuest }, requestType: PackageRequestType.RoleId)]
        public List<TemplateRoleMemberOptionModel> GetTemplateRoleMembersOptionsAsGuest(TemplateRoleMemberOptionsRequest req)
        {
            return GetTemplateRoleMembersOptions(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [PackageBranchValidation(validOperations: new PackageOperation[] { PackageOperation.View, PackageOperation.Run, PackageOperation.Publish }, requestType: PackageRequestType.RoleId)]
        public List<TemplateRoleMemberOptionModel> GetTemplateRoleMembersOptions(TemplateRoleMemberOptionsRequest req)
        {
            return TemplateRoleAction.GetTemplateRoleMembersOptions(req);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.URL)]
        public TemplateRoleMessage GetInheritedTemplateRolesFull(Guid packageId)
        {
            return TemplateRoleAction.GetInheritedTemplateRolesFullByPackageId(packageId);
        }

        /// <summary>
        /// PUT is used for a read so the SecurityPackageOperationRequest binds from the body, while
        /// the View check still takes the package from the URL.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.URL)]
        public SecurityRoleMessage GetPackageSecurityRoles(SecurityPackageOperationRequest req)
        {
            return SecurityRoleAction.GetPackageSecurityRoles(req);
        }

        /// <summary>
        /// This is the only write endpoint in the role group. It requires Edit rather than View on
        /// the package before SecurityRoleAction applies the roles carried by the request.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.Edit, requestType: PackageRequestType.URL)]
        public void UpdatePackageSecurityRoles(SecurityPackageOperationRequest req)
        {
            SecurityRoleAction.UpdatePackageSecurityRoles(req);
        }

        #endregion

        #region ImportExportAction

        /// <summary>
        /// ExportPackage and ImportPackage pass an explicit order to PackageValidation: 1 here, 0
        /// on import and 2 on GetInheritedTemplateWorklets. Every other use leaves order at the
        /// attribute's default.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.URL, order: 1)]
        public PackageMessage ExportPackage(ExportPackageRequest req)
        {
            return PackageAction.ExportPackage(req);
        }

        /// <summary>
        /// Binds the import request from the POST body and returns the list of strings produced by
        /// PackageAction.ImportPackage.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.Export, requestType: PackageRequestType.URL, order: 0)]
        public List<string> ImportPackage(ImportPackageRequest req)
        {
            return PackageAction.ImportPackage(req);
        }

        #endregion

        #region DatasourceAction

        /// <summary>
        /// This guest variant of the domain data query is checked against the guest operations,
        /// keyed by DomainId. It forwards by direct call without the member method's own attributes
        /// running.
        /// </summary>
        [HttpPut]
        [Session(GuestUserPolicy.AllowGuestUser)]
        [PackageBranchValidation(validOperations: new PackageOperation[] { PackageOperation.RunAsGuest, PackageOperation.PublishAsGuest }, requestType: PackageRequestType.DomainId)]
        public DataSourceResponse GetDomainDataSourceDataAsGuest(DomainDataSourceModel model)
        {
            return GetDomainDataSourceData(model);
        }

        /// <summary>
        /// Copies the client model into a DomainDataSourceRequest field by field. The request
        /// property keeps its spelling FiterDescriptionString, so a rename on either side must keep
        /// this mapping in step.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [PackageBranchValidation(validOperations: new PackageOperation[] { PackageOperation.View, PackageOperation.Run, PackageOperation.Publish }, requestType: PackageRequestType.DomainId)]
        public DataSourceResponse GetDomainDataSourceData(DomainDataSourceModel model)
        {
            var req = new DomainDataSourceRequest
            {
                DomainId = model.DomainId,
                FilterDescriptionCriterion = model.FilterDescriptionCriterion,
                FilterIdString = model.FilterIdString,
                FiterDescriptionString = model.FilterDescriptionString
            };

            // Parameters are copied one pair at a time into req.Parameters, which must already
            // exist after construction because it is never assigned here. A null model.Parameters
            // makes foreach throw a NullReferenceException before the action runs. For example,
            // {"a":"1","b":"2"} becomes two Add calls in enumeration order.
            foreach (var prm in model.Parameters) req.Parameters.Add(prm.Key, prm.Value);

            return DataSourceAction.GetDomainDataSourceData(req);
        }

        /// <summary>
        /// This guest variant of the item-description lookup is checked against RunAsGuest and
        /// PublishAsGuest by DomainId. It then calls GetDataSourceItemDescription directly.
        /// </summary>
        [HttpPut]
        [Session(GuestUserPolicy.AllowGuestUser)]
        [PackageBranchValidation(validOperations: new PackageOperation[] { PackageOperation.RunAsGuest, PackageOperation.PublishAsGuest }, requestType: PackageRequestType.DomainId)]
        public string GetDataSourceItemDescriptionAsGuest(DataSourceItemDescriptionModel model)
        {
            return GetDataSourceItemDescription(model);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [PackageBranchValidation(validOperations: new PackageOperation[] { PackageOperation.View, PackageOperation.Run, PackageOperation.Publish }, requestType: PackageRequestType.DomainId)]
        public string GetDataSourceItemDescription(DataSourceItemDescriptionModel model)
        {
            // Follows the same mapping pattern as GetDomainDataSourceData, but only DomainId and
            // Value are carried over from the model.
            var req = new DataSourceItemDescriptionRequest
            {
                DomainId = model.DomainId,
                Value = model.Value,
            };

            // As above, a null model.Parameters throws before the action is reached. An empty
            // collection leaves req.Parameters as construction left it.
            foreach (var prm in model.Parameters) req.Parameters.Add(prm.Key, prm.Value);

            return DataSourceAction.GetDataSourceItemDescription(req);
        }

        #endregion

        #region AssemblyAction

        /// <summary>
        /// Returns the raw bytes of the named assembly. With Web API's default JSON formatter, a
        /// byte array is written as a base64 string.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public byte[] GetAssembly(string assemblyName)
        {
            return AssemblyAction.GetAssemblyByName(assemblyName);
        }

        #endregion

        #region TemplateStepClassAction

        /// <summary>
        /// The output cache keeps this result for 100000 seconds (about 27.8 hours) on both server
        /// and client, with keys built by GlobalCacheKeyGenerator. A change to the step classes may
        /// therefore stay invisible to callers for up to that long.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [CacheOutput(ClientTimeSpan = 100000, ServerTimeSpan = 100000, CacheKeyGenerator = typeof(GlobalCacheKeyGenerator))]
        public TemplateStepClassResponse GetStepClasses()
        {
            // A VoidRequest is passed because the action takes a request object even though this
            // endpoint has no input.
            return TemplateStepClassAction.GetStepClasses(new Qframework.BackEnd.Messages.VoidRequest());
        }

        /// <summary>
        /// Uses the same 100000-second cache and key generator as GetStepClasses. Whether packageId
        /// becomes part of the cache key depends on GlobalCacheKeyGenerator.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.URL)]
        [CacheOutput(ClientTimeSpan = 100000, ServerTimeSpan = 100000, CacheKeyGenerator = typeof(GlobalCacheKeyGenerator))]
        public TemplateStepClassResponse GetTemplateStepClasses(Guid packageId)
        {
            return TemplateStepClassAction.GetTemplateStepClassesByPackageId(packageId);
        }

        #endregion TemplateStepClassAction

        #region TemplateWorkletAction

        /// <summary>
        /// Passes order 2 to PackageValidation, unlike the other View checks in this group, which
        /// use the default order.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.URL, order: 2)]
        public List<WorkletMessage> GetInheritedTemplateWorklets(Guid packageId)
        {
            return TemplateWorkletAction.GetInheritedTemplateWorkletsByPackageId(packageId);
        }

        #endregion

        #region TemplateAction

        /// <summary>
        /// PUT lets the SimpleTemplateVersionRequestResponse bind from the body, while the View
        /// check reads the package from the URL.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.URL)]
        public TemplateVersionRequestResponse GetTemplateVersionGraphInfo(SimpleTemplateVersionRequestResponse req)
        {
            return PackageAction.GetTemplateVersionGraphInfo(req);
        }

        #endregion TemplateAction

        #region TemplateStepAction

        /// <summary>
        /// Reads one template step through PackageAction, with the request body bound through PUT
        /// in the same way as GetTemplateVersionGraphInfo.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.URL)]
        public TemplateStepMessage GetTemplateStep(TemplateStepRequest req)
        {
            return PackageAction.GetTemplateStep(req);
        }

        #endregion TemplateStepAction

        #region Interaction

        /// <summary>
        /// The View check is keyed by data id, as in GetTemplateDatum, before render info for that
        /// item is fetched.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.DataId)]
        public DataRenderInfoMessage GetTemplateDataRenderInfo(Guid dataId)
        {
            return TemplateDataAction.GetTemplateDataRenderInfoById(dataId);
        }

        #endregion

        #region CustomFormAction

        /// <summary>
        /// Unlike the other actions here, this one has neither a Session nor a package validation
        /// attribute; only the 60-second output cache, keyed by TenantCacheKeyGenerator, is
        /// attached. versionId defaults to null when the request leaves it out.
        /// </summary>
        [HttpGet]
        [CacheOutput(ClientTimeSpan = 60, ServerTimeSpan = 60, CacheKeyGenerator = typeof(TenantCacheKeyGenerator))]
        public CustomFormMessage GetStartFlowCustomForm(Guid templateId, Guid? versionId = null)
        {
            return CustomFormAction.GetStartFlowCustomFormById(templateId, versionId);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [CacheOutput(ClientTimeSpan = 60, ServerTimeSpan = 60, CacheKeyGenerator = typeof(TenantCacheKeyGenerator))]
        public bool IsStartFlowCustomFormMvc(Guid templateId, Guid? versionId)
        {
            // Fetches the same start-flow form data as GetStartFlowCustomForm, then reduces it to
            // one flag. A null or empty list yields true. Otherwise only the first form's IsMvc
            // decides, so a list of [IsMvc=false, IsMvc=true] yields false.
            var forms = CustomFormAction.GetStartFlowCustomFormById(templateId, versionId).CustomForm;

            // default
            if (forms == null || forms.Count == 0) return true;

            // MVC
            return forms[0].IsMvc;
        }

        /// <summary>
        /// Keys the View check by flow id and caches the result for 60 seconds on server and
        /// client. A form changed within that window can still be served in its previous state.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.FlowId)]
        [CacheOutput(ClientTimeSpan = 60, ServerTimeSpan = 60, CacheKeyGenerator = typeof(TenantCacheKeyGenerator))]
        public CustomFormMessage GetFlowCustomForm(Guid flowId)
        {
            return CustomFormAction.GetFlowCustomFormById(flowId);
        }

        /// <summary>
        /// Matches GetFlowCustomForm in its checks and caching, but fetches the edit form of the
        /// flow.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.View, requestType: PackageRequestType.FlowId)]
        [CacheOutput(ClientTimeSpan = 60, ServerTimeSpan = 60, CacheKeyGenerator = typeof(TenantCacheKeyGenerator))]
        public CustomFormMessage GetFlowEditCustomForm(Guid flowId)
        {
            return CustomFormAction.GetFlowEditCustomFormById(flowId);
        }

        /// <summary>
        /// The task response form requires Publish rather than View on the flow's package. Whether
        /// flowStepId separates cache entries depends on TenantCacheKeyGenerator.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        [PackageValidation(operation: PackageOperation.Publish, requestType: PackageRequestType.FlowId)]
        [CacheOutput(ClientTimeSpan = 60, ServerTimeSpan = 60, CacheKeyGenerator = typeof(TenantCacheKeyGenerator))]
        public CustomFormMessage GetTaskResponseCustomForm(Guid flowId, Guid flowStepId)
        {
            return CustomFormAction.GetTaskResponseCustomFormById(flowId, flowStepId);
        }

        #endregion
    }
}
