/*
 * Declares data access for BuiltInIntegration records, their groups and their versions.
 * Integrations are listed per group id, and a version is read by integration and version id or as
 * the integration's default.
 */
using Fennorix.BusinessLayer.BuiltInContent;
using Qframework.Common.DataLayer;
using System;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Templates.BuiltInIntegrationDataAdapters
{
    public interface IBuiltInIntegrationDataAdapter : IDataAdapter<BuiltInIntegration>
    {
        /// <summary>
        /// Returns void and fills the passed version, while GetVersion below returns a new one.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        void FillVersion(BuiltInIntegrationVersion version, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<BuiltInIntegrationGroup> GetBuiltInIntegrationGroups(DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<BuiltInIntegration> GetBuiltInIntegrations(Guid groupId, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        BuiltInIntegrationVersion GetVersion(Guid integrationId, Guid versionId, DataAccessContext context);

        /// <summary>
        /// Needs only the integration id, not a version id.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        BuiltInIntegrationVersion GetDefaultVersion(Guid integrationId, DataAccessContext context);
    }
}
