using System;
using System.Collections.Generic;
using System.Reflection;
using Qframework.BusinessLayer;

namespace Qframework.Common.DataLayer
{
	/// <summary>
	/// Remembers filled entities by their primary key: the first fill of a key reaches the
	/// database, later ones copy the remembered values.
	/// </summary>
	public class DBCache<TEntity>
	{
		private static readonly Func<TEntity, object> keySelector = PrimaryKeyAttribute.GetPrimaryKeySelector<TEntity>();
		private readonly Dictionary<object, TEntity> entries = new Dictionary<object, TEntity>();

		public void Fill(TEntity entity, Action<TEntity> fill)
		{
			object key = keySelector(entity);
			TEntity cached;
			lock (entries)
			{
				if (entries.TryGetValue(key, out cached))
				{
					foreach (PropertyInfo property in typeof(TEntity).GetProperties())
						if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
							property.SetValue(entity, property.GetValue(cached));
					return;
				}
			}
			fill(entity);
			lock (entries)
			{
				entries[key] = entity;
			}
		}
	}
}
