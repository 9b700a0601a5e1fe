using System;

namespace Fennorix.ComponentIntegration.Interfaces
{
	/// <summary>
	/// A flow parameter an integration argument is bound to: its name in the script and the type
	/// of its values.
	/// </summary>
	[Serializable]
	public class IntegrationParameter
	{
		public IntegrationParameter()
		{
		}

		public IntegrationParameter(string name, Type dataType)
		{
			Name = name;
			DataType = dataType;
		}

		public string Name { get; set; }

		public Type DataType { get; set; }
	}
}
