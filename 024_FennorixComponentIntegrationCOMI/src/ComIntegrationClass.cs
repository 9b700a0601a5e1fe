/*
 * Lazily yields one call wrapper, bound to this object, for each public static or instance member
 * that the reflected type declares itself.
 */
using System.Collections.Generic;
using System.Reflection;
using Fennorix.ComponentIntegration.Interfaces;

namespace Fennorix.ComponentIntegration.COMIntegration {
	public partial class ComIntegrationClass : IIntegrationClass {
		public IEnumerable<IIntegrationCall> Calls {
			get {
				// A null Class gives an empty sequence rather than an error.
				if (this.Class != null) {
					MemberInfo[] members = this.Class.GetMembers(
						BindingFlags.InvokeMethod |
						BindingFlags.GetField |
						BindingFlags.SetField |
						BindingFlags.GetProperty |
						BindingFlags.SetProperty |
						BindingFlags.Static |
						BindingFlags.Instance |
						BindingFlags.Public);

					for (int i = 0; i < members.Length; i++) {
						// GetMembers also returns inherited public members; this test keeps only
						// those declared by Class itself.
						if (members[i].DeclaringType == members[i].ReflectedType) {
							yield return new ComIntegrationCall(members[i], this);
						}
					}
				}
			}
		}
	}
}
