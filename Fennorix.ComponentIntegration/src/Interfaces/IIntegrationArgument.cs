using System;
using System.Data;

namespace Fennorix.ComponentIntegration.Interfaces
{
	/// <summary>
	/// One argument of an integration call. Parameter is the flow parameter it is bound to (null
	/// while unbound); DynamicDataType describes a structured value member by member.
	/// </summary>
	public interface IIntegrationArgument
	{
		string Name { get; set; }

		string DisplayName { get; set; }

		Type DataType { get; set; }

		ParameterDirection? ArgumentDirection { get; set; }

		bool ByReference { get; set; }

		bool IsReturn { get; set; }

		IntegrationParameter Parameter { get; set; }

		ObjectTree DynamicDataType { get; set; }

		IIntegrationCall IntegrationCall { get; }

		string GenerateCode();
	}
}
