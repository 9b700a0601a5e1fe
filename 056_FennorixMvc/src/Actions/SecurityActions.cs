/*
 * Wraps remote calls made through the session manager's connector for security and tenant data:
 * package and tool role settings, role and provider lookups, tenant base paths and public system
 * parameters. Each method builds a request or an anonymous parameter object, sends it by operation
 * name, and maps the returned message into view models through the message helpers. Package
 * settings reads and writes attach the same fixed operation list. The tenant-identification flag
 * is fetched once and cached in a static field shared by all instances. Tenant-scoped calls
 * resolve the tenant from the session when no id is passed in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;

using Fennorix.Common;
using Fennorix.Mvc;

using SessionManager = Qframework.Web.Mvc.SessionManagement.SessionManagerBase;
using Fennorix.BusinessLayer.Messages.Security;
using System.Web;
using Fennorix.Mvc.Configuration;
using Fennorix.Mvc.Multitenancy;
using Qframework.BusinessLayer.Messages;
using System.Web.Configuration;
using Qframework.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.Web.Shared.Resources;

namespace Fennorix.Mvc.Actions
{
    public class SecurityActions : WebActions
    {
        /// <summary>
        /// The eight package operations whose roles are read and written by the package settings
        /// methods; both GetPackageSettings and UpdatePackageSettings send this same list, so a
        /// change here changes both sides at once.
        /// </summary>
        public readonly ReadOnlyCollection<PackageOperation> SecurityWebOperations = new ReadOnlyCollection<PackageOperation>(
            new[] {
                PackageOperation.PackageView,
                PackageOperation.PackageManage,
                PackageOperation.PackageModify,
                PackageOperation.PackageDelete,
                PackageOperation.PackagePublish,
                PackageOperation.CaseContribute,
                PackageOperation.CaseOwn,
                PackageOperation.FormCaseArchiving }
        );

        /// <summary>
        /// Static, so the value is shared by every instance and stays in place for the life of the
        /// process once the getter has filled it; it stays null until the first read.
        /// </summary>
        private static bool? identifyTenantsByBasePathUrl = null;

        public SecurityActions(Qframework.Web.Mvc.SessionManagement.SessionManagerBase sessionManager)
            : base(sessionManager)
        {
        }

        public bool IdentifyTenantsByBasePathUrl
        {
            get 
            {
                // Only the first read goes to the connector; later reads return the cached value.
                if (!identifyTenantsByBasePathUrl.HasValue)
                {
                    // Queried anonymously and without resolving a tenant, with an explicit tenant
                    // id argument instead of the session's.
                    string identifyTenants = SessionManager.Connector.AnonymousGetWithoutTenant<string>("GetPublicSystemParameter",
                            new
                            {
                                parameterName = "IdentifyTenantsByBasePathUrl",
                                tenantId = Guid.Empty
                            });

                    // The raw string is turned into a bool by the globalization helper, with true
                    // passed as its second argument.
                    identifyTenantsByBasePathUrl = GlobalizationHelper.TryParseBoolean(identifyTenants, true);
                }
                return identifyTenantsByBasePathUrl.Value;
            }
        }

        /// <summary>
        /// The id of the system's time zone, the public system parameter SystemTimeZone.
        /// </summary>
        public string GetSystemTimeZoneId()
        {
            // Unlike the tenant flag above, this value is not cached and is read for the tenant
            // resolved from the current session on every call.
            return SessionManager.Connector.AnonymousGet<string>("GetPublicSystemParameter",
                new
                {
                    parameterName = "SystemTimeZone",
                    tenantId = SessionManager.ResolveTenantId()
                });
        }

        /// <summary>
        /// Same operation and payload as the synchronous GetMyPackageSecurityDescriptor below; only
        /// the connector call style differs.
        /// </summary>
        public async Task<List<PackageOperation>> GetMyPackageSecurityDescriptorAsync(Guid packageId)
        {
            return await SessionManager.Connector.GetAsync<List<PackageOperation>>(
                "GetMyPackageSecurityDescriptor", 
                new { 
                    packageId = packageId 
                }
            );
        }

        public List<PackageOperation> GetMyPackageSecurityDescriptor(Guid packageId)
        {
            return SessionManager.Connector.Get<List<PackageOperation>>(
                 "GetMyPackageSecurityDescriptor",
                 new
                 {
                     packageId = packageId
                 }
             );
        }

        ///Settings
        public async Task<List<SecurityRoleModel>> GetPackageSettings(Guid packageId)
        {
            // The request carries the package id plus the operation names, as strings from
            // ToString, that the returned roles are scoped to.
            var request = new SecurityPackageOperationRequest(packageId);

            foreach (var operation in this.SecurityWebOperations)
                request.Operations.Add(operation.ToString());

            // A PUT call is used for this read, with the request object, including its operation
            // list, as the payload.
            var result = await SessionManager.Connector.PutAsync<SecurityRoleMessage>("GetPackageSecurityRoles", request);
            // The package id, as a string, is passed as the id for the resulting role models.
            return MessageHelper.TransformSecurityRole(result, id: packageId.ToString());
        }

        public async Task UpdatePackageSettings(Guid packageId, List<SecurityRoleModel> roles)
        {
            // Models are converted back to a message keyed by the same package id string used by
            // GetPackageSettings.
            SecurityRoleMessage message = ModelToMessageHelper.TransformSecurityRole(roles, packageId.ToString());

            var request = new SecurityPackageOperationRequest(packageId, message);

            // The same operation list as the read is attached, so the update covers the operations
            // that GetPackageSettings returned.
            foreach (var operation in this.SecurityWebOperations)
                request.Operations.Add(operation.ToString());

            await SessionManager.Connector.PostAsync("UpdatePackageSecurityRoles", request);
        }

        public async Task<List<SecurityRoleModel>> GetToolSettings()
        {
            // Tool-level settings are scoped by the connector's ToolName rather than by a package
            // id.
            var request = new SecurityToolOperationRequest(SessionManager.Connector.ToolName);
            var result = await SessionManager.Connector.GetAsync<SecurityRoleMessage>("GetToolSecurityRoles", request);

            return MessageHelper.TransformSecurityRole(result, SessionManager.Connector.ToolName);
        }

        public async Task UpdateToolSettings(List<SecurityRoleModel> roles)
        {
            string toolName = SessionManager.Connector.ToolName;
            SecurityRoleMessage toolSecurityMessage = ModelToMessageHelper.TransformSecurityRole(roles, toolName);

            var request = new SecurityToolOperationRequest(toolName, toolSecurityMessage);

            await SessionManager.Connector.PostAsync("UpdateToolSecurityRoles", request);
        }

        public List<PackageOperation> GetSecurityWebOperations()
        {
            // Returns a new list, so callers can change it without touching the read-only field.
            return this.SecurityWebOperations.ToList();
        }

        public async Task<List<SimpleSecurityRoleModel>> GetSecurityRoles(string searchText)
        {
            // No RoleType or IncludeDisabled is set here, unlike GetSecurityRolesMessages, which
            // restricts the query to Normal roles.
            var request = new SecurityRoleListRequest()
            {
                FilterName = searchText,
                FilterOperator = ListFilterOperator.Contains,
            };

            var roleMessage = await SessionManager.Connector.PutAsync<SecurityRoleMessage>("GetSecurityRoles", request);
            var roles = new List<SimpleSecurityRoleMessage>();

            foreach (var role in roleMessage.Role)
            {
                // new Guid throws a FormatException if a RoleId string is not a valid Guid, and
                // the type string is parsed into SecurityRoleType.
                var content = new SimpleSecurityRoleMessage(new Guid(role.RoleId), role.Name, role.Description, GlobalizationHelper.ParseEnum<SecurityRoleType>(role.Type));
                roles.Add(content);
            }

            return MessageHelper.TransformSimpleSecurityRoles(roles);
        }

        public async Task<List<SimpleSecurityRoleModel>> GetRoles(string searchText)
        {
            // Goes through GetSecurityRolesMessages, so only Normal roles come back and disabled
            // ones are left out by default.
            var roles = await GetSecurityRolesMessages(searchText);

            var roleMessages = roles.Role.Select(role => new SimpleSecurityRoleMessage(
                                new Guid(role.RoleId), role.Name, role.Description, GlobalizationHelper.ParseEnum<SecurityRoleType>(role.Type))
                                ).ToList();

            return MessageHelper.TransformSimpleSecurityRoles(roleMessages);
        }

        public async Task<SecurityRoleMessage> GetSecurityRolesMessages(string searchText, bool includeDisabled = false)
        {
            var request = new SecurityRoleListRequest()
            {
                RoleType = SecurityRoleType.Normal,
                FilterName = searchText,
                FilterOperator = ListFilterOperator.Contains,
                IncludeDisabled = includeDisabled,
            };
            return await SessionManager.Connector.PutAsync<SecurityRoleMessage>("GetSecurityRoles", request);
        }

        public async Task<List<Fennorix.BusinessLayer.Models.Security.SimpleSecurityProviderModel>> GetEnabledSecurityProviders(Guid? tenantId = null)
        {
            // A tenant id passed by the caller wins; otherwise the session's tenant is resolved
            // before the anonymous call.
            tenantId = tenantId ?? await SessionManager.ResolveTenantIdAsync();

            var securityProviders = await SessionManager.Connector.AnonymousGetAsync<List<Fennorix.BusinessLayer.Models.Security.SimpleSecurityProviderModel>>(
                "GetEnabledSimpleSecurityProviders",
                 new
                 {
                     tenantId = tenantId
                 });

            // Providers are sorted by Name before they are returned.
            return securityProviders.OrderBy(c => c.Name).ToList();
        }

        public Dictionary<string, Guid> GetTenantsBasePath()
        {
            //1- get all the tenants information
            var tenants = SessionManager.Connector.AnonymousGetWithoutTenant<List<Fennorix.BusinessLayer.Models.Configuration.SimpleTenantModel>>("GetActiveTenants",
                    null);

            // Synchronous twin of GetTenantsBasePathAsync; both fetch the active tenants and share
            // the mapping below.
            return GetTenantsBasePathFromModel(tenants);
        }

        public async Task<Dictionary<string, Guid>> GetTenantsBasePathAsync()
        {
            //1- call peration on fennorix to get all the tenants information
            var tenants = await SessionManager.Connector.AnonymousGetWithoutTenantAsync<List<Fennorix.BusinessLayer.Models.Configuration.SimpleTenantModel>>("GetActiveTenants",
                    null);

            return GetTenantsBasePathFromModel(tenants);
        }

        /// <summary>
        /// Maps each tenant's base path to its id, for looking up a tenant by path.
        /// </summary>
        private Dictionary<string, Guid> GetTenantsBasePathFromModel(List<Fennorix.BusinessLayer.Models.Configuration.SimpleTenantModel> tenants)
        {
            // Keys compare without regard to case, so paths that differ only in case resolve to
            // the same tenant.
            var tenantsBasePath = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);
            // The UrlPattern app setting holds a {tenantName} placeholder; with the pattern
            // "/t/{tenantName}" and a UrlDomain of "alpha", the key becomes "/t/alpha".
            var urlPattern = System.Web.Configuration.WebConfigurationManager.AppSettings["UrlPattern"];

            foreach (var tenant in tenants)
            {
                // Tenants with a null or empty UrlDomain get no entry.
                if (!string.IsNullOrEmpty(tenant.UrlDomain))
                {
                    // Add throws an ArgumentException when two tenants produce the same path,
                    // compared without case.
                    tenantsBasePath.Add(urlPattern.Replace("{tenantName}", tenant.UrlDomain), tenant.Id);
                }
            }

            return tenantsBasePath;
        }

        public async Task<List<SimpleTenantViewModel>> GetActiveTenants()
        {
            var tenants = await SessionManager.Connector.AnonymousGetWithoutTenantAsync<List<Fennorix.BusinessLayer.Models.Configuration.SimpleTenantModel>>("GetActiveTenants",
                    null);

            // Each tenant is reduced to its id and name and sorted by name.
            return tenants.Select(tenant => new SimpleTenantViewModel(tenant.Id, tenant.Name)).OrderBy(t => t.Name).ToList();
        }

        public async Task<string> GetPublicSystemParameter(string parameterName, Guid? tenantId = null)
        {
            tenantId = tenantId ?? await SessionManager.ResolveTenantIdAsync();

            return await SessionManager.Connector.AnonymousGetAsync<string>("GetPublicSystemParameter",
                new
                {
                    parameterName = parameterName,
                    tenantId = tenantId
                });
        }

        public async Task<List<SimpleSecurityMemberModel>> GetTemplateRoleMemberOptions(Guid roleId, string search, Guid? versionId = null)
        {
            var request = new TemplateRoleMemberOptionsRequest
            {
                RoleId = roleId,
                VersionId = versionId,
                Search = search,
            };

            // Guest sessions are sent to a separate operation; the request object is the same for
            // both.
            string operation = SessionManager.IsGuest ? "GetTemplateRoleMembersOptionsAsGuest" : "GetTemplateRoleMembersOptions";

            var roleMember = await SessionManager.Connector.PutAsync<List<Fennorix.BusinessLayer.Models.Templates.TemplateRoleMemberOptionModel>>(operation, request);
            // Each option is mapped one to one, keeping its member type.
            return roleMember.Select(role => new SimpleSecurityMemberModel(role.Id, role.Name, role.Description, role.SecurityMemberType)).ToList();
        }
    }
}
