using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.Common;
using Fennorix.Mvc.Actions;
using Qframework.Web.Mvc.Models;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// The back end's settings and lookups the whole designer shares; each call goes out through
    /// the current request's session.
    /// </summary>
    public partial class BackendActions : BPMActions
    {
        private static readonly Lazy<BackendActions> instance = new Lazy<BackendActions>(() => new BackendActions());

        public static BackendActions Instance => instance.Value;

        /// <summary>
        /// Whether checking a template in asks for a comment (the tenant's system parameter).
        /// </summary>
        public bool IsCheckinCommentRequired => bool.TryParse(SessionManager.Connector.Get<string>("GetPublicSystemParameter", new { parameterName = "CheckinCommentRequired", tenantId = SessionManager.SessionTenantId }), out var required) && required;

        /// <summary>
        /// The package operations a package's security settings assign.
        /// </summary>
        public Task<List<SecurityRoleModel>> GetPackageSecurityRoles(Guid packageId)
        {
            return new SecurityActions(SessionManager).GetPackageSettings(packageId);
        }

        public Task UpdatePackageSettings(Guid packageId, List<SecurityRoleModel> securityRoles)
        {
            return new SecurityActions(SessionManager).UpdatePackageSettings(packageId, securityRoles);
        }

        public Task<List<SecurityRoleModel>> GetToolSettings()
        {
            return new SecurityActions(SessionManager).GetToolSettings();
        }

        public Task UpdateToolSettings(List<SecurityRoleModel> securityRoles)
        {
            return new SecurityActions(SessionManager).UpdateToolSettings(securityRoles);
        }

        public List<PackageOperation> SecurityBPMOperations => SessionManager.Connector.Get<List<PackageOperation>>("GetSecurityBPMOperations");
    }
}
