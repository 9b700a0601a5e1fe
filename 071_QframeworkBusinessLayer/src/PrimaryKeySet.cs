using System;
using System.Linq;

namespace Qframework.BusinessLayer {
	
	///<summary>POCO keysets made via reflection.</summary>
	public readonly struct PrimaryKeySet:
		IEquatable<PrimaryKeySet>
	{
		
		// Primary key properties.
		public object[] Keys { get; }
		
		///<summary>Create a primary key set.</summary>
		public PrimaryKeySet(object[] keys) {
			Keys = keys;
		}
		
		public override bool Equals(object obj) {
			return
				obj is PrimaryKeySet other
				? Equals(other)
				: false;
		}
		
		/// <summary>
		/// XOR ignores order, so (1, 2) and (2, 1) hash alike. Equals still tells them apart.
		/// </summary>
		public override int GetHashCode() {
			// Combine keys via XOR.
			return
				Keys
					.Aggregate(
						0,
						(hash, key) => hash ^ (key?.GetHashCode() ?? 0)
					);
					
		}
		
		///<summary>Checks if another key set's keys match.</summary>
		public bool Equals(PrimaryKeySet other) {
			// Keys is null in default(PrimaryKeySet), and this throws on it.
			return
				Keys.SequenceEqual(other.Keys);
		}
		
	}
	
}
