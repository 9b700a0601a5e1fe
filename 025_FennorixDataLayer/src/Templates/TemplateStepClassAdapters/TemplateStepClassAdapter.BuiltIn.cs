using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.BuiltInContent;
using Fennorix.DataLayer.Templates.BuiltInIntegrationDataAdapters;
using Fennorix.DataLayer.Templates.ConnectionParameterDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateStepClassAdapters
{
    /// <summary>
    /// The built-in integrations and connection parameter types are the installation's content
    /// that its maker ships; this installation stores none: their lists are empty, a lookup finds none.
    /// </summary>
    public partial class TemplateStepClassAdapter : IBuiltInIntegrationDataAdapter, IConnectionParameterTypeDataAdapter
    {
        /// <summary>
        /// The single exception for every fill and remove, since nothing here is stored to read or
        /// delete.
        /// </summary>
        private static NotSupportedException NotStored()
        {
            return new NotSupportedException("The built-in integrations and connection parameter types are not stored.");
        }

        void IDataAdapter<BuiltInIntegration>.Fill(BuiltInIntegration entity, DataAccessContext context) { throw NotStored(); }

        void IDataAdapter<BuiltInIntegration>.Drop(BuiltInIntegration entity, DataAccessContext context) { throw NotStored(); }

        public void FillVersion(BuiltInIntegrationVersion version, DataAccessContext context) { throw NotStored(); }

        /// <summary>
        /// An empty list, never null, so callers can enumerate the groups without a null check.
        /// </summary>
        public List<BuiltInIntegrationGroup> GetBuiltInIntegrationGroups(DataAccessContext context) { return new List<BuiltInIntegrationGroup>(); }

        public List<BuiltInIntegration> GetBuiltInIntegrations(Guid groupId, DataAccessContext context) { return new List<BuiltInIntegration>(); }

        /// <summary>
        /// Null means no such version; both version lookups return it for every id.
        /// </summary>
        public BuiltInIntegrationVersion GetVersion(Guid integrationId, Guid versionId, DataAccessContext context) { return null; }

        public BuiltInIntegrationVersion GetDefaultVersion(Guid integrationId, DataAccessContext context) { return null; }

        public List<ConnectionParameterType> GetAllForGroup(Guid builtInIntegrationGroupId, DataAccessContext context) { return new List<ConnectionParameterType>(); }

        /// <summary>
        /// Null for any id, as no parameter type is stored.
        /// </summary>
        public ConnectionParameterType Get(Guid id, DataAccessContext context) { return null; }

        public ConnectionParameterType Fill(ConnectionParameterType parameterType, DataAccessContext context) { throw NotStored(); }
    }
}
