/*
 * Wraps an IDataAdapter so that Fill goes through a DBCache, and keeps a static MemoryCache of
 * such wrappers keyed by tenant id and a second id. GetCached and StoreCached are the only readers
 * and writers of that shared cache; each wrapper instance holds just its own DBCache and the
 * adapter it delegates to.
 */
using System;
using System.Runtime.Caching;

namespace Qframework.Common.DataLayer
{
    public class CachedDataAdapter<TEntity>
    {
        public CachedDataAdapter(IDataAdapter<TEntity> dataAdapter)
        {
            this.cache = new DBCache<TEntity>();
            this.adapter = dataAdapter;
        }



        private readonly DBCache<TEntity> cache;
        private readonly IDataAdapter<TEntity> adapter;

        #region 成员

        /// <summary>
        /// A static field in a generic class exists once per closed type, so wrappers for different
        /// TEntity never share entries; the cache name includes the type's full name.
        /// </summary>
        private static readonly MemoryCache localCache = new MemoryCache("CachedDataAdapter<" + typeof(TEntity).FullName + ">");

        /// <summary>
        /// A new policy is built for each Set call, giving every stored wrapper a one-minute
        /// sliding expiry that restarts on each read.
        /// </summary>
        private static CacheItemPolicy CreateCacheItemPolicy()
        {
            return new CacheItemPolicy { SlidingExpiration = TimeSpan.FromMinutes(1d) };
        }
        #endregion

        public void Fill(TEntity entity, DataAccessContext context)
        {
            this.cache.Fill(entity, e => adapter.Fill(e, context));
        }

        internal static CachedDataAdapter<TEntity> GetCached(Guid tenantId, Guid id)
        {
            return localCache.Get(string.Format("CDA:{0}:{1}", tenantId, id)) as CachedDataAdapter<TEntity>;
        }

        internal static void StoreCached(Guid tenantId, Guid id, CachedDataAdapter<TEntity> value)
        {
            localCache.Set(string.Format("CDA:{0}:{1}", tenantId, id), value, CreateCacheItemPolicy());
        }
    }
}
