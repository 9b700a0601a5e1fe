using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BPM.Mvc.Models.BuiltInContent;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// The built-in integrations a service task calls, which the Backend API gives by operation name.
    /// </summary>
    public partial class BuiltInIntegrationActions
    {
        /// <summary>
        /// The back end decides which version is the default.
        /// </summary>
        public Task<BuiltInIntegrationVersionModel> GetDefaultBuiltInIntegrationVersion(Guid integrationId) => SessionManager.Connector.GetAsync<BuiltInIntegrationVersionModel>("GetDefaultBuiltInIntegrationVersion", new { integrationId });

        /// <summary>
        /// The type is looked up by its id alone.
        /// </summary>
        public Task<ConnectionParameterTypeModel> GetConnectionParameterTypeAsync(Guid connectionParameterTypeId) => SessionManager.Connector.GetAsync<ConnectionParameterTypeModel>("GetConnectionParameterType", new { connectionParameterTypeId });

        /// <summary>
        /// Only the integrations of the given group are returned.
        /// </summary>
        public Task<List<BuiltInIntegrationModel>> GetBuiltInIntegrationsAsync(Guid groupId) => SessionManager.Connector.GetAsync<List<BuiltInIntegrationModel>>("GetBuiltInIntegrations", new { groupId });
    }
}
