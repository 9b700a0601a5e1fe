using System.Collections.Generic;

namespace Fennorix.ComponentIntegration.Interfaces
{
	/// <summary>
	/// A group of calls a component offers, such as the queries of a database or the operations on
	/// one content type of a list.
	/// </summary>
	public interface IIntegrationClass
	{
		string ClassName { get; }

		IIntegrationComponent Component { get; }

		/// <summary>
		/// The variable that holds the class instance in generated code, or null when it needs none.
		/// </summary>
		string InstanceString { get; }

		IEnumerable<IIntegrationCall> GetMembers();

		string InitializationCode();

		string EndingCode();
	}
}
