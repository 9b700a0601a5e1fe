using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.BuiltInContent;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.ConnectionParameterDataAdapters
{
    /// <summary>
    /// Defines the interface for connection parameter types data adapters
    /// </summary>
    public interface IConnectionParameterTypeDataAdapter
    {
        /// <summary>
        /// Returns all connection parameter type objects associated with the specified integration group from the database
        /// </summary>
        List<ConnectionParameterType> GetAllForGroup(Guid builtInIntegrationGroupId, DataAccessContext context);

        /// <summary>
        /// Returns the connection parameter type with the specified id from the database
        /// </summary>
        ConnectionParameterType Get(Guid id, DataAccessContext context);
        
        /// <summary>
        /// Completes the provided connection parameter type with data from the database
        /// </summary>
        ConnectionParameterType Fill(ConnectionParameterType parameterType, DataAccessContext context);
    }
}
