namespace Fennorix.Steps.Configuration.Interfaces
{
	using System;
	using System.Collections.Generic;
	using Fennorix.Steps.Configuration.ItemConfiguration;

	/// <summary>
	/// IIntegrationConfig describes a step that runs an integration. It maps integration parameters
	/// to data and names the connection parameter.
	/// </summary>
	public interface IIntegrationConfig
	{
		/// <summary>
		/// Gets or sets the id of the integration to use
		/// </summary>
		Guid IntegrationId { get; set; }
		/// <summary>
		/// Gets or sets the version of the integration
		/// </summary>
		Guid IntegrationVersionId { get; set; }
		/// <summary>
		/// Gets if the integration is built in app
		/// </summary>
		bool IsBuiltIn { get; set; }

		/// <summary>
		/// Gets or sets the mapping parameters between integration parameters and data parameters
		/// </summary>
		List<IntegrationParameterMapping> ParameterMappings { get; set; }

		/// <summary>
		/// Gets or sets the id of the connection parameter
		/// </summary>
		Guid ConnectionParameterId { get; set; }
	}
}
