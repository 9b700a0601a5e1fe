using System;
using Fennorix.DataLayer.Lists;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Lists
{
    /// <summary>
    /// An action over the views, charts or KPIs of packages and users: reads one as the session
    /// user's own or as one the user's roles may see, else refuses it with the text given
    /// ("[name]" its name), drops one and tells whether one exists.
    /// </summary>
    public abstract class ListItemAction<TEntity, TAdapter> : SessionUserAction
        where TEntity : class
        where TAdapter : TemplateListItemDataAdapter<TEntity>
    {
        private readonly string refusal;

        protected ListItemAction(Guid actionId, string refusal) : base(actionId)
        {
            this.refusal = refusal;
        }

        protected abstract TAdapter Adapter { get; }

        protected TEntity GetMine(Guid id)
        {
            return Get(id, (row, context) => row.OwnerId == UserId);
        }

        protected TEntity GetAllowed(Guid id)
        {
            return Get(id, (row, context) => Adapter.IsUserAllowed(UserId, row, SubstitutedMembers, context));
        }

        /// <summary>
        /// Refuses to replace a stored item that is not the user's own.
        /// </summary>
        protected void CheckMine(Guid id)
        {
            if (id != Guid.Empty && Exists(id))
                GetMine(id);
        }

        /// <summary>
        /// Drops the user's own item, or any item.
        /// </summary>
        protected void Drop(Guid id, bool mine)
        {
            TEntity item = mine ? GetMine(id) : null;
            using (var context = new DataAccessContext())
            {
                Adapter.Drop(item ?? Adapter.Read(id, context), context);
            }
        }

        protected bool Exists(Guid id)
        {
            using (var context = new DataAccessContext())
            {
                return Adapter.Exists(id, context);
            }
        }

        private TEntity Get(Guid id, Func<ListItemRow, DataAccessContext, bool> allowed)
        {
            using (var context = new DataAccessContext())
            {
                TEntity item = Adapter.Read(id, context);
                ListItemRow row = Adapter.RowOf(item);
                if (!allowed(row, context))
                    throw new FunctionalException(refusal.Replace("[name]", row.Name));
                return item;
            }
        }
    }
}
