using System;

namespace Qframework.Common.DataLayer
{
	/// <summary>
	/// Reads one entity of a tenant from the database into the given instance, or removes it.
	/// </summary>
	public interface IDataAdapter<TEntity>
	{
		Guid TenantId { get; set; }

		void Fill(TEntity entity, DataAccessContext context);

		void Drop(TEntity entity, DataAccessContext context);
	}
}
