using System;
using Fennorix.DataLayer.Organization.UserDataAdapters;
using Fennorix.DataLayer.Security.SessionDataAdapters;
using Fennorix.DataLayer.Security.TenantDataAdapter;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer
{
    /// <summary>
    /// Makes a tenant's data adapters for the configured data provider. Each back-end area adds its
    /// adapters in its own part of this class (DataAdapterFactory.&lt;Area&gt;.cs).
    /// </summary>
    public partial class DataAdapterFactory
    {
        public static DataAdapterFactory Instance { get; } = new DataAdapterFactory();

        public ISessionDataAdapter GetSessionDataAdapter(Guid tenantId)
        {
            SessionDataAdapter adapter = DataAccessHelper.ProviderType == DataProvider.Oracle ? new SessionDataAdapterOra() : new SessionDataAdapter();
            adapter.TenantId = tenantId;
            return adapter;
        }

        public UserDataAdapter GetUserDataAdapter(Guid tenantId)
        {
            return new UserDataAdapter { TenantId = tenantId };
        }

        public TenantDataAdapter GetTenantDataAdapter()
        {
            return new TenantDataAdapter();
        }
    }
}
