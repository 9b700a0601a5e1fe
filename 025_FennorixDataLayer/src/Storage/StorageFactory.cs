using System;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Storage
{
    /// <summary>
    /// Gives the store of a tenant's attachment content. The database is the one store an
    /// installation has here (the cloud stores need their accounts' configuration).
    /// </summary>
    public static class StorageFactory
    {
        public static IStorage GetStorage(Guid tenantId, DataAccessContext context = null)
        {
            return new DataBaseStorage(context);
        }
    }
}
