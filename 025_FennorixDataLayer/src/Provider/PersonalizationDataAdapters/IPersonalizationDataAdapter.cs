using System;
using Qframework.Common.DataLayer;
using Qframework.Common;

namespace Fennorix.DataLayer.Provider.PersonalizationDataAdapters
{
    /// <summary>
    /// Stores opaque per-user binary personalization keyed by path.
    /// </summary>
    public interface IPersonalizationDataAdapter
    {
        /// <summary>
        /// Get personalization binary data for specified path and user Id
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        byte[] Get(string path, Guid userId, DataAccessContext context);

        /// <summary>
        /// Update personalization for specified path and user Id
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        void Update(string path, Guid userId, byte[] data, DataAccessContext context);

        /// <summary>
        /// Drop personalization for specified path and user Id
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        void Drop(string path, Guid userId, DataAccessContext context);
    }
}
