using System;
using System.Collections.Generic;

namespace Fennorix.ComponentIntegration.Interfaces
{
	/// <summary>
	/// The shape of a structured value (a JSON object, for instance): each node is a member by
	/// name, with its own members below it; a node may be bound to a flow parameter.
	/// </summary>
	[Serializable]
	public class ObjectTree
	{
		public string Name { get; set; }

		public IntegrationParameter Parameter { get; set; }

		public List<ObjectTree> SubProperties { get; set; } = new List<ObjectTree>();
	}
}
