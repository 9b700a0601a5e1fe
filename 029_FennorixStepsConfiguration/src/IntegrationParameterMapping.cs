namespace Fennorix.Steps.Configuration
{
	using System;

	/// <summary>
	/// Maps a parameter of an integration to the operation parameter it takes its value from, or
	/// to a literal value. Stored as the elements IntegrationParameterId, ParameterSourceId (empty
	/// when no source) and Value, in that order.
	/// </summary>
	[Serializable]
	public class IntegrationParameterMapping : ParameterMapping
	{
		public IntegrationParameterMapping()
		{
		}

		public IntegrationParameterMapping(Guid integrationParameterId, Guid operationParameterId, string value)
		{
			IntegrationParameterId = integrationParameterId;
			ParameterSourceId = operationParameterId;
			Value = value;
		}

		public Guid IntegrationParameterId { get; set; }

		public Guid ParameterSourceId { get; set; }

		public string Value { get; set; }
	}
}
