using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.BuiltInContent;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Templates.BuiltInIntegrationDataAdapters;
using Fennorix.DataLayer.Templates.ConnectionParameterDataAdapters;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The built-in integrations of a group, an integration's default version and the connection
    /// parameter types, as the installation's class catalog holds them.
    /// </summary>
    public class BuiltInIntegrationAction : BaseActionWithSession
    {
        public BuiltInIntegrationAction(Guid actionId)
            : base(actionId)
        {
        }

        /// <summary>
        /// Both properties return the same step class adapter, seen through the two interfaces it
        /// implements. Each access asks the factory again for the session's tenant.
        /// </summary>
        private IBuiltInIntegrationDataAdapter Integrations => DataAdapterFactory.Instance.GetTemplateStepClassAdapter(TenantId);

        private IConnectionParameterTypeDataAdapter ParameterTypes => DataAdapterFactory.Instance.GetTemplateStepClassAdapter(TenantId);

        public List<BuiltInIntegration> GetBuiltInIntegrations(Guid groupId)
        {
            using (var context = new DataAccessContext())
                return Integrations.GetBuiltInIntegrations(groupId, context);
        }

        /// <summary>
        /// A missing default version becomes ObjectNotFoundException, so callers never receive
        /// null.
        /// </summary>
        public BuiltInIntegrationVersion GetDefaultBuiltInIntegrationVersion(Guid integrationId)
        {
            using (var context = new DataAccessContext())
                return Integrations.GetDefaultVersion(integrationId, context) ?? throw new ObjectNotFoundException("BuiltInIntegration " + integrationId);
        }

        public List<ConnectionParameterType> GetConnectionParameterTypes(Guid groupId)
        {
            using (var context = new DataAccessContext())
                return ParameterTypes.GetAllForGroup(groupId, context);
        }

        /// <summary>
        /// As with the default version, an unknown id is reported as not found instead of returning
        /// null.
        /// </summary>
        public ConnectionParameterType GetConnectionParameterType(Guid connectionParameterTypeId)
        {
            using (var context = new DataAccessContext())
                return ParameterTypes.Get(connectionParameterTypeId, context) ?? throw new ObjectNotFoundException("ConnectionParameterType " + connectionParameterTypeId);
        }
    }
}
