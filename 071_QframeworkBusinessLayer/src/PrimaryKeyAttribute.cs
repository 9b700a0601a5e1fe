using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Qframework.BusinessLayer {

	/// <summary>
	/// Attribute used to designate properties on a given type that 
	/// should be considered keys.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PrimaryKeyAttribute : Attribute {

		///<summary>Create a key selector for a given type.</summary>
		///<remarks>
		/// Uses reflection to generate the selector.
		/// The return selector will produce a set of keys for any given
		/// object, and those keys can be used to create a PrimaryKeySet.
		/// </remarks>
		public static Func<T, object> GetPrimaryKeySelector<T>() {
			// Check for any properties that have PrimaryKeyAttribute.
			var props = typeof(T).GetProperties();
			// Sorting by property name gives the keys a fixed order whatever order reflection
			// returns, so every set built for T lines up position by position.
			SortedList<string, MethodInfo> getters = 
				new SortedList<string, MethodInfo>();
			foreach (var prop in props) {
				object[] attrs = prop.GetCustomAttributes(
					typeof(PrimaryKeyAttribute), 
					inherit: false
				);
				if (attrs.Length == 0) 
					continue;
				getters.Add(prop.Name, prop.GetGetMethod());
			}
			// Fail here when the selector is built, because with no keys every object would get an
			// empty set and all would compare equal.
			if (getters.Count == 0) {
				throw new
					InvalidOperationException(
						"No primary key found for type " + typeof(T).Name
					);
			}
			// Create a function to load this data from any T.
			return t => new PrimaryKeySet(
					getters
						.Select(
							g => g.Value.Invoke(t, null)
						)
						.ToArray()
				);
		}
	}
	
}
