using System;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer
{
    /// <summary>
    /// Base of the data adapters of one entity type: a tenant's adapter fills and drops an entity
    /// through its provider-specific implementations.
    /// </summary>
    public abstract class GenericDataAdapter<TEntity> : IDataAdapter<TEntity>
    {
        public Guid TenantId { get; set; }

        public void Fill(TEntity entity, DataAccessContext context)
        {
            FillImplementation(entity, context);
        }

        /// <summary>
        /// Fills the entity in a context of its own.
        /// </summary>
        public void Fill(TEntity entity)
        {
            using (var context = new DataAccessContext())
            {
                FillImplementation(entity, context);
            }
        }

        public void Drop(TEntity entity, DataAccessContext context)
        {
            DropImplementation(entity, context);
        }

        /// <summary>
        /// Stores the entity: inserts it, or replaces the stored one.
        /// </summary>
        public void Update(TEntity entity, DataAccessContext context)
        {
            UpdateImplementation(entity, context);
        }

        protected abstract void FillImplementation(TEntity persistibleObject, DataAccessContext context);

        protected abstract void DropImplementation(TEntity persistibleObject, DataAccessContext context);

        protected virtual void UpdateImplementation(TEntity persistibleObject, DataAccessContext context)
        {
            throw new NotSupportedException(GetType().Name);
        }
    }
}
