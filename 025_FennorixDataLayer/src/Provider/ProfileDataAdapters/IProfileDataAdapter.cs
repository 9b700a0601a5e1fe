/*
 * Reads and writes named profile values as XML strings, keyed by user id and name; Get returns
 * what Update stores.
 */
using System;
using Qframework.Common.DataLayer;
using Qframework.Common;

namespace Fennorix.DataLayer.Provider.ProfileDataAdapters
{
    public interface IProfileDataAdapter
    {
        [ConnectionHandling(ConnectionState.Close)]
        string Get(Guid userId, string name, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void Update(Guid userId, string name, string valueXml, DataAccessContext context);
    }
}
