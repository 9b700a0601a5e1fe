using System.Collections.Generic;

namespace Fennorix.ComponentIntegration.Interfaces
{
	/// <summary>
	/// One call of an integration class, with the arguments that bind it to flow parameters; it
	/// generates the script code that makes the call.
	/// </summary>
	public interface IIntegrationCall
	{
		string MemberName { get; }

		List<IIntegrationArgument> Arguments { get; }

		IIntegrationClass ComponentClass { get; }

		string GenerateCode();

		IIntegrationCall Clone();
	}
}
