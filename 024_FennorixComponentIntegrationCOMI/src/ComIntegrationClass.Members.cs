using System;
using System.Collections.Generic;
using Fennorix.ComponentIntegration.Interfaces;

namespace Fennorix.ComponentIntegration.COMIntegration {
	/// <summary>
	/// One COM or .NET type offered to the code generator; its calls are the type's own public
	/// members. Generated code creates one instance (from the CLSID for a COM type) and releases a
	/// COM instance at the end; a static class needs none.
	/// </summary>
	public partial class ComIntegrationClass {
		public ComIntegrationClass(Type type, IIntegrationComponent component) {
			this.Class = type;
			this.Component = component;
		}

		public Type Class { get; }

		public IIntegrationComponent Component { get; }

		public string ClassName => this.Class.Name;

		/// <summary>
		/// The C# name of the type in generated code.
		/// </summary>
		public string TypeName => this.Class.FullName.Replace('+', '.');

		public bool IsStatic => this.Class.IsAbstract && this.Class.IsSealed;

		public string InstanceString => this.IsStatic ? null : "__com" + this.Class.FullName.Replace(".", string.Empty).Replace("+", string.Empty);

		public IEnumerable<IIntegrationCall> GetMembers() {
			return this.Calls;
		}

		public string InitializationCode() {
			if (this.IsStatic) {
				return string.Empty;
			}
			if (this.Class.IsCOMObject) {
				return string.Format("{0} {1} = ({0})System.Activator.CreateInstance(System.Type.GetTypeFromCLSID(new System.Guid(\"{2}\")));\n", this.TypeName, this.InstanceString, this.Class.GUID);
			}
			return string.Format("{0} {1} = new {0}();\n", this.TypeName, this.InstanceString);
		}

		public string EndingCode() {
			return this.Class.IsCOMObject ? string.Format("System.Runtime.InteropServices.Marshal.ReleaseComObject({0});\n", this.InstanceString) : string.Empty;
		}
	}
}
