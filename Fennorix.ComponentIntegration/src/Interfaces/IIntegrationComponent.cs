using System;
using System.Collections.Generic;
using System.Data;

namespace Fennorix.ComponentIntegration.Interfaces
{
	/// <summary>
	/// A source the integration code generator can call (a database, a web service, a SharePoint
	/// list...): the classes it offers and the code that opens, names and closes it in a script.
	/// </summary>
	public interface IIntegrationComponent
	{
		string ComponentName { get; }

		/// <summary>
		/// The component name made fit for identifiers in generated code.
		/// </summary>
		string CodeFriendlyComponentName { get; }

		string LocationString { get; }

		/// <summary>
		/// The variable that holds the component in generated code, or null when it needs none.
		/// </summary>
		string InstanceString { get; }

		List<IIntegrationClass> Classes { get; }

		/// <summary>
		/// When set, replaces the component's own metadata queries (database schema, list
		/// metadata); it gets the connection values and the query, in the order the component
		/// documents, and returns the result set.
		/// </summary>
		Func<string[], DataSet> ExecuteQueryFunc { get; set; }

		/// <summary>
		/// The using directives the generated code needs.
		/// </summary>
		List<string> UsingCode();

		string InitializationCode();

		string EndingCode();
	}
}
