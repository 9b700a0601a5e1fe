using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using Fennorix.ComponentIntegration.AssemblyIntegration;
using Fennorix.ComponentIntegration.Interfaces;

namespace Fennorix.ComponentIntegration.COMIntegration {
	/// <summary>
	/// A call to one member of a COM or .NET type: a method, a property or a field. Method
	/// parameters become arguments (ref and out ones by reference); a method result, or the value
	/// read from a property or field, is the return argument.
	/// </summary>
	public class ComIntegrationCall : IIntegrationCall {
		private readonly MemberInfo member;
		private readonly ComIntegrationClass integrationClass;
		private List<IIntegrationArgument> arguments;

		public ComIntegrationCall(MemberInfo member, ComIntegrationClass integrationClass) {
			this.member = member;
			this.integrationClass = integrationClass;
		}

		public MemberInfo Member => this.member;

		public string MemberName => this.member is MethodInfo ? this.member.Name + "(...)" : this.member.Name;

		public IIntegrationClass ComponentClass => this.integrationClass;

		/// <summary>
		/// The list is read from the member on first use and then cached on this call.
		/// </summary>
		public List<IIntegrationArgument> Arguments => this.arguments ?? (this.arguments = this.ReadArguments());

		/// <summary>
		/// The copy reads its arguments afresh from the member, so Parameter bindings set on this
		/// call's arguments are not carried over.
		/// </summary>
		public IIntegrationCall Clone() {
			return new ComIntegrationCall(this.member, this.integrationClass);
		}

		/// <summary>
		/// The call goes in a block of its own: each parameter is copied to a local of its type, the
		/// member is called, and the locals of bound by-reference arguments and the result are then
		/// stored back in their parameters.
		/// </summary>
		public string GenerateCode() {
			// Static members are called on the type name, and all others on the instance
			// expression.
			string target = this.IsStaticMember ? this.integrationClass.TypeName : this.integrationClass.InstanceString;
			var code = new StringBuilder("{\n");
			// The return argument is excluded, so __argN is the Nth parameter of the member in
			// declaration order.
			var inputs = this.Arguments.Where(argument => !argument.IsReturn).ToList();
			for (int i = 0; i < inputs.Count; i++) {
				// Out arguments and unbound ones start at their type's default. Every other
				// argument is converted to the declared type.
				string value = inputs[i].ArgumentDirection == ParameterDirection.Output || inputs[i].Parameter == null
					? string.Format("default({0})", TypeName(inputs[i].DataType))
					: string.Format("Binder.ChangeType<{0}>({1})", TypeName(inputs[i].DataType), inputs[i].GenerateCode());
				code.AppendFormat("{0} __arg{1} = {2};\n", TypeName(inputs[i].DataType), i, value);
			}

			IIntegrationArgument result = this.Arguments.FirstOrDefault(argument => argument.IsReturn);
			string assignResult = result != null && result.Parameter != null ? "var __result = " : string.Empty;
			if (this.member is MethodInfo) {
				// Each by-reference local is passed with the keyword its parameter needs: out for
				// output, ref otherwise.
				var passed = inputs.Select((argument, i) => (argument.ByReference ? (argument.ArgumentDirection == ParameterDirection.Output ? "out " : "ref ") : string.Empty) + "__arg" + i);
				code.AppendFormat("{0}{1}.{2}({3});\n", assignResult, target, this.member.Name, string.Join(", ", passed));
			} else if (inputs.Count > 0 && inputs[0].Parameter != null) {
				code.AppendFormat("{0}.{1} = __arg0;\n", target, this.member.Name);
			} else if (assignResult.Length > 0) {
				code.AppendFormat("{0}{1}.{2};\n", assignResult, target, this.member.Name);
			}

			for (int i = 0; i < inputs.Count; i++) {
				if (inputs[i].ByReference && inputs[i].Parameter != null) {
					// The argument's code is a format string, and the local's name fills its {0}.
					// This is how a bound ref or out value is copied back after the call.
					code.Append(string.Format(new AssemblyIntegrationArgument(this) { IsReturn = true, Parameter = inputs[i].Parameter }.GenerateCode(), "__arg" + i));
				}
			}
			if (assignResult.Length > 0) {
				// The result's code is a format string too, with "__result" filling its {0}.
				code.Append(string.Format(result.GenerateCode(), "__result"));
			}
			return code.Append("}\n").ToString();
		}

		private bool IsStaticMember {
			get {
				switch (this.member) {
					case MethodInfo method:
						return method.IsStatic;
					case FieldInfo fieldInfo:
						return fieldInfo.IsStatic;
					case PropertyInfo property:
						// A property's static-ness comes from its getter, or from its setter when
						// the property is write-only.
						MethodInfo accessor = property.GetGetMethod() ?? property.GetSetMethod();
						return accessor != null && accessor.IsStatic;
					default:
						return false;
				}
			}
		}

		private List<IIntegrationArgument> ReadArguments() {
			var list = new List<IIntegrationArgument>();
			Type valueType = null;
			bool writable = false;
			switch (this.member) {
				case MethodInfo method:
					foreach (ParameterInfo parameter in method.GetParameters()) {
						// A by-reference parameter has type T&. DataType takes the element type T
						// so the local can be declared with it.
						bool byReference = parameter.ParameterType.IsByRef;
						list.Add(new AssemblyIntegrationArgument(this) {
							Name = parameter.Name,
							DisplayName = parameter.Name,
							DataType = byReference ? parameter.ParameterType.GetElementType() : parameter.ParameterType,
							ByReference = byReference,
							ArgumentDirection = parameter.IsOut ? ParameterDirection.Output : byReference ? ParameterDirection.InputOutput : ParameterDirection.Input,
						});
					}
					valueType = method.ReturnType == typeof(void) ? null : method.ReturnType;
					break;
				case PropertyInfo property:
					// A write-only property gets no return argument.
					valueType = property.CanRead ? property.PropertyType : null;
					writable = property.CanWrite;
					if (writable) {
						list.Add(new AssemblyIntegrationArgument(this) { Name = "value", DisplayName = property.Name, DataType = property.PropertyType });
					}
					break;
				case FieldInfo fieldInfo:
					valueType = fieldInfo.FieldType;
					// Readonly and const fields get no value argument, but they still get a return
					// argument for reading.
					writable = !fieldInfo.IsInitOnly && !fieldInfo.IsLiteral;
					if (writable) {
						list.Add(new AssemblyIntegrationArgument(this) { Name = "value", DisplayName = fieldInfo.Name, DataType = fieldInfo.FieldType });
					}
					break;
			}
			// The return argument is always added last, after every input.
			if (valueType != null) {
				list.Add(new AssemblyIntegrationArgument(this) {
					Name = "$return value",
					DisplayName = "$return value",
					DataType = valueType,
					ArgumentDirection = ParameterDirection.ReturnValue,
					IsReturn = true,
				});
			}
			return list;
		}

		private static string TypeName(Type type) {
			// Nested types use '+' in FullName, which is not valid in source code, so
			// "Outer+Inner" becomes "Outer.Inner". Types with a null FullName fall back to Name,
			// and a null type becomes "object".
			return type == null ? "object" : type.FullName == null ? type.Name : type.FullName.Replace('+', '.');
		}
	}
}
