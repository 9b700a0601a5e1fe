/*
 * Extension methods that wrap an IDataAdapter in a CachedDataAdapter, either freshly on each call
 * or shared per tenant and action id.
 */
namespace Qframework.Common.DataLayer
{
    public static class CachedDataAdapterHelpers
    {
        public static CachedDataAdapter<TEntity> WithLocalCache<TEntity>(this IDataAdapter<TEntity> dataAdapter)
        {
            return new CachedDataAdapter<TEntity>(dataAdapter);
        }

        public static CachedDataAdapter<TEntity> WithActionCache<TEntity>(this IDataAdapter<TEntity> dataAdapter, System.Guid actionId)
        {
            // Reuses a wrapper stored for the same TenantId and actionId that has not yet expired;
            // otherwise it creates and stores one, so later calls share its DBCache.
            var cachedAdapter = CachedDataAdapter<TEntity>.GetCached(dataAdapter.TenantId, actionId);
            if (cachedAdapter == null)
            {
                cachedAdapter = new CachedDataAdapter<TEntity>(dataAdapter);
                CachedDataAdapter<TEntity>.StoreCached(dataAdapter.TenantId, actionId, cachedAdapter);
            }
            return cachedAdapter;
        }
    }
}
